// Stand-in for the Kactus application server: hosts the KFdPmaleWCF service (see Servicio.cs).
using System;
using System.ServiceModel;
using System.Threading;
using KFdPmaleBD.ServiceReference;

namespace KFdPmaleWCF
{
    public static class Programa
    {
        #region Metodos Publicos
        public static ServiceHost Abrir(int puerto)
        {
            ServiceHost host = new ServiceHost(typeof(Servicio));
            host.AddServiceEndpoint(typeof(IKFdPmaleWCF), new NetTcpBinding(SecurityMode.Transport),
                "net.tcp://localhost:" + puerto + "/KFdPmaleWCF");
            host.Open();
            return host;
        }
        #endregion
        static void Main(string[] args)
        {
            ServiceHost host = Abrir(args.Length > 0 ? int.Parse(args[0]) : 8733);
            Console.WriteLine("KFdPmaleWCF en " + host.Description.Endpoints[0].Address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
