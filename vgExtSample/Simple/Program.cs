/*
 * Adds two integers from the command line and reports the sum to a local WCF service over an
 * unsecured net.tcp duplex channel, tagged with the port id given as the first argument; the
 * callback class only satisfies the duplex contract.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using vgServicesInterfaces;

namespace vgExtSample
{
    class Program
    {
        static int iPortId = -1;
        static string sRv = "notset";
        static void Main(string[] args)
        {
            // Three integer arguments are required; a missing or non-numeric one throws before any
            // connection is attempted.
            iPortId = Convert.ToInt32(args[0]);

            var rv = Convert.ToInt32(args[1]) + Convert.ToInt32(args[2]);

            // For example, arguments 4 2 3 give port 4 and "[vgExtSampleResult]{5}".
            sRv = "[vgExtSampleResult]{" + rv.ToString() + "}";

            IPortCommandLink portChannel;
            DuplexChannelFactory<IPortCommandLink> factory;

            // A duplex factory needs a callback instance, even though no callbacks are handled
            // here.
            InstanceContext uiContext = new InstanceContext(new EventsCallbackClient_Port());
            EndpointAddress ep = new EndpointAddress("net.tcp://localhost:7133/PortCommandLink/");
            NetTcpBinding nb = new NetTcpBinding(SecurityMode.None);
            factory = new DuplexChannelFactory<IPortCommandLink>(uiContext, nb, ep);
            portChannel = factory.CreateChannel();
            portChannel.Run_ResultReturn(iPortId, sRv);
        }
    }

    /// <summary>
    /// All handlers are empty, so any events the service sends are ignored.
    /// </summary>
    public class EventsCallbackClient_Port : IPortCommandLinkCallback
    {
        internal EventsCallbackClient_Port()
        {
        }
        public void Script(int iPort, int iCode, string sCode, int lParam1, int lParam2, string sParam1, string sParam2, string sEventXml)
        {
        }
        public void CallState(int iPort, int crn, int iCode, string sCode, int lParam1, int lParam2, string sParam1, string sParam2, string sEventXml)
        {
        }
    }

}
