using System.ServiceModel;

namespace KactusDiscovery
{
    public class ServiceWrapper<T>
    {
        #region Propiedades
        public T Channel { get; private set; }
        #endregion
        #region Metodos Contructores
        public ServiceWrapper(string servidor, string servicio)
        {
            ChannelFactory<T> fabrica = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.Transport),
                new EndpointAddress("net.tcp://" + servidor + "/" + servicio));
            Channel = fabrica.CreateChannel();
        }
        #endregion
    }
}
