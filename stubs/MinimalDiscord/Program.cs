// Stand-in for the chat service that ServiceClientWPF connects to: its host on http port 6000.
using System;
using System.ServiceModel;

namespace MinimalDiscord
{
    class Program
    {
        static void Main()
        {
            using (var host = new ServiceHost(typeof(Service1), new Uri("http://localhost:6000")))
            {
                host.AddServiceEndpoint(typeof(IService1), new WSDualHttpBinding(WSDualHttpSecurityMode.None), "");
                host.Open();
                Console.WriteLine("MinimalDiscord listens on http://localhost:6000, Enter stops it.");
                Console.ReadLine();
            }
        }
    }
}
