namespace KFdPmaleBD.ServiceReference {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://kactus", ConfigurationName="ServiceReference.IKFdPmaleWCF", SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IKFdPmaleWCF {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdPmaleWCF/AS_ApplyUpdates", ReplyAction="http://kactus/IKFdPmaleWCF/AS_ApplyUpdatesResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdPmaleWCF/AS_GetRecords", ReplyAction="http://kactus/IKFdPmaleWCF/AS_GetRecordsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_GetRecords(string ProviderName, int Count, out  int RecsOut, int Options, string CommandText, ref  object[] Params, ref  object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdPmaleWCF/AS_DataRequest", ReplyAction="http://kactus/IKFdPmaleWCF/AS_DataRequestResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_DataRequest(string ProviderName, object[] Data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdPmaleWCF/AS_GetProviderNames", ReplyAction="http://kactus/IKFdPmaleWCF/AS_GetProviderNamesResponse")]
        object AS_GetProviderNames();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdPmaleWCF/AS_GetParams", ReplyAction="http://kactus/IKFdPmaleWCF/AS_GetParamsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_GetParams(string ProviderName, ref  object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdPmaleWCF/AS_RowRequest", ReplyAction="http://kactus/IKFdPmaleWCF/AS_RowRequestResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_RowRequest(string ProviderName, object Row, int RequestType, ref  object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdPmaleWCF/AS_Execute", ReplyAction="http://kactus/IKFdPmaleWCF/AS_ExecuteResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void AS_Execute(string ProviderName, string CommandText, ref   object Params, ref  object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdPmaleWCF/ProgramLogin", ReplyAction="http://kactus/IKFdPmaleWCF/ProgramLoginResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int ProgramLogin(object[] pDataIN, out  object[] pDataOUT, out  string pStError);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdPmaleWCF/Generic", ReplyAction="http://kactus/IKFdPmaleWCF/GenericResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int Generic(object[] pDataIN, out  object[] pDataOUT);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdPmaleWCF/BuscarFechaServidor", ReplyAction="http://kactus/IKFdPmaleWCF/BuscarFechaServidorResponse")]
        System.DateTime BuscarFechaServidor();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdPmaleWCF/ActualizarSalidas", ReplyAction="http://kactus/IKFdPmaleWCF/ActualizarSalidasResponse")]
        void ActualizarSalidas(string pStCodProg);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdPmaleWCF/BuscarPathProgramaArreglo", ReplyAction="http://kactus/IKFdPmaleWCF/BuscarPathProgramaArregloResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdPmaleWCF/GenerarRMT", ReplyAction="http://kactus/IKFdPmaleWCF/GenerarRMTResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int GenerarRMT(object[] pDataIN);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdPmaleWCF/AsignaEmpresa", ReplyAction="http://kactus/IKFdPmaleWCF/AsignaEmpresaResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void AsignaEmpresa(object[] pDataIN);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdPmaleWCF/EjecutarSQL", ReplyAction="http://kactus/IKFdPmaleWCF/EjecutarSQLResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int EjecutarSQL(object[] pDataIN, out  object[] pDataOUT, out  string pStError);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdPmaleWCF/Procesar", ReplyAction="http://kactus/IKFdPmaleWCF/ProcesarResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int Procesar(object[] pDataIn, out  object[] pDataOut, out  string pStError);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdPmaleWCF/Progreso", ReplyAction="http://kactus/IKFdPmaleWCF/ProgresoResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int Progreso(object[] pDataIn, out  object[] pDataOut, out  string pStError);
    }
}
