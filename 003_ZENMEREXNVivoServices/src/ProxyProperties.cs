using System;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// The proxy through which licensing reaches the network.
    /// </summary>
    public class ProxyProperties
    {
        public String Host { get; set; }
        public Int32 Port { get; set; }
        public String UserName { get; set; }
        public String Password { get; set; }
    }
}
