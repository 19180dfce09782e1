/*
 * Defines the COM-visible calls a client makes on this proxy. Set_Appserver names the server and
 * service, ProgramLogin signs in, and the other calls exchange data. Arrays travel as object so
 * COM callers can pass variants.
 */
using System;
using System.ServiceModel;
using System.Runtime.InteropServices;
using KactusDiscovery;
using KFdPmaleBD.ServiceReference;

namespace KFdPmaleBD
{
    [ComVisibleAttribute(true)]
    [GuidAttribute("03938442-E494-4E61-9209-F61966397625")]
    public interface IKFdPmale
    {
        /// <summary>
        /// Must come before every other call, because the implementation builds its remote channel
        /// here.
        /// </summary>
        void Set_Appserver(string servidor, string servicio);
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
        int Generic(object pDataIN, out object pDataOUT);
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(string pStCodProg);
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
        int GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
        int Procesar(object pDataIn, out object pDataOut, out string pStError);
        int Progreso(object pDataIn, out object pDataOut, out string pStError);

    }
}
