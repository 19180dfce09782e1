// Stand-in for the Kactus application server's KFdPmaleWCF service. It does none of the real
// server's business work: it answers every call from what it was given, so that a caller of
// KFdPmale sees its own input come back through the whole path.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using KFdPmaleBD.ServiceReference;

namespace KFdPmaleWCF
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class Servicio : IKFdPmaleWCF
    {
        #region Variables globales
        static readonly Dictionary<string, List<string>> proveedores = new Dictionary<string, List<string>>();
        bool g_sesion;
        string g_empresa = "";
        int g_hechos;
        int g_total = -1;
        #endregion
        #region Metodos Privados
        private void Registrar(string operacion, params object[] argumentos)
        {
            Console.WriteLine(operacion + "(" + string.Join(", ", argumentos ?? new object[0]) + ")");
            if (!g_sesion)
                throw new FaultException("Sesión no iniciada");
        }
        private static string Texto(object[] datos, int indice)
        {
            return datos != null && datos.Length > indice ? Convert.ToString(datos[indice]) : "";
        }
        private static List<string> Proveedor(string ProviderName)
        {
            List<string> registros;
            if (!proveedores.TryGetValue(ProviderName, out registros))
                throw new FaultException("Proveedor desconocido: " + ProviderName);
            return registros;
        }
        #endregion
        #region Implementacion Metodos Midas.IAppserver
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            Registrar("AS_ApplyUpdates", ProviderName, Delta);
            lock (proveedores)
            {
                if (!proveedores.ContainsKey(ProviderName))
                    proveedores[ProviderName] = new List<string>();
                proveedores[ProviderName].AddRange(Convert.ToString(Delta).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
            }
            ErrorCount = 0;
            return null;
        }
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            Registrar("AS_GetRecords", ProviderName, CommandText);
            lock (proveedores)
            {
                List<string> registros = Proveedor(ProviderName).Take(Count == -1 ? int.MaxValue : Count).ToList();
                RecsOut = registros.Count;
                return string.Join(Environment.NewLine, registros);
            }
        }
        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            Registrar("AS_DataRequest", ProviderName);
            lock (proveedores)
                Proveedor(ProviderName);
            return string.Join(",", Data);
        }
        public object AS_GetProviderNames()
        {
            Registrar("AS_GetProviderNames");
            lock (proveedores)
                return string.Join(",", proveedores.Keys);
        }
        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            Registrar("AS_GetParams", ProviderName);
            lock (proveedores)
                return Proveedor(ProviderName).Count;
        }
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            Registrar("AS_RowRequest", ProviderName, Row);
            lock (proveedores)
                return Proveedor(ProviderName).FirstOrDefault(r => r.StartsWith(Convert.ToString(Row)));
        }
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            Registrar("AS_Execute", ProviderName, CommandText);
            lock (proveedores)
                Proveedor(ProviderName).RemoveAll(r => r.StartsWith(CommandText));
        }
        #endregion
        #region ProgramLogin
        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            string usuario = Texto(pDataIN, 0);
            Console.WriteLine("ProgramLogin(" + usuario + ")");
            if (usuario == "" || Texto(pDataIN, 1) == "")
            {
                pDataOUT = new object[0];
                pStError = "Usuario o clave vacíos";
                return 1;
            }
            g_sesion = true;
            pDataOUT = new object[] { usuario };
            pStError = "";
            return 0;
        }
        #endregion
        #region Metodos adicionales
        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            Registrar("Generic", pDataIN);
            pDataOUT = pDataIN;
            return pDataIN.Length;
        }
        public DateTime BuscarFechaServidor()
        {
            Registrar("BuscarFechaServidor");
            return DateTime.Now;
        }
        public void ActualizarSalidas(string pStCodProg)
        {
            Registrar("ActualizarSalidas", pStCodProg);
        }
        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            Registrar("BuscarPathProgramaArreglo", pStParams, pStTipUsua, pStCodUsua);
            pDataOUT = pArrPrograma.Select(p => (object)(g_empresa + "/" + p + ".exe")).ToArray();
        }
        public int GenerarRMT(object[] pDataIN)
        {
            Registrar("GenerarRMT", pDataIN);
            return pDataIN.Length;
        }
        public void AsignaEmpresa(object[] pDataIN)
        {
            Registrar("AsignaEmpresa", pDataIN);
            g_empresa = Texto(pDataIN, 0);
        }
        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            Registrar("EjecutarSQL", pDataIN);
            string sentencia = Texto(pDataIN, 0);
            pStError = sentencia == "" ? "Sentencia vacía" : "";
            pDataOUT = sentencia == "" ? new object[0] : new object[] { sentencia };
            return sentencia == "" ? 1 : 0;
        }
        public int Procesar(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            Registrar("Procesar", pDataIn);
            g_hechos = 0;
            g_total = pDataIn.Length;
            pDataOut = new object[] { g_total };
            pStError = "";
            return 0;
        }
        public int Progreso(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            Registrar("Progreso", pDataIn);
            if (g_total == -1)
            {
                pDataOut = new object[0];
                pStError = "Sin proceso en curso";
                return 1;
            }
            g_hechos = Math.Min(g_hechos + 1, g_total);
            pDataOut = new object[] { g_hechos, g_total };
            pStError = "";
            return 0;
        }
        #endregion
    }
}
