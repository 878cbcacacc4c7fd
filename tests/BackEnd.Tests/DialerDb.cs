/*
 * Test helper that gives a test one opened vgDb_ProviderInvariant on a freshly built SQLite file,
 * with the schema already run into it. Tests post jobs with Queue and wait for them through
 * CallGet or WaitForQueuedJobs, then check the tables with Rows and Scalar. Dispose closes the
 * database and leaves an empty Dialer section in the config.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Threading;
using vgServicesInterfaces;
using welvaza.vgDb;
using Xunit;

namespace BackEnd.Tests
{
    // welvaza.vgDb as the engine drives it: every event subscribed, the config read from
    // conf\Config.xml beside the host, the default provider on a database of its own whose tables
    // come from the shipped schema. With no link field there is no Config.xml at all, and the
    // defaults open data\vgDb.db.
    public class DialerDb : IDisposable
    {
        public readonly vgDb_ProviderInvariant Db = new vgDb_ProviderInvariant();
        /// <summary>
        /// Trace and error texts in arrival order; the handlers add under a lock on the list, so
        /// read it under the same lock.
        /// </summary>
        public readonly List<string> Log = new List<string>();
        /// <summary>
        /// One {inserted, errors} pair per InsertListCompleted, for example {2, 0} after a list of
        /// two numbers.
        /// </summary>
        public readonly List<int[]> InsertListCompleted = new List<int[]>();
        private clsDialerDb_OutCallData callFound;
        private readonly AutoResetEvent callFoundEvent = new AutoResetEvent(false);

        public static string InBase(string sPath)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sPath);
        }

        /// <summary>
        /// WriteConfig("") leaves an empty Dialer section, which Db_LoadConfig reads as link field
        /// ID.
        /// </summary>
        public static void WriteConfig(string sDialerSettings)
        {
            File.WriteAllText(InBase("conf/Config.xml"), "<VoiceGuideConfig><Dialer>" + sDialerSettings + "</Dialer></VoiceGuideConfig>");
        }

        public DialerDb(string sLinkField)
        {
            // A null link field uses the default vgDb.db; otherwise a fresh name of 32 hex digits
            // keeps each instance on its own file.
            string sDbName = sLinkField == null ? "vgDb.db" : "test_" + Guid.NewGuid().ToString("N") + ".db";
            File.Delete(InBase("data/" + sDbName));
            if (sLinkField == null)
                File.Delete(InBase("conf/Config.xml"));
            else
                WriteConfig("<OutDialQue_ADODB_Provider>System.Data.SQLite</OutDialQue_ADODB_Provider>"
                    + "<OutDialQue_Database>" + sDbName + "</OutDialQue_Database>"
                    + "<OutDialQue_ConnectString>Data Source=$DATABASE</OutDialQue_ConnectString>"
                    + "<OutDialQue_PortToUse_LinkField>" + sLinkField + "</OutDialQue_PortToUse_LinkField>");

            using (DbConnection conn = DbProviderFactories.GetFactory("System.Data.SQLite").CreateConnection())
            {
                conn.ConnectionString = "Data Source=" + InBase("data/" + sDbName);
                conn.Open();
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandText = File.ReadAllText(InBase("system/setup/Db_Create_System.Data.SQLite.sql"));
                cmd.ExecuteNonQuery();
            }

            // All handlers are attached before Db_LoadConfig and Db_Open, so any messages raised
            // there are caught too.
            Db.trace += (iLevel, iPortNum, sMessage) => { lock (Log) Log.Add(sMessage); };
            Db.LogError += (iPortNum, sMessage) => { lock (Log) Log.Add("LogError " + sMessage); };
            Db.LogExceptionError += (int iPortNum, string sMessage, ref Exception ex) => { lock (Log) Log.Add("LogExceptionError " + sMessage + " " + ex.Message); };
            Db.InsertListProgress += (iInserted, iErrors) => { };
            Db.InsertListCompleted += (iInserted, iErrors) => InsertListCompleted.Add(new[] { iInserted, iErrors });
            // The call is stored before Set, because CallGet reads the field as soon as its wait
            // returns.
            Db.FindCallCompleted += (sender, e) => { callFound = e.oOutCallData; callFoundEvent.Set(); };

            Assert.Equal("", Db.Db_LoadConfig());
            Assert.Equal("", Db.Db_Open());
        }

        public static clsDialerDb_OutCallData Parse(string sEntry)
        {
            clsDialerDb_OutCallData oCall = new clsDialerDb_OutCallData();
            // A bare instance, never configured or opened, does the parsing; the assertion expects
            // 0 for a parsed entry.
            Assert.Equal(0, new vgDb_ProviderInvariant().DialListParseInputXML(ref sEntry, ref oCall));
            return oCall;
        }

        public void Queue(string sType, int iPort = 0, string sSql = "", int iId = 0, int iRetriesLeft = 0, Guid guid = default(Guid),
            clsDialerDb_OutCallData oCall = null, string sPath = "", string sPrefix = "")
        {
            Db.DbProcessQueue_QueueForWork(iPort, iPort, 0, 0, "", sType, "", sSql, "", "", iId, iRetriesLeft, guid, "", "", oCall, sPath, sPrefix, "");
        }

        // the queued callget, answered through FindCallCompleted
        public clsDialerDb_OutCallData CallGet(int iPort)
        {
            Queue("callget", iPort);
            Assert.True(callFoundEvent.WaitOne(20000), "no FindCallCompleted");
            return callFound;
        }

        // jobs run in order, so a peek answered means every job queued before it has run
        public void WaitForQueuedJobs()
        {
            // A request for port 0 leaves RetriesLeft as it was, so this barrier does not alter
            // the data under test.
            CallGet(0);
        }

        public List<string> Rows(string sSql)
        {
            List<string> rows = new List<string>();
            // Values come back flat, one string per column per row: SELECT ID, RetriesLeft over
            // one row gives {"1", "7"}.
            Assert.Equal("", Db.Db_RunSql_ExecuteReader_ReturnListString(sSql, "", ref rows));
            return rows;
        }

        public string Scalar(string sSql)
        {
            return Db.Db_RunSql_ExecuteScalar(sSql, "");
        }

        public void Dispose()
        {
            Db.Db_Close();
            WriteConfig("");
        }
    }

    /// <summary>
    /// Tests here rewrite conf/Config.xml in the shared base directory, so tests of this collection
    /// must not run at once.
    /// </summary>
    [CollectionDefinition("dialer db", DisableParallelization = true)]
    public class DialerDbCollection { }
}
