// Does a Kactus program's part as COM client of KFdPmale.
// Uso: mono Ejemplo.exe <servidor:puerto> <servicio> <usuario> <clave>
using System;
using KFdPmaleBD;

namespace Ejemplo
{
    static class Programa
    {
        static int Main(string[] args)
        {
            using (KFdPmale kfd = new KFdPmale())
            {
                object datos, propietario = null;
                string error;
                int registros, errores;
                // Sets the server (host:port) and service from the first two arguments; every call
                // below goes to that endpoint.
                kfd.Set_Appserver(args[0], args[1]);
                // A result of 1 means the login was refused, with the reason in error; otherwise
                // datos is an object array whose first item is printed.
                if (kfd.ProgramLogin(new object[] { args[2], args[3] }, out datos, out error) == 1)
                {
                    Console.WriteLine("Ingreso rechazado: " + error);
                    return 1;
                }
                Console.WriteLine("Ingreso: " + ((object[])datos)[0]);
                kfd.AsignaEmpresa(new object[] { "EMPRESA" });
                Console.WriteLine("Fecha del servidor: " + kfd.BuscarFechaServidor());
                Console.WriteLine("AS_ApplyUpdates: " + kfd.AS_ApplyUpdates("EMPLEADOS", "001 Ana\n002 Luis", 0, out errores, ref propietario) + ", errores: " + errores);
                object parametros = DBNull.Value;
                // parametros and propietario go by reference, and a count of -1 asks for every
                // record, which the KFdPmaleWCF server treats as no limit.
                Console.WriteLine("AS_GetRecords (" + kfd.AS_GetRecords("EMPLEADOS", -1, out registros, 0, "", ref parametros, ref propietario) + "), registros: " + registros);
                return 0;
            }
        }
    }
}
