/*
 * Runs KFdPmale against the KFdPmaleWCF host, opened in this process over net.tcp on a port chosen
 * for each test instance. xUnit builds a new instance for every test, so the constructor opens a
 * host and Dispose closes the client and then the host. Each test logs in through Ingresar before
 * any other call, because the server rejects calls on a session that has no login. The server
 * keeps login, company and progress state per session, but keeps providers in a static store that
 * every host in the process shares. Reiniciar uses this to drop the session while keeping the
 * data.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceModel;
using KFdPmaleBD;
using KFdPmaleWCF;
using Xunit;

namespace KFdPmaleBD.Tests
{
    // Each test opens the stand-in server on a free port and drives KFdPmale as a COM client does.
    public class KFdPmaleTests : IDisposable
    {
        /// <summary>
        /// Fixed for the instance, so Reiniciar reopens the host on the same address that kfd
        /// already points at.
        /// </summary>
        readonly int puerto;
        ServiceHost host;
        readonly KFdPmale kfd = new KFdPmale();
        /// <summary>
        /// Shared out and ref targets that the calls reuse; propietario starts as null.
        /// </summary>
        object datos, propietario;
        string error;

        public KFdPmaleTests()
        {
            // Port 0 lets the OS pick a free loopback port, and the listener is stopped at once so
            // Abrir can bind that port.
            TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            puerto = ((IPEndPoint)libre.LocalEndpoint).Port;
            libre.Stop();
            host = Programa.Abrir(puerto);
        }

        public void Dispose()
        {
            kfd.Dispose();
            host.Close();
        }

        private int Ingresar(string usuario, string clave)
        {
            kfd.Set_Appserver("localhost:" + puerto, "KFdPmaleWCF");
            return kfd.ProgramLogin(new object[] { usuario, clave }, out datos, out error);
        }

        private void Reiniciar()
        {
            host.Close();
            host = Programa.Abrir(puerto);
        }

        [Fact]
        public void ProgramLogin_ingresa_o_devuelve_el_texto_del_servidor()
        {
            Assert.Equal(1, Ingresar("ana", ""));
            Assert.Equal("Usuario o clave vacíos", error);
            Assert.Equal(0, Ingresar("ana", "clave"));
            Assert.Equal(new object[] { "ana" }, datos);
        }

        [Fact]
        public void Proveedores_se_escriben_y_se_leen_como_IAppServer()
        {
            Ingresar("ana", "clave");
            Midas.IAppServer app = kfd;
            int errores, registros;
            // The delta splits on line breaks into three rows. The server returns null, which the
            // test expects to arrive as DBNull.Value.
            Assert.Equal(DBNull.Value, app.AS_ApplyUpdates("EMPLEADOS", "001 Ana\n002 Luis\n101 Eva", 0, out errores, ref propietario));
            Assert.Equal(0, errores);
            object parametros = DBNull.Value;
            // A count of 2 takes the first two rows, joined with Environment.NewLine.
            Assert.Equal("001 Ana" + Environment.NewLine + "002 Luis", app.AS_GetRecords("EMPLEADOS", 2, out registros, 0, null, ref parametros, ref propietario));
            Assert.Equal(2, registros);
            // The provider store is static and another test adds CARGOS, so the check is only that
            // EMPLEADOS is listed.
            Assert.Contains("EMPLEADOS", ((string)app.AS_GetProviderNames()).Split(','));
            // AS_GetParams gives the provider's row count, 3.
            Assert.Equal(3, app.AS_GetParams("EMPLEADOS", ref propietario));
            // Row "1" picks the first row that starts with "1", which is 101 Eva.
            Assert.Equal("101 Eva", app.AS_RowRequest("EMPLEADOS", "1", 0, ref propietario));
            Assert.Equal("a,b", app.AS_DataRequest("EMPLEADOS", new object[] { "a", "b" }));
            // Midas.IAppServer takes Data as object, so DBNull can be passed, and the test expects
            // empty text back.
            Assert.Equal("", app.AS_DataRequest("EMPLEADOS", DBNull.Value));
            // Removes every row that starts with 00, which leaves only 101 Eva for the read below
            // with a count of -1.
            app.AS_Execute("EMPLEADOS", "00", ref parametros, ref propietario);
            Assert.Equal("101 Eva", app.AS_GetRecords("EMPLEADOS", -1, out registros, 0, "", ref parametros, ref propietario));
        }

        [Fact]
        public void Generic_devuelve_lo_enviado_y_DBNull_va_como_texto_vacio()
        {
            Ingresar("ana", "clave");
            Assert.Equal(2, kfd.Generic(new object[] { "a", 7 }, out datos));
            Assert.Equal(new object[] { "a", 7 }, datos);
            // The count of 1 and the echo {""} mean that DBNull reached the server as a
            // one-element array holding empty text.
            Assert.Equal(1, kfd.Generic(DBNull.Value, out datos));
            Assert.Equal(new object[] { "" }, datos);
        }

        [Fact]
        public void Llamadas_de_la_sesion_llegan_al_servidor()
        {
            Ingresar("ana", "clave");
            // The server returns its DateTime.Now; a minute either way leaves room for the time
            // the call takes.
            Assert.InRange(kfd.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
            kfd.ActualizarSalidas("NOMINA");
            // Has to come before BuscarPathProgramaArreglo, because the server builds each path as
            // empresa/program.exe, here E01/NOMINA.exe.
            kfd.AsignaEmpresa(new object[] { "E01" });
            kfd.BuscarPathProgramaArreglo(new object[] { "NOMINA" }, "", "A", "ana", out datos);
            Assert.Equal(new object[] { "E01/NOMINA.exe" }, datos);
            Assert.Equal(3, kfd.GenerarRMT(new object[] { 1, 2, 3 }));
        }

        [Fact]
        public void EjecutarSQL_devuelve_la_sentencia_o_el_error()
        {
            Ingresar("ana", "clave");
            Assert.Equal(0, kfd.EjecutarSQL(new object[] { "select 1" }, out datos, out error));
            Assert.Equal(new object[] { "select 1" }, datos);
            Assert.Equal(1, kfd.EjecutarSQL(new object[] { "" }, out datos, out error));
            Assert.Equal("Sentencia vacía", error);
        }

        [Fact]
        public void Procesar_y_Progreso_siguen_el_proceso()
        {
            Ingresar("ana", "clave");
            // A new session has no process yet (total -1), so Progreso answers 1 with this text.
            Assert.Equal(1, kfd.Progreso(new object[0], out datos, out error));
            Assert.Equal("Sin proceso en curso", error);
            Assert.Equal(0, kfd.Procesar(new object[] { "a", "b" }, out datos, out error));
            Assert.Equal(new object[] { 2 }, datos);
            // Each Progreso call moves the done count up by one, capped at the total: here from 0
            // to 1 of 2.
            kfd.Progreso(new object[0], out datos, out error);
            Assert.Equal(new object[] { 1, 2 }, datos);
        }

        [Fact]
        public void Error_del_servidor_llega_como_COMException_con_su_texto()
        {
            Ingresar("ana", "clave");
            int registros;
            object parametros = "";
            // The test expects the server's fault for an unknown provider to arrive as a
            // COMException with the same message.
            COMException ex = Assert.Throws<COMException>(() => kfd.AS_GetRecords("NADA", -1, out registros, 0, "", ref parametros, ref propietario));
            Assert.Equal("Proveedor desconocido: NADA", ex.Message);
        }

        [Fact]
        public void Sesion_perdida_se_recupera_solo_en_las_llamadas_que_reintentan()
        {
            Ingresar("ana", "clave");
            int errores, registros;
            kfd.AS_ApplyUpdates("CARGOS", "JEFE", 0, out errores, ref propietario);
            object parametros = "";
            // The static store keeps CARGOS across the restart, so the test expects AS_GetRecords
            // to still read JEFE.
            Reiniciar();
            Assert.Equal("JEFE", kfd.AS_GetRecords("CARGOS", -1, out registros, 0, "", ref parametros, ref propietario));
            Reiniciar();
            // The test expects Generic not to recover after the restart; only the end of its
            // message is checked.
            COMException ex = Assert.Throws<COMException>(() => kfd.Generic(new object[] { "a" }, out datos));
            Assert.EndsWith("El tiempo de inactividad ha sido superado, por favor ingrese nuevamente", ex.Message);
        }

        [Fact]
        public void Dispose_cierra_el_canal()
        {
            Ingresar("ana", "clave");
            kfd.Dispose();
            Assert.Throws<COMException>(() => kfd.Generic(new object[] { "a" }, out datos));
        }
    }
}
