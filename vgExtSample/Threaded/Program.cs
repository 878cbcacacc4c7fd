/*
 * Reads a port id and two integers from the command line, adds the integers and sends the
 * formatted sum back through a duplex WCF net.tcp channel on a second thread. Main starts the
 * worker, writes the result into the shared static sRv, then sets autoEvent_ResponseReady. The
 * worker builds its channel, blocks on that event and only then calls Run_ResultReturn with
 * iPortId and sRv.
 */
using System;
using System.ServiceModel;
using vgServicesInterfaces;
using System.Threading;

namespace vgExtSample
{
    class Program
    {
        static int iPortId = -1;
        static string sRv = "notset";
        static AutoResetEvent autoEvent_ResponseReady;

        static void Main(string[] args)
        {
            // Fewer than three arguments, or a non-numeric one, throws here or at the sum below.
            iPortId = Convert.ToInt32(args[0]);

            string arg2 = args[1];
            string arg3 = args[2];

            log("start");
            log("iPortId=" + iPortId + ", arg2=" + arg2 + ", arg3=" + arg3);


            //startup VGWcf, wait for ResponseReady, send back result, end
            autoEvent_ResponseReady = new AutoResetEvent(false);
            Thread VoiceGuideWcf_Thread = new Thread(Thread_VoiceGuideWcf_Connect);
            VoiceGuideWcf_Thread.Start();

            //calculate result
            int iTotal = Convert.ToInt32(arg2) + Convert.ToInt32(arg3);
            // With arguments 5 2 3, sRv becomes "[vgExtSampleResult]{5}".
            sRv = "[vgExtSampleResult]{" + iTotal.ToString() + "}";
            // Set only after sRv is written, so the worker never sends "notset".
            autoEvent_ResponseReady.Set();
            // The worker is a foreground thread, so the process stays alive past this ten-second
            // wait until the call returns.
            VoiceGuideWcf_Thread.Join(10000);
            log("end");
            log("");
        }


        static void Thread_VoiceGuideWcf_Connect()
        {
            log("VoiceGuideWcf thread started ");

            //create client endpoint
            IPortCommandLink PortCommandProxy;
            EventsCallbackClient_Port PortCallback = new EventsCallbackClient_Port();
            InstanceContext context = new InstanceContext(PortCallback);
            EndpointAddress PortEndpoint = new EndpointAddress(new Uri("net.tcp://localhost:7133/PortCommandLink/"));
            NetTcpBinding binding = new NetTcpBinding(SecurityMode.None);
            DuplexChannelFactory<IPortCommandLink> PortFactory = new DuplexChannelFactory<IPortCommandLink>(context, binding, PortEndpoint);
            PortCommandProxy = PortFactory.CreateChannel();

            log("VoiceGuideWcf waiting for processing to end");
            // If Main has already set the event, it stays signaled and WaitOne returns at once.
            autoEvent_ResponseReady.WaitOne();

            log("VoiceGuideWcf Run_ResultReturn call");
            PortCommandProxy.Run_ResultReturn(iPortId, sRv);
            log("VoiceGuideWcf Run_ResultReturn returned");
        }

        static void log(string s)
        {
            Console.WriteLine(System.DateTime.Now.ToString("HH:mm:ss.fff") + " " + s);
        }
    }


    // client event callback
    public class EventsCallbackClient_Port : IPortCommandLinkCallback
    {
        internal EventsCallbackClient_Port() { }

        public void Script(Int32 iPort, Int32 iCode, string sCode, Int32 lParam1, Int32 lParam2, string sParam1, string sParam2, string sEventXml)
        {
        }
        public void CallState(Int32 iPort, Int32 crn, Int32 iCode, string sCode, Int32 lParam1, Int32 lParam2, string sParam1, string sParam2, string sEventXml)
        {
        }
    }


}
