// Example host of the call-queue database (welvaza.vgDb), the engine's part of it:
//   DialerDbHost.exe <call list .xml> [port]
// loads the call list through the queued loadfiles job (the file is deleted once loaded), asks for
// the next call for the port (callget) and prints what FindCallCompleted hands back.
using System;
using System.IO;
using System.Threading;
using vgServicesInterfaces;
using welvaza.vgDb;

class Program
{
    static void Main(string[] args)
    {
        string sListFile = Path.GetFullPath(args[0]);
        int iPort = args.Length > 1 ? Convert.ToInt32(args[1]) : 1;
        AutoResetEvent callFound = new AutoResetEvent(false);

        vgDb_ProviderInvariant db = new vgDb_ProviderInvariant();
        db.trace += (iLevel, iPortNum, sMessage) => Console.WriteLine("trace " + iLevel + " " + iPortNum + " " + sMessage);
        db.LogError += (iPortNum, sMessage) => Console.WriteLine("error " + iPortNum + " " + sMessage);
        db.LogExceptionError += (int iPortNum, string sMessage, ref Exception ex) => Console.WriteLine("exception " + iPortNum + " " + sMessage + " " + ex);
        db.InsertListProgress += (iInserted, iErrors) => Console.WriteLine("InsertListProgress " + iInserted + "," + iErrors);
        db.InsertListCompleted += (iInserted, iErrors) => Console.WriteLine("InsertListCompleted " + iInserted + "," + iErrors);
        db.FindCallCompleted += (sender, e) =>
        {
            clsDialerDb_OutCallData call = e.oOutCallData;
            Console.WriteLine("FindCallCompleted ID=" + call.iID + " GUID=" + call.guid + " PhoneNumber=" + call.strPhoneNumber
                + " Campaign=" + call.strCampaignName + " RetriesLeft=" + call.iRetriesCount + " OnAnswerLive=" + call.strOnAnswerLive
                + " ContactName=" + call.ocd_CallTrack_ContactName + " Error=" + call.sError);
            callFound.Set();
        };

        db.Db_LoadConfig();
        Console.WriteLine("Db_Open: [" + db.Db_Open() + "]");

        db.DbProcessQueue_QueueForWork(0, iPort, 0, 0, "", "loadfiles", "", "", "", "", 0, 0, Guid.Empty, "", "", null,
            Path.GetDirectoryName(sListFile), Path.GetFileName(sListFile), "");
        db.DbProcessQueue_QueueForWork(iPort, iPort, 0, 0, "", "callget", "", "", "", "", 0, 0, Guid.Empty, "", "", null, "", "", "");
        callFound.WaitOne(30000);

        Console.WriteLine("calls in queue: " + db.Db_SelectCountFromCallQue());
        db.Db_Close();
    }
}
