/*
 * Exposes a remote WCF service to COM clients through IKFdPmale and Midas.IAppServer, forwarding
 * each call to the channel in com and turning failures into COMException. A caller first uses
 * Set_Appserver, which stores the server and service names and opens the channel, then
 * ProgramLogin, which remembers its input array. With those stored values InicializaServer can
 * rebuild the channel and sign in again; some methods then repeat the failed call once. Each
 * method settles separately whether a CommunicationException or TimeoutException leads to that
 * retry, to a zero result with error text, or to a COMException with the inactivity notice.
 */
using System;
using System.ServiceModel;
using System.Runtime.InteropServices;
using KactusDiscovery;
using KFdPmaleBD.ServiceReference;

namespace KFdPmaleBD
{
    /// <summary>
    /// The AutoDual class interface and the ProgId let COM clients create the object by name and
    /// call it either early-bound or late-bound through IDispatch.
    /// </summary>
    [ComVisibleAttribute(true)]
    [GuidAttribute("E7B347AB-928E-4DBC-861C-307A0C2B125D")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
       [ProgId("KFdPmaleBD.KFdPmale")]
    public class KFdPmale: IKFdPmale, Midas.IAppServer,IDisposable
    
    {
        /// <summary>
        /// Inactivity notice placed right after the exception type name when a communication or
        /// timeout error is reported without a retry.
        /// </summary>
        string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";

        #region Variables globales
        /// <summary>
        /// Channel to the remote service, null until Set_Appserver runs. Any call before that
        /// raises NullReferenceException, which the general catch turns into a COMException.
        /// </summary>
        IKFdPmaleWCF com;
        /// <summary>
        /// Login input saved by ProgramLogin and replayed by InicializaServer. g_data_out and
        /// g_Txterror only receive that replayed login's output.
        /// </summary>
        object g_data_in;
        object g_data_out;
        string g_Txterror;
        /// <summary>
        /// Server and service names from Set_Appserver, kept so InicializaServer can build a fresh
        /// channel to the same place.
        /// </summary>
        string g_servidor;
        string g_servicio;
        #endregion
        #region Metodos Contructores
        /// <summary>
        /// Leaves com unset, because COM activation needs a parameterless constructor; the
        /// connection is made later by Set_Appserver.
        /// </summary>
        public KFdPmale()
        {
             
        }
        #endregion
        #region Metodos Privados
        /// <summary>
        /// Rebuilds the channel from the stored names and repeats the last login before the caller
        /// retries its own call. Only a result of 1 is rejected, and it is raised with the server's
        /// error text. Any other result lets the retry go ahead, including the 0 that ProgramLogin
        /// returns on its own communication or timeout error.
        /// </summary>
        private void InicializaServer()
        {
            Set_Appserver(g_servidor, g_servicio);
            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
                throw new COMException(g_Txterror);
        }

        #endregion        
        #region Implementacion Metodos Midas.IAppserver
        /// <summary>
        /// A null result becomes DBNull.Value, so a COM client gets a Null variant instead of a
        /// null reference. Communication and timeout errors lead to one reconnect and retry. An
        /// exception thrown during that retry leaves the method unwrapped, because sibling catch
        /// clauses do not cover code inside a catch.
        /// </summary>
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            object retorno;
            try
            {
                retorno = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (retorno == null)
                    return DBNull.Value;
                else return retorno;
            }
            //----- Manejo AppFabric 
            catch (FaultException ex)
            {
                // A fault carries the service's own error, so only its message is passed on and no
                // reconnect is tried.
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                // Resends the same arguments once; ErrorCount and OwnerData take the values from
                // this second call.
                InicializaServer();
                retorno = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (retorno == null)
                    return DBNull.Value;
                else return retorno;
            }
            catch (TimeoutException ex)
            {
                InicializaServer();
                retorno = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (retorno == null)
                    return DBNull.Value;
                else return retorno;
            }
            catch (Exception ex)
            {
                // Puts the full type name directly before the message with no separator, for
                // example System.NullReferenceException followed at once by its text.
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        #region AS_GetRecords
        /*****Inicia APPFABRIC ******/
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            // The contract needs a string and an object array. A null command becomes an empty
            // string, and a DBNull parameter becomes an empty string that is wrapped below.
            if (CommandText == null)
                CommandText = "";
            if (Params is System.DBNull)
                Params = "";

            // p is what is sent. An array passes through unchanged and any single value is wrapped
            // in a one-element array: DBNull ends as {""} and the integer 5 as {5}.
            object[] p;

            if (Params is object[] && !(Params is DBNull))
                p = (object[])Params;
            else
            {
                p = new object[1];
                p[0] = Params;
            }
            object retorno;
            try
            {
                retorno = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref p, ref OwnerData);
                // The array the server hands back in p is not copied to the caller; Params is set
                // to an empty string after each successful call, the retries included.
                Params = "";
                return retorno;
            }
            //----- Manejo AppFabric 
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                InicializaServer();
                retorno = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref p, ref OwnerData);
                Params = "";
                return retorno;
            }
            catch (TimeoutException ex)
            {
                // Unlike most of the IAppServer members, a timeout here also gets a reconnect and
                // a retry.
                InicializaServer();
                retorno = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref p, ref OwnerData);
                Params = "";
                return retorno;
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
            /*****Termina APPFABRIC ******/
        }
        #endregion
        #region AS_DataRequest
        /// <summary>
        /// Any non-DBNull Data is cast straight to object[], so a scalar raises
        /// InvalidCastException, which the last catch reports as a COMException. DBNull is sent as
        /// {""}.
        /// </summary>
        public object AS_DataRequest(string ProviderName, object Data)
        {
            object[] p;

            if (!(Data is DBNull))
                p = (object[])Data;
            else
            {
                p = new object[1];
                p[0] = "";
            }
            try
            {
                return com.AS_DataRequest(ProviderName, p);
            }
            //----- Manejo AppFabric 
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                InicializaServer();
                // Only a communication error gets a reconnect and retry; a timeout is reported
                // with the inactivity notice.
                return com.AS_DataRequest(ProviderName, p);
            }

            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        #endregion
        #region AS_GetProviderNames
        /// <summary>
        /// Same error pattern as AS_DataRequest: one reconnect and retry on a communication error,
        /// and the inactivity notice on a timeout.
        /// </summary>
        public object AS_GetProviderNames()
        {
            try
            {
                return com.AS_GetProviderNames();
            }
            //----- Manejo AppFabric 
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            //----- Manejo AppFabric 
            catch (CommunicationException ex)
            {
                InicializaServer();
                return com.AS_GetProviderNames();
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        #endregion
        #region AS_GetParams
        /// <summary>
        /// OwnerData goes to the service by reference, and the caller receives whatever the service
        /// writes back into it.
        /// </summary>
        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            //----- Manejo AppFabric 
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            //----- Manejo AppFabric 
            catch (CommunicationException ex)
            {
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        #endregion
        #region AS_RowRequest
        /// <summary>
        /// Row and RequestType are forwarded untouched; the error handling matches AS_GetParams.
        /// </summary>
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            //----- Manejo AppFabric 
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            //----- Manejo AppFabric 
            catch (CommunicationException ex)
            {
                InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        #endregion

        /*****Inicia APPFABRIC ******/
        #region AS_Execute
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            // No error here leads to a reconnect. Every failure becomes a COMException, and a
            // communication error keeps only its message.
            try
            {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);

            }
            //----- Manejo AppFabric 
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        #endregion
        /*****Termina APPFABRIC ******/
        #endregion
        #region ProgramLogin
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            object[] arreglo, Out;
            int retorno;
            try
            {
                // The input is saved before the cast, so even a login that fails becomes what
                // InicializaServer replays later.
                g_data_in = p_data_in;
                // p_data_in must be an object array; anything else raises InvalidCastException,
                // which the last catch reports with its message only.
                arreglo = (object[])p_data_in;
                retorno = com.ProgramLogin(arreglo, out Out, out p_txtError);
                p_data_out = Out;
                return retorno;
            }
            //----- Manejo AppFabric 
            catch (FaultException ex)
            {

                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {

                // Communication and timeout errors are not thrown. The caller gets 0, a boxed
                // integer 0 as output and the exception text, so p_txtError is the way to tell
                // this case apart.
                p_data_out = 0;
                p_txtError = ex.Message;
                return 0;
            }
            catch (TimeoutException ex)
            {

                p_data_out = 0;
                p_txtError = ex.Message;
                return 0;
            }
            catch (Exception ex)
            {
                throw new COMException(ex.Message);
            }
        }
        #endregion
        #region Generic
        /*****Inicia APPFABRIC ******/
        public int Generic(object pDataIN, out object pDataOUT)
        {
            object[] arreglo;
            // DBNull is sent as {""}, and any other value must be an object array. The cast runs
            // before the try, so a wrong type escapes as a plain InvalidCastException rather than
            // a COMException.
            if (pDataIN is DBNull)
            {
                arreglo = new object[1];
                arreglo[0] = "";
            }
            else
            { arreglo = (object[])pDataIN; }
            try
            {
                int retorno;
                object[] Out;

                retorno = com.Generic(arreglo, out Out);
                pDataOUT = Out;
                return retorno;
            }
            catch (FaultException ex)
            {

                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                // No retry: communication errors and timeouts both report the inactivity notice.
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (TimeoutException ex)
            {

                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {

                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        /*****Termina APPFABRIC ******/
        #endregion
        #region BuscarFechaServidor
        public DateTime BuscarFechaServidor()
        {
            // Errors are never retried here. From this method on, two spaces separate the type
            // name from the text, unlike in the IAppServer members.
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (FaultException ex)
            {

                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {

                throw new COMException(ex.GetType().FullName + "  " + Message);
            }

            catch (TimeoutException ex)
            {

                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        #endregion
        #region ActualizarSalidas
        public void ActualizarSalidas(string pStCodProg)
        {
            try
            {
                // The program code goes to the service as given; error mapping is the same as in
                // BuscarFechaServidor.
                com.ActualizarSalidas(pStCodProg);
            }
            catch (FaultException ex)
            {

                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {

                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {

                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        #endregion
        /*****Inicia APPFABRIC ******/
        #region BuscarPathProgramaArreglo
        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {
            try
            {
                // The cast sits inside the try, so a non-array argument comes back as a
                // COMException naming InvalidCastException. pDataOUT is set only on success, and
                // every failure throws.
                object[] arreglo = (object[])pArrPrograma;
                object[] Out;
                com.BuscarPathProgramaArreglo(arreglo, pStParams, pStTipUsua, pStCodUsua, out Out);
                pDataOUT = Out;

            }
            //----- Manejo AppFabric 
            catch (FaultException ex)
            {

                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {

                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {

                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        #endregion
        #region GenerarRMT
        public int GenerarRMT(object pDataIN)
        {
            try
            {
                // The service's integer result is returned unchanged, and no error leads to a
                // reconnect.
                object[] arreglo = (object[])pDataIN;
                int retorno = com.GenerarRMT(arreglo);
                return retorno;
            }
            catch (FaultException ex)
            {

                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {

                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {

                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        #endregion
        #region AsignaEmpresa
        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                // The array is forwarded with nothing returned; a bad cast or any service error
                // reaches the caller as a COMException.
                object[] arreglo = (object[])pDataIN;
                com.AsignaEmpresa(arreglo);

            }
            //----- Manejo AppFabric 
            catch (FaultException ex)
            {

                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {

                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {

                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        #endregion
        /*****Termina APPFABRIC ******/
        #region EjecutarSQL
        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            object[] arreglo, Out;
            int retorno;
            try
            {
                // Communication and timeout errors both lead to one reconnect and a full repeat,
                // including the cast, with the same pDataIN.
                arreglo = (object[])pDataIN;
                retorno = com.EjecutarSQL(arreglo, out Out, out pStError);
                pDataOUT = Out;
                return retorno;

            }
            //----- Manejo AppFabric 
            catch (FaultException ex)
            {

                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                InicializaServer();
                arreglo = (object[])pDataIN;
                retorno = com.EjecutarSQL(arreglo, out Out, out pStError);
                pDataOUT = Out;
                return retorno;

            }
            catch (TimeoutException ex)
            {
                InicializaServer();
                arreglo = (object[])pDataIN;
                retorno = com.EjecutarSQL(arreglo, out Out, out pStError);
                pDataOUT = Out;
                return retorno;
            }

            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        #endregion

        #region Procesar

        public int Procesar(object pDataIn, out object pDataOut, out string pStError)
        {
            try
            {
                // pDataIn must be an object array; a wrong type is reported by the last catch with
                // its type name.
                object[] p = (object[])pDataIn;
                object[] Out;
                int retorno = com.Procesar(p, out Out, out pStError);
                pDataOut = Out;
                return retorno;

            }
            //----- Manejo AppFabric 
            catch (FaultException ex)
            {

                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {

                // As in ProgramLogin, communication and timeout errors return 0 with a boxed 0 and
                // the exception text instead of throwing, and no reconnect is tried.
                pDataOut = 0;
                pStError = ex.Message;
                return 0;
            }
            catch (TimeoutException ex)
            {

                pDataOut = 0;
                pStError = ex.Message;
                return 0;
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        #endregion
        #region Progreso
        public int Progreso(object pDataIn, out object pDataOut, out string pStError)
        {
            object[] arreglo, Out;
            int retorno;
            try
            {
                // Retries like EjecutarSQL: a dropped channel or a timeout leads to one reconnect
                // and resend. The retry fails with a COMException if the replayed login returns 1.
                arreglo = (object[])pDataIn;
                retorno = com.Progreso(arreglo, out Out, out pStError);
                pDataOut = Out;
                return retorno;
            }
            //----- Manejo AppFabric 
            catch (FaultException ex)
            {

                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                InicializaServer();
                arreglo = (object[])pDataIn;
                retorno = com.Progreso(arreglo, out Out, out pStError);
                pDataOut = Out;
                return retorno;
            }
            catch (TimeoutException ex)
            {
                InicializaServer();
                arreglo = (object[])pDataIn;
                retorno = com.Progreso(arreglo, out Out, out pStError);
                pDataOut = Out;
                return retorno;
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        #endregion

        #region Metodos adicionales
        /// <summary>
        /// The names are stored so a later InicializaServer reconnects to the same endpoint. Each
        /// call replaces com with a new channel from ServiceWrapper.
        /// </summary>
        public void Set_Appserver(string servidor, string servicio)
        {
            g_servidor = servidor;
            g_servicio = servicio;
            com = new ServiceWrapper<IKFdPmaleWCF>(servidor, servicio).Channel;
        }
        private void OnChannelFaulted(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A faulted channel is aborted because calling Close on it throws; otherwise it is closed
        /// normally. Nothing happens when Set_Appserver was never called.
        /// </summary>
        public void Dispose()
        {
            if (com != null)
            {
                if (((IClientChannel)com).State == CommunicationState.Faulted)
                    ((IClientChannel)com).Abort();
                else
                    ((IClientChannel)com).Close();
            }
        }
        #endregion
    }
}
