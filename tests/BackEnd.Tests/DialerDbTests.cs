/*
 * Integration tests of the dialer database on SQLite. Most build a DialerDb in one link-field mode
 * and post jobs such as callinsert, loadfiles or calldelete. They wait with WaitForQueuedJobs or
 * CallGet, then read callque, calltrack and porttouse with plain SQL. One test runs the example
 * host as its own process and checks what it prints. The rest check config reading, entry parsing
 * and a private command's bound parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Reflection;
using vgServicesInterfaces;
using welvaza.vgDb;
using Xunit;

namespace BackEnd.Tests
{
    [Collection("dialer db")]
    public class DialerDbTests
    {
        /// <summary>
        /// Ann's number carries a contact name after the bar, which ends up in
        /// calltrack.ContactName. Her two ports give two porttouse rows, and her CallerId ends up
        /// in CallOptions. Neither entry sets retries, yet calls start with RetriesLeft 2.
        /// </summary>
        const string sEntryAnn = "<OutDialEntry><PhoneNumber>5551234|Ann|d1</PhoneNumber><CampaignName>spring</CampaignName><OnAnswerLive>live.vgs</OnAnswerLive><CallerId>999</CallerId><PortSelection>1,2</PortSelection></OutDialEntry>";
        /// <summary>
        /// Bob has one port, so each of his calls adds one porttouse row.
        /// </summary>
        const string sEntryBob = "<OutDialEntry><PhoneNumber>5555678</PhoneNumber><CampaignName>spring</CampaignName><PortSelection>1</PortSelection></OutDialEntry>";

        // a. open and close, as the engine runs it: the example host, which finds the schema beside it
        [Fact]
        public void HostOpensCreatesTablesLoadsAndCloses()
        {
            string sHost = RunningProgram.BuiltExe("examples/DialerDbHost", "DialerDbHost.exe");
            // The host starts with no database, so its run must report DbOutDialQue_CreateDb
            // completed and leave a new file behind.
            File.Delete(Path.Combine(Path.GetDirectoryName(sHost), "data", "vgDb.db"));
            string sList = Path.Combine(Path.GetTempPath(), "calls_" + Guid.NewGuid().ToString("N") + ".xml");
            // The two entries sit on separate lines of one list file.
            File.WriteAllText(sList, sEntryAnn + Environment.NewLine + sEntryBob);

            // Port 2 is in Ann's PortSelection, so the host's callget finds her call, ID 1.
            using (RunningProgram host = new RunningProgram(sHost, "\"" + sList + "\" 2"))
            {
                Assert.True(host.Process.WaitForExit(60000), host.Text());
                string sOut = host.Text();
                Assert.Contains("DbOutDialQue_CreateDb completed", sOut);
                Assert.Contains("Db_Open: []", sOut);
                Assert.Contains("FindCallCompleted ID=1 ", sOut);
                // The printed count is the one from before the take, which lowers the stored
                // RetriesLeft from 2 to 1.
                Assert.Contains("PhoneNumber=5551234 Campaign=spring RetriesLeft=2 OnAnswerLive=live.vgs ContactName=Ann", sOut);
                // Taking a call leaves its row in callque, so both calls are still counted.
                Assert.Contains("calls in queue: 2", sOut);
                Assert.Contains("api_proceeding Db_Close", sOut);
            }
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(sHost), "data", "vgDb.db")));
            Assert.False(File.Exists(sList));
        }

        // b. load outbound calls: a list for many numbers, the queued callinsert and loadfiles
        [Fact]
        public void LoadsCallsFromAListAnInsertAndAFile()
        {
            using (DialerDb dialer = new DialerDb("ID"))
            {
                // A bar in sMid splits off a contact name, and the prefix 9 is not part of the
                // stored PhoneNumber: the rows read 1001 and 1002, not 91001.
                List<vgDb_ProviderInvariant.clsFullTelNbr> numbers = new List<vgDb_ProviderInvariant.clsFullTelNbr> {
                    new vgDb_ProviderInvariant.clsFullTelNbr { sMid = "1001", sPrefix = "9" },
                    new vgDb_ProviderInvariant.clsFullTelNbr { sMid = "1002|Carl", sPrefix = "9" } };
                // Db_Insert_List runs at once rather than through the queue: its completion pair
                // is there on return. The entry's own number, 5555678, is replaced by the list's
                // numbers.
                Assert.Equal("", dialer.Db.Db_Insert_List(DialerDb.Parse(sEntryBob), numbers));
                Assert.Equal(new[] { new[] { 2, 0 } }, dialer.InsertListCompleted);

                dialer.Queue("callinsert", oCall: DialerDb.Parse(sEntryAnn));
                string sFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(sFolder);
                // Two entries written back to back with no newline still load as two calls.
                File.WriteAllText(Path.Combine(sFolder, "list1.xml"), sEntryBob + sEntryBob);
                dialer.Queue("loadfiles", sPath: sFolder, sPrefix: "list");
                // One barrier waits for both the callinsert and the loadfiles job queued before
                // it.
                dialer.WaitForQueuedJobs();

                Assert.Equal(5, dialer.Db.Db_SelectCountFromCallQue());
                // The rows follow the order of loading: the list, the insert, then the file.
                Assert.Equal(new List<string> { "1001", "1002", "5551234", "5555678", "5555678" }, dialer.Rows("SELECT PhoneNumber FROM callque ORDER BY ID"));
                Assert.Equal(new List<string> { "", "Carl", "Ann", "", "" }, dialer.Rows("SELECT ContactName FROM calltrack ORDER BY ID"));
                // The porttouse rows are 2 from the list (one port each), 2 for Ann's two ports
                // and 2 from the file, giving 6.
                Assert.Equal("6", dialer.Scalar("SELECT COUNT(*) FROM porttouse"));
                // The loaded file is removed from the folder, which is why the folder can then be
                // deleted.
                Assert.Empty(Directory.GetFiles(sFolder));
                Directory.Delete(sFolder);
            }
        }

        // c. next call for a port: a port above 0 takes the call, 0 only peeks
        [Fact]
        public void CallGetTakesTheCallForAPortAndPeeksForPortZero()
        {
            using (DialerDb dialer = new DialerDb("ID"))
            {
                dialer.Queue("callinsert", oCall: DialerDb.Parse(sEntryAnn));

                // A peek from port 0 reports the call's ID but no phone number, and it leaves
                // RetriesLeft at 2.
                clsDialerDb_OutCallData peeked = dialer.CallGet(0);
                Assert.Equal(1, peeked.iID);
                Assert.Null(peeked.strPhoneNumber);
                Assert.Equal("2", dialer.Scalar("SELECT RetriesLeft FROM callque"));

                DateTime before = DateTime.Now;
                clsDialerDb_OutCallData taken = dialer.CallGet(2);
                Assert.Equal(1, taken.iID);
                Assert.Equal("5551234", taken.strPhoneNumber);
                Assert.Equal("live.vgs", taken.strOnAnswerLive);
                Assert.Equal(2, taken.iRetriesCount);
                Assert.Equal("Ann", taken.ocd_CallTrack_ContactName);
                Assert.Equal("1", dialer.Scalar("SELECT RetriesLeft FROM callque"));
                DateTime next = Convert.ToDateTime(dialer.Scalar("SELECT ActivateTime FROM callque"));
                // Taking the call moves ActivateTime about 300 seconds on, and the window from 299
                // to 330 seconds allows for timing. A third CallGet then answers with ID 0,
                // meaning no call.
                Assert.InRange(next, before.AddSeconds(299), before.AddSeconds(330));

                // its activation has moved on, so nothing is due now
                Assert.Equal(0, dialer.CallGet(2).iID);
            }
        }

        // d. after dialing: retries, delete, call-track update
        [Fact]
        public void AfterDialingUpdatesRetriesDeletesAndTracks()
        {
            using (DialerDb dialer = new DialerDb("ID"))
            {
                dialer.Queue("callinsert", oCall: DialerDb.Parse(sEntryAnn));
                dialer.Queue("callinsert", oCall: DialerDb.Parse(sEntryBob));
                // Port 1 suits both calls, and Ann's call, ID 1, is the one taken.
                clsDialerDb_OutCallData taken = dialer.CallGet(1);

                // The stored RetriesLeft becomes the 7 passed in, not 1 plus 7, as the expected
                // row 1, 7 shows.
                dialer.Queue("callretriesinc", 1, iId: taken.iID, iRetriesLeft: 7, guid: taken.guid);
                // @guidDialoutGuid is bound from the job's guid, so only the calltrack row of the
                // taken call changes.
                dialer.Queue("calltrack_update", 1, "UPDATE calltrack SET History='no answer' WHERE QueGUID=@guidDialoutGuid", guid: taken.guid);
                // Deleting call 2 also removes its porttouse rows.
                dialer.Queue("calldelete", 1, iId: 2);
                dialer.WaitForQueuedJobs();

                Assert.Equal(new List<string> { "1", "7" }, dialer.Rows("SELECT ID, RetriesLeft FROM callque"));
                Assert.Equal("no answer", dialer.Scalar("SELECT History FROM calltrack WHERE QueID=1"));
                Assert.Equal("0", dialer.Scalar("SELECT COUNT(*) FROM porttouse WHERE CallID=2"));
            }
        }

        // e. SQL pass-through
        [Fact]
        public void RunsTheSqlItIsHanded()
        {
            using (DialerDb dialer = new DialerDb("ID"))
            {
                Assert.Equal("", dialer.Db.Db_RunSql_ExecuteNonQuery("CREATE TABLE cdr (Port INTEGER, Result TEXT)", ""));
                // cdrlog, stats_save and acd_call_end each just run the SQL handed to them.
                dialer.Queue("cdrlog", 3, "INSERT INTO cdr VALUES (3, 'answered')");
                dialer.Queue("stats_save", 4, "INSERT INTO cdr VALUES (4, 'busy')");
                dialer.Queue("acd_call_end", 5, "INSERT INTO cdr VALUES (5, 'queued')");
                dialer.WaitForQueuedJobs();

                Assert.Equal("3", dialer.Scalar("SELECT COUNT(*) FROM cdr"));
                Assert.Equal(new List<string> { "3", "answered", "4", "busy", "5", "queued" }, dialer.Rows("SELECT Port, Result FROM cdr ORDER BY Port"));
                // The JSON names columns in lower case and gives every value as a string, the port
                // included.
                Assert.Equal("[{\"port\":\"3\",\"result\":\"answered\"},{\"port\":\"4\",\"result\":\"busy\"}]",
                    dialer.Db.Db_RunSql_ExecuteReader_Json("SELECT Port, Result FROM cdr WHERE Port < 5 ORDER BY Port", ""));
                DataSet ds = new DataSet();
                Assert.Equal("", dialer.Db.Db_FillDataSet("SELECT Result FROM cdr WHERE Port = 4", ref ds));
                Assert.Equal("busy", ds.Tables[0].Rows[0]["Result"]);

                Assert.Equal("", dialer.Db.Db_RunSql_ExecuteNonQuery("INSERT INTO cdr VALUES (6, 'said \"hi\"' || char(10) || 'C:\\calls')", ""));
                Assert.Equal(@"[{""port"":""6"",""result"":""said \""hi\""\u000aC:\\calls""}]", dialer.Db.Db_RunSql_ExecuteReader_Json("SELECT Port, Result FROM cdr WHERE Port = 6", ""));
            }
        }

        // f. housekeeping
        [Fact]
        public void DeletesAllAndCounts()
        {
            using (DialerDb dialer = new DialerDb("ID"))
            {
                dialer.Queue("callinsert", oCall: DialerDb.Parse(sEntryAnn));
                dialer.Queue("callinsert", oCall: DialerDb.Parse(sEntryBob));
                // Straight after queueing, anywhere from none to both jobs may still be waiting,
                // depending on timing.
                Assert.InRange(dialer.Db.ItemsInQueueCount(), 0, 2);
                dialer.WaitForQueuedJobs();
                Assert.Equal(0, dialer.Db.ItemsInQueueCount());
                Assert.Equal(2, dialer.Db.Db_SelectCountFromCallQue());

                // Clearing the queue empties callque and porttouse; clearing the call track
                // empties calltrack.
                Assert.Equal("", dialer.Db.Db_Delete_All_Queue());
                Assert.Equal("", dialer.Db.Db_Delete_All_CallTrack());

                Assert.Equal(0, dialer.Db.Db_SelectCountFromCallQue());
                Assert.Equal("0", dialer.Scalar("SELECT COUNT(*) FROM porttouse"));
                Assert.Equal("0", dialer.Scalar("SELECT COUNT(*) FROM calltrack"));
            }
        }

        [Fact]
        public void AFailedInsertSavesNothingAndSaysSo()
        {
            using (DialerDb dialer = new DialerDb("ID"))
            {
                List<vgDb_ProviderInvariant.clsFullTelNbr> numbers = new List<vgDb_ProviderInvariant.clsFullTelNbr>();
                for (int i = 0; i < 100; i++)
                    numbers.Add(new vgDb_ProviderInvariant.clsFullTelNbr { sMid = "300" + i, sPrefix = "" });
                // A progress handler that throws makes the list insert return a text starting with
                // ERROR and keep none of the 100 rows.
                dialer.Db.InsertListProgress += (iInserted, iErrors) => { throw new IOException("progress display closed"); };
                Assert.StartsWith("ERROR", dialer.Db.Db_Insert_List(DialerDb.Parse(sEntryBob), numbers));
                Assert.Equal(0, dialer.Db.Db_SelectCountFromCallQue());

                // the calltrack row of an entry can't be written, so its queue and port rows go too
                Assert.Equal("", dialer.Db.Db_RunSql_ExecuteNonQuery("ALTER TABLE calltrack RENAME TO calltrack_old", ""));
                dialer.Queue("callinsert", oCall: DialerDb.Parse(sEntryAnn));
                dialer.WaitForQueuedJobs();
                Assert.Equal(0, dialer.Db.Db_SelectCountFromCallQue());
                Assert.Equal("0", dialer.Scalar("SELECT COUNT(*) FROM porttouse"));
            }
        }

        [Fact]
        public void WithoutAConfigFileTheDefaultDatabaseOpens()
        {
            // With no config, the defaults open data/vgDb.db, which the DialerDb constructor has
            // just rebuilt empty.
            using (DialerDb dialer = new DialerDb(null))
            {
                Assert.Equal(0, dialer.Db.Db_SelectCountFromCallQue());
            }
        }

        // the link field picks how porttouse follows the queue: by ID, by GUID, or not at all
        [Theory]
        [InlineData("ID", "1")]
        [InlineData("GUID", "1")]
        [InlineData("Disabled", "0")]
        public void EachLinkFieldModeFindsTheCall(string sLinkField, string sPortRows)
        {
            using (DialerDb dialer = new DialerDb(sLinkField))
            {
                // The mode read from the config is kept exactly as it was written here.
                Assert.Equal(sLinkField, dialer.Db.zConfigXml_sDialer_OutDialQue_PortToUse_LinkField);
                Assert.Equal("", dialer.Db.Db_Insert_List(DialerDb.Parse(sEntryBob), new List<vgDb_ProviderInvariant.clsFullTelNbr> {
                    new vgDb_ProviderInvariant.clsFullTelNbr { sMid = "2001", sPrefix = "" } }));
                // ID and GUID each add one porttouse row for the single port. Disabled adds none,
                // yet CallGet(1) below still finds the call.
                Assert.Equal(sPortRows, dialer.Scalar("SELECT COUNT(*) FROM porttouse"));

                clsDialerDb_OutCallData taken = dialer.CallGet(1);
                Assert.Equal("2001", taken.strPhoneNumber);
                Assert.Equal("1", dialer.Scalar("SELECT RetriesLeft FROM callque"));

                Assert.Equal("", dialer.Db.Db_Delete_All_Queue());
                Assert.Equal(0, dialer.Db.Db_SelectCountFromCallQue());
            }
        }

        /// <summary>
        /// No setting gives ID, and case and a trailing space are ignored. ignore, None and disable
        /// give Disabled. QueGuid gives GUID even under the lower-case porttouse element name, and
        /// when both element names are present, the PortToUse one wins.
        /// </summary>
        [Theory]
        [InlineData("", "ID")]
        [InlineData("<OutDialQue_PortToUse_LinkField>id </OutDialQue_PortToUse_LinkField>", "ID")]
        [InlineData("<OutDialQue_PortToUse_LinkField>ignore</OutDialQue_PortToUse_LinkField>", "Disabled")]
        [InlineData("<OutDialQue_PortToUse_LinkField>None</OutDialQue_PortToUse_LinkField>", "Disabled")]
        [InlineData("<OutDialQue_PortToUse_LinkField>disable</OutDialQue_PortToUse_LinkField>", "Disabled")]
        [InlineData("<OutDialQue_porttouse_LinkField>QueGuid</OutDialQue_porttouse_LinkField>", "GUID")]
        [InlineData("<OutDialQue_porttouse_LinkField>GUID</OutDialQue_porttouse_LinkField><OutDialQue_PortToUse_LinkField>ID</OutDialQue_PortToUse_LinkField>", "ID")]
        public void ConfigCorrectsTheLinkField(string sSettings, string sLinkField)
        {
            DialerDb.WriteConfig(sSettings);
            vgDb_ProviderInvariant db = new vgDb_ProviderInvariant();
            db.trace += (iLevel, iPortNum, sMessage) => { };
            db.LogExceptionError += (int iPortNum, string sMessage, ref Exception ex) => { };

            // Only the config is loaded; no database is opened.
            db.Db_LoadConfig();

            Assert.Equal(sLinkField, db.zConfigXml_sDialer_OutDialQue_PortToUse_LinkField);
            // The empty Dialer section is written back, so the config is left at its defaults.
            DialerDb.WriteConfig("");
        }

        [Fact]
        public void NegativeSchedulerIsStoredAsZero()
        {
            // An entry without the OutDialEntry wrapper still parses; a Scheduler of -3 is kept as
            // 0, while Priority 5 stays.
            clsDialerDb_OutCallData oCall = DialerDb.Parse("<PhoneNumber>1</PhoneNumber><Scheduler>-3</Scheduler><Priority>5</Priority>");

            Assert.Equal(0, oCall.iScheduler);
            Assert.Equal(5, oCall.iCallPriority);
        }

        [Fact]
        public void CallerIdGoesWithTheCallOptions()
        {
            using (DialerDb dialer = new DialerDb("ID"))
            {
                dialer.Queue("callinsert", oCall: DialerDb.Parse(sEntryAnn.Replace("<CampaignName>", "<CallOptions><Record/></CallOptions><CampaignName>")));
                dialer.WaitForQueuedJobs();

                // The CallerId element is appended after what CallOptions already held.
                Assert.Equal("<Record/><CallerId>999</CallerId>", dialer.Scalar("SELECT CallOptions FROM callque"));
            }
        }

        [Fact]
        public void PortOfAPortRowIsBoundAsANumber()
        {
            using (DialerDb dialer = new DialerDb("ID"))
            {
                dialer.Queue("callinsert", oCall: DialerDb.Parse(sEntryAnn));
                dialer.WaitForQueuedJobs();

                // Reflection reads the private cmd_PortSelectList_Insert field, so renaming that
                // field breaks this test.
                DbCommand cmd = (DbCommand)typeof(vgDb_ProviderInvariant).GetField("cmd_PortSelectList_Insert", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialer.Db);
                Assert.IsType<int>(cmd.Parameters["@iPortNumber"].Value);
                // After Ann's ports 1 and 2, the parameter holds the last one bound, 2, as an int
                // rather than as text.
                Assert.Equal(2, cmd.Parameters["@iPortNumber"].Value);
            }
        }
    }
}
