/*
 * Runs database work for the dialer and builds its call-lookup SQL, using the shared connection
 * conn_Main, the is_Oracle flag and the configured provider name and link field. A
 * processing-queue handler runs single SQL statements. Other methods delete call-queue rows by ID
 * or GUID and update call tracking by GUID. XML input files are loaded one file per call: each
 * OutDialEntry section is cut out by the nesting-aware extractor, parsed, and inserted. The
 * two-stage builders return SQL text for porttouse (stage 1) and callque (stage 2), and the caller
 * must bind the named parameters they contain.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Diagnostics;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Net.Mail;
using System.Xml;
using vgServicesInterfaces;

namespace welvaza.vgDb
{
    public partial class vgDb_ProviderInvariant
    {
        // *********************************
        // ****      DbProcessQueue
        private void DbProcessQueue_DoQueuedWork_RunCoreSql(object sender, ProcessingQueueEventArgs<zDialerDb_DbCmdParams> args)
        {
            using DbCommand cmd_CoreSql = conn_Main.CreateCommand();
            // The handler catches every exception itself, so the queue's event_WorkException never
            // fires for this work. The using declaration disposes the command only at method end,
            // after the catch block, so the catch can still read CommandText.
            try
            {
                // Statements starting with "INSERT into stats_", in any letter case, are still
                // executed. Only the two trace lines around the execution are skipped for them.
                bool bLogExecution = true;

                cmd_CoreSql.CommandText = args.Work.sSQL_CoreSqlStatement;
                if (cmd_CoreSql.CommandText.StartsWith("INSERT into stats_", StringComparison.OrdinalIgnoreCase))
                {
                    bLogExecution = false;
                }

                if (bLogExecution)
                {
                    trace(13, args.Work.iLineId, "      db    DoQueuedWork_RunCoreSql ExecuteNonQuery call: " + cmd_CoreSql.CommandText);
                }

                
                // Runs on conn_Main. The affected-row count is discarded, so an update that
                // matches no rows still counts as success.
                cmd_CoreSql.ExecuteNonQuery();
                
                if (bLogExecution)
                {
                    trace(13, args.Work.iLineId, "      db    DoQueuedWork_RunCoreSql ExecuteNonQuery returned");
                }
            }
            catch (Exception e)
            {
                // Matched only by message prefix. A missing stats_ivr_call table gives one short
                // level-5 hint instead of a full exception log, provided the provider's error text
                // begins exactly this way.
                if (e.Message.StartsWith("Invalid object name 'stats_ivr_call'", StringComparison.OrdinalIgnoreCase))
                {
                    trace(5, args.Work.iLineId, "      ex    stats_ivr_call table not present. Please update tables in VoiceGuide database");
                }
                else
                {
                    LogExceptionError(0, "DbProcessQueue_DoQueuedWork_RunCoreSql", ref e);
                    trace(5, args.Work.iLineId, "      ex    cmd_CoreSql.CommandText=" + cmd_CoreSql.CommandText);
                }

            }
        }


        // *********************
        // *******   DeleteID

        // iID
        // guid_in
        // 
        // returns: error text. If all ok just return=""
        private string Db_Delete_Entry(int iID, Guid guid_in)
        {
            // minimum checks
            if (cmd_DeleteOneCall == null)
            {
                // This is the only path that returns non-empty error text. Every later path,
                // including failed deletes, returns "".
                LogError(-1, "cmd_DeleteOneCall == null");
                return ("cmd_DeleteOneCall==null");
            }

            trace(5, -1, "      dial  Db_Delete_Entry begin id=" + iID + " guid=" + guid_in + " linkField=" + zConfigXml_sDialer_OutDialQue_PortToUse_LinkField + ", sql=[" + cmd_DeleteOneCall.CommandText + "]");

            // An ID of 0 or -1 counts as unset. With an empty GUID as well there is nothing to
            // match, so the method returns before any SQL runs. Example: iID=-1 with an empty GUID
            // exits here, while iID=-2 with an empty GUID goes on.
            if ((iID == 0) || (iID == -1))
            {
                if (guid_in == Guid.Empty)
                {
                    trace(8, -1, "WARN  dial  Db_Delete_Entry exit as id=" + iID + "and guid is empty");
                    return ("");
                }
            }

            // ********
            // ******** Execute SQL depending on RDBMS type

            if (is_Oracle)
            {
                // On Oracle, up to two separate DELETE statements run and then an explicit commit
                // through cmd_Delete_Commit. An exception in any step skips the remaining steps,
                // including the commit, and goes to the catch.
                try
                {
                    // try to delete using id
                    if ((iID == 0) || (iID == -1))
                    {
                        trace(5, -1, "      dial  Db_Delete_Entry oracle not using id as id=" + iID);
                    }
                    else
                    {
                        // iID is an int, so the concatenated text is only digits and an optional
                        // minus sign.
                        cmd_DeleteOneCall_Oracle_1.CommandText = "DELETE FROM callque WHERE ID=" + iID.ToString();
                        cmd_DeleteOneCall_Oracle_1.ExecuteNonQuery();
                        trace(5, -1, "      dial  Db_Delete_Entry oracle id=" + iID + " ok");
                    }

                    // try to delete using guid
                    if (guid_in == Guid.Empty)
                    {
                        trace(5, -1, "      dial  Db_Delete_Entry oracle not using guid as guid empty");
                    }
                    else
                    {
                        // Guid.ToString() gives the 36-character hyphenated form. The row matches
                        // only if the GUID column holds that same text.
                        cmd_DeleteOneCall_Oracle_2.CommandText = "DELETE FROM callque WHERE GUID='" + guid_in.ToString() + "'";
                        cmd_DeleteOneCall_Oracle_2.ExecuteNonQuery();
                        trace(5, -1, "      dial  Db_Delete_Entry oracle guid=" + guid_in.ToString() + " ok");
                    }

                    // do commit
                    cmd_Delete_Commit.ExecuteNonQuery();
                    trace(5, -1, "      dial  Db_Delete_Entry oracle comit ok");

                }
                catch (Exception e)
                {
                    // The caller gets "" here just as on success, so a failure shows only in the
                    // log.
                    LogExceptionError(0, "      DbOutDialQue_DeleteID_ORACLE", ref e);
                    trace(5, -1, "      EX    id=" + iID + " guid=" + guid_in);
                    trace(8, -1, "      EX    cmd_DeleteOneCall: " + cmd_DeleteOneCall.CommandText);
                    trace(8, -1, "      EX    cmd_Delete_Commit: " + cmd_Delete_Commit.CommandText);
                    return ("");
                }
            }
            else
            {
                // Other providers use the prepared cmd_DeleteOneCall. Setting each parameter and
                // executing are in separate try blocks, so a failure in one step is logged and the
                // later steps still run.
                try
                {
                    if (guid_in == Guid.Empty)
                    {
                        // The @guid parameter is never given Guid.Empty. guidRandomAtInit takes
                        // its place.
                        guid_in = guidRandomAtInit;
                    }

                    // Any ID of zero or below is bound as 0. For example, -5 becomes 0, and the
                    // end trace then shows 0.
                    if (iID <= 0)
                    {
                        trace(5, -1, "      dial  iID not set. using 0. (was " + iID + ")");
                        iID = 0;
                    }


                    // @guid is assigned only when the link-field setting starts with "GUID", in
                    // any case. Otherwise that parameter keeps whatever value the command already
                    // held.
                    if (zConfigXml_sDialer_OutDialQue_PortToUse_LinkField.StartsWith("GUID", StringComparison.OrdinalIgnoreCase))
                    {
                        cmd_DeleteOneCall.Parameters["@guid"].Value = guid_in;
                    }
                }
                catch (Exception e)
                {
                    trace(5, -1, "EX    dial  iID=" + iID + ", EX when setting cmd_DeleteOneCall.Parameters[@guid].Value, zConfigXml_sDialer_OutDialQue_PortToUse_LinkField=" + zConfigXml_sDialer_OutDialQue_PortToUse_LinkField);
                    LogExceptionError(0, "      DbOutDialQue_DeleteID set Parameters error.", ref e);
                }


                try
                {
                    // @iID is assigned on every call, whatever the link-field setting.
                    cmd_DeleteOneCall.Parameters["@iID"].Value = iID;
                }
                catch (Exception e)
                {
                    trace(5, -1, "EX    dial  iID=" + iID + ", EX when setting cmd_DeleteOneCall.Parameters[@iID].Value, zConfigXml_sDialer_OutDialQue_PortToUse_LinkField=" + zConfigXml_sDialer_OutDialQue_PortToUse_LinkField);
                    LogExceptionError(0, "      DbOutDialQue_DeleteID set Parameters error.", ref e);
                }

                try
                {
                    // An execution failure is logged with the SQL text, and the method still
                    // returns "".
                    cmd_DeleteOneCall.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    LogExceptionError(0, "      DbOutDialQue_DeleteID ExecuteNonQuery error.", ref e);
                    trace(8, -1, "      ex    cmd_DeleteOneCall.CommandText=" + cmd_DeleteOneCall.CommandText);
                }
            }

            // On the non-Oracle path this trace shows the substituted values: the ID may be 0 and
            // the GUID may be guidRandomAtInit.
            trace(5, -1, "      dial  Db_Delete_Entry end id=" + iID + " guid=" + guid_in);
            return ("");
        }


        // *********************
        // *******   UpdateCallTrack

        private void Db_UpdateCallTrack(string sSQL_CoreSqlStatement, Guid guid_in)
        {
            DbCommand cmd_CoreSql;
            // The command is created outside the try and disposed after the catch, so it is
            // released both on success and after a caught failure.
            cmd_CoreSql = conn_Main.CreateCommand();
            try
            {
                cmd_CoreSql.CommandText = sSQL_CoreSqlStatement;
                // The statement text must refer to @guidDialoutGuid. The GUID is bound as a
                // DbType.Guid parameter rather than concatenated into the SQL.
                AddInputParamToCmd(ref cmd_CoreSql, "@guidDialoutGuid", guid_in, System.Data.DbType.Guid);

                trace(7, -1, "      db    Db_UpdateCallTrack call: " + cmd_CoreSql.CommandText);
                cmd_CoreSql.ExecuteNonQuery();
                trace(7, -1, "      db    Db_UpdateCallTrack returned");

            }
            catch (Exception e)
            {
                LogExceptionError(0, "Db_UpdateCallTrack", ref e);
                trace(5, -1, "      ex    cmd_CoreSql.CommandText=" + cmd_CoreSql.CommandText);
            }
            cmd_CoreSql.Dispose();
        }

        private void DbInsert_InputFiles(string strPath, string strFnamePrefix, string strFnameSuffix)
        {

            // If the directory is missing, nothing is loaded and no error is logged.
            if (System.IO.Directory.Exists(strPath))
            {
                System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(strPath);
                // The search pattern is prefix, then "*", then suffix. For example, "dial" and
                // ".xml" give "dial*.xml".
                System.IO.FileInfo[] rgFiles = di.GetFiles(strFnamePrefix + "*" + strFnameSuffix);

                for (int z = 0; z < rgFiles.Length; z++)
                {
                    System.IO.FileInfo fi = rgFiles[z];
                    DbInsert_LoadFileXML(fi.FullName);
                    // At most one file is loaded per call. GetFiles returns files in no guaranteed
                    // order, so which matching file goes first is not fixed. The load's return
                    // code is ignored.
                    break; // we only process one filee pre call to this method. Then the sheduller will call is again as necessary.
                }
            }
        }

        // load input xml data from one file and insert to calllist
        private int DbInsert_LoadFileXML(string strFileName)
        {
            // Return codes: 0 means loaded and deleted, -10 means not found, -15 means it could
            // not be opened exclusively, -20 means it could not be deleted, and -1 means any other
            // exception.
            try
            {
                string strFullFile = null;
                string strOneCall;

                int iRetVal;
                long iProcessedCalls = 0;

                trace(3, 0, "      OutDial load from [" + strFileName + "]");

                // check file exists and can be opened
                if (!File.Exists(strFileName))
                {
                    trace(1, 0, "      OutDial input file not found: [" + strFileName + "]");
                    return -10;
                }

                FileStream fsObject = null;
                try
                {
                    // Opening with FileShare.None fails while another process holds the file open.
                    // This test comes before any parsing, so a file still being written is left
                    // for a later call.
                    fsObject = File.Open(strFileName, FileMode.Open, FileAccess.Read, FileShare.None);
                }
                catch
                {
                    trace(4, -1, "      DialListLoadFileXML could not open file in exclusive mode: " + strFileName);
                    return -15;
                }
                // The exclusive stream is closed at once, so no lock is held while ReadAllText
                // reads the file.
                fsObject.Close();

                // A 1-based scan position. The nesting-aware extractor advances it past each entry
                // it returns, so successive calls walk through the file.
                int lPos = 1;

                // read whole file into str
                trace(4, -1, "      DialListLoadFileXML ReadAllText call");
                strFullFile = File.ReadAllText(strFileName);

                // One data object is reused for every entry and passed by ref to the parser, so
                // each parse fills the same instance before it is inserted.
                clsDialerDb_OutCallData oOutCallData = new clsDialerDb_OutCallData();

                // Process XML File 
                strOneCall = ExtractXmlSectionFromStr_NestingAware(ref strFullFile, ref lPos, "OutDialEntry");
                iRetVal = DialListParseInputXML(ref strOneCall, ref oOutCallData);
                // The loop stops at the first nonzero parse result. An entry that fails to parse
                // therefore also ends loading of all entries after it, and the file is still
                // deleted below.
                while (iRetVal == 0)
                {
                    string sRes = Db_Insert_SingleEntry(oOutCallData);
                    // Only entries for which Db_Insert_SingleEntry returns "" are counted. Failed
                    // inserts are not retried, and the file is deleted anyway.
                    if (sRes == "")
                    {
                        iProcessedCalls++;
                    }

                    strOneCall = ExtractXmlSectionFromStr_NestingAware(ref strFullFile, ref lPos, "OutDialEntry");
                    iRetVal = DialListParseInputXML(ref strOneCall, ref oOutCallData);
                }

                trace(3, 0, "      OutDial input file : loaded " + iProcessedCalls + " entries from " + strFileName);

                // delete file after insert so we don't load it twice!
                try
                {
                    // The file is deleted only after every entry has been attempted. If deletion
                    // fails, the entries stay inserted and -20 is returned, so a later call may
                    // load the same file again.
                    System.IO.File.Delete(strFileName);
                }
                catch
                {
                    LogError(-1, "DialListLoadFileXML could not delete file : " + strFileName);
                    return -20;
                }
                trace(4, -1, "      OutDial input file deleted : " + strFileName);

                return 0;
            }
            catch (Exception ex) /* General exception block - displays all errors. */
            {
                LogExceptionError(-1, "DialListLoadFileXML", ref ex);
                return -1;
            }
        }


        // *********************
        // *******   Db_Insert_SingleEntry
        // *********************
        delegate void Delegate_Db_Insert(clsDialerDb_OutCallData oOutCallData);


        /// <summary>
        /// Maps the date's day of week to a fixed English three-letter suffix, independent of
        /// culture, matching column names such as TimeStart_Mon. The default case is not reached
        /// for defined DayOfWeek values.
        /// </summary>
        string Today_To_3Char(System.DateTime dt_in)
        {
            // inits
            string strRetVal = "XXX";

            switch (dt_in.DayOfWeek)
            {

                case System.DayOfWeek.Sunday:
                    strRetVal = "Sun";
                    break;
                case System.DayOfWeek.Monday:
                    strRetVal = "Mon";
                    break;
                case System.DayOfWeek.Tuesday:
                    strRetVal = "Tue";
                    break;
                case System.DayOfWeek.Wednesday:
                    strRetVal = "Wed";
                    break;
                case System.DayOfWeek.Thursday:
                    strRetVal = "Thu";
                    break;
                case System.DayOfWeek.Friday:
                    strRetVal = "Fri";
                    break;
                case System.DayOfWeek.Saturday:
                    strRetVal = "Sat";
                    break;
                default:
                    strRetVal = "Sun";
                    break;
            }

            return (strRetVal);
        }


       
    
        /// <summary>
        /// Builds the stage-2 SELECT on callque for due entries whose time window for today
        /// includes the current time. Prefix and suffix come from configuration when non-empty.
        /// Otherwise the default prefix depends on the provider.
        /// </summary>
        string BuildSQL_FindNextCall_Stage2_incallque_StandardActivationTest(string strSQL_UserConfigurable_Prefix, string strSQL_UserConfigurable_Suffix, int iScheduler)
        {
            string strRetVal = null;

            DateTime dtNow = System.DateTime.Now;

            // The clock time is read as an integer in HHmm form. For example, 09:05 gives "0905",
            // which parses to 905. With TimeStart_Mon=900 and TimeStop_Mon=1700 the row matches
            // from 09:00 up to, but not including, 17:00.
            int iTime = Int32.Parse(dtNow.ToString("HHmm"));
            string str3CharTime = Today_To_3Char(dtNow);

            // The day suffix and the time are embedded as literals, so this text needs no time
            // parameter.
            string strTimeWindow = "((callque.TimeStart_" + str3CharTime + " <= " + iTime + ") AND (callque.TimeStop_" + str3CharTime + " > " + iTime + ")) ";
        
            // Oracle and SQLite get a bare SELECT, and other providers get SELECT TOP 1. A
            // configured prefix replaces this entirely, so it must include the SELECT keyword
            // itself.
            if(String.IsNullOrEmpty(strSQL_UserConfigurable_Prefix))
            {
                if (is_Oracle)
                {
                    strRetVal = "SELECT ";
                }
                else
                {
                    if (zConfigXml_sDialer_OutDialQue_sProviderInvariantName.StartsWith("System.Data.SQLite"))
                    {
                        strRetVal = "SELECT ";
                    }
                    else
                    {
                        // else: presume MS Sequel server
                        strRetVal = "SELECT TOP 1 ";
                    }
                }
            }
            else
            {
                // use string from config file
                strRetVal = strSQL_UserConfigurable_Prefix + " ";
            }

            // this is to allways set LIMITING to 1 record for sqlite.
            if (String.IsNullOrEmpty(strSQL_UserConfigurable_Suffix))
            {
                // An empty suffix becomes LIMIT 1 only for SQLite. Oracle gets no row limit, and a
                // configured suffix is used as it is.
                if (zConfigXml_sDialer_OutDialQue_sProviderInvariantName.StartsWith("System.Data.SQLite"))
                {
                    // "SELECT .... FROM ... WHERE .... LIMIT N" - for sqlite
                    strSQL_UserConfigurable_Suffix = "LIMIT 1";
                }
            }
            

            // The Oracle text also requires RetriesLeft >= 0 and the given Scheduler value and has
            // no trailing semicolon. The other text filters only on activation time and the time
            // window, ignores iScheduler, and needs @dateNow bound by the caller.
            if (is_Oracle)
            {
                // The month in the date literal is the current culture's abbreviated month name,
                // which the Oracle 'mon' mask has to accept.
                strRetVal = strRetVal + strSqlFieldSelectList + " FROM callque WHERE "
                    + " ( (callque.ActivateTime <= to_date('" + System.DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss") + "', 'dd-mon-yyyy hh24:mi:ss')) AND " + strTimeWindow + " AND (callque.RetriesLeft >= 0) AND Scheduler=" + iScheduler + ") "
                    + strSQL_UserConfigurable_Suffix;
            }
            else
            {
                strRetVal = strRetVal + strSqlFieldSelectList + " FROM callque WHERE "
                    + " ( (callque.ActivateTime <= @dateNow) AND " + strTimeWindow + ") "
                    + strSQL_UserConfigurable_Suffix + ";";
            }

            trace(15, -1, "      dial  BuildSQL_FindNextCall_Stage2_incallque_StandardActivationTest: [" + strRetVal + "]");

            return (strRetVal);
        }


        /// <summary>
        /// Builds the stage-1 SELECT on porttouse that finds the next due entry, optionally limited
        /// to one port. Time, scheduler and port values are left as named parameters for the caller
        /// to bind.
        /// </summary>
        string BuildSQL_FindNextCall_Stage1_inporttouse(int iPortNbr, string strSQL_UserConfigurable_Prefix, string strSQL_UserConfigurable_Suffix)
        {
            string strRetVal = null;

            DateTime dtNow = System.DateTime.Now;

            // get today DOW (day of week) as 3 letters. Used to compare with the correct
            // column (Mon, Tue ..) in the callqueue table.
            string strTodayDOW = Today_To_3Char(dtNow);

            string strSQL_WhereExtraFields;
            // Oracle gets a date literal. Every other provider gets the @dateNow parameter.
            if (is_Oracle)
            {
                strSQL_WhereExtraFields = "(porttouse.ActivateTime <= to_date('" + System.DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss") + "', 'dd-mon-yyyy hh24:mi:ss'))";
                
            }
            else
            {
                strSQL_WhereExtraFields = "(porttouse.ActivateTime <= @dateNow)";    
                
            }

            
            // The window compares against @time4charNow. This parameter must be bound with the
            // same HHmm integer form used in stage 2, for example 905 for 09:05.
            string strTimeWindow = "((porttouse.TimeStart_" + strTodayDOW + " <= @time4charNow) AND (porttouse.TimeStop_" + strTodayDOW + " > @time4charNow)) ";

            string strScheduler = "(porttouse.Scheduler = @iScheduler)";

            // usercode can specify his own final string
            if (String.IsNullOrEmpty(strSQL_UserConfigurable_Prefix))
            {
                // Here only SQLite gets a bare SELECT. Every other provider name, Oracle included,
                // gets SELECT TOP 1.
                if (zConfigXml_sDialer_OutDialQue_sProviderInvariantName.StartsWith("System.Data.SQLite"))
                {
                    strRetVal = "SELECT ";
                }
                else
                {
                    // else: presume MS Sequel server
                    strRetVal = "SELECT TOP 1 ";
                }
            }
            else
            {
                // use string from config file
                strRetVal = strSQL_UserConfigurable_Prefix + " ";
            }


            // this is to allways set LIMITING to 1 record for sqlite.
            if (String.IsNullOrEmpty(strSQL_UserConfigurable_Suffix))
            {
                if (zConfigXml_sDialer_OutDialQue_sProviderInvariantName.StartsWith("System.Data.SQLite"))
                {
                    // "SELECT .... FROM ... WHERE .... LIMIT N" - for sqlite
                    strSQL_UserConfigurable_Suffix = "LIMIT 1";
                }
            }

            // The column order depends on the link field. It is CallID, CallGUID, ActivateTime
            // when the link field starts with "GUID", and CallID, ActivateTime otherwise, so
            // readers must not assume a fixed ordinal for ActivateTime.
            string strPortToUseFields;
            strPortToUseFields = "porttouse.CallID";

            if (zConfigXml_sDialer_OutDialQue_PortToUse_LinkField.StartsWith("GUID", StringComparison.OrdinalIgnoreCase))
            {
                strPortToUseFields = strPortToUseFields + ", porttouse.CallGUID";
            }

            strPortToUseFields = strPortToUseFields + ", porttouse.ActivateTime";

            // A port number of zero or below matches any port. A positive number matches rows for
            // that port or rows carrying the value bound to @portNumberAllPorts.
            if (iPortNbr <= 0)
            {
                // this version gets the next call for ANY port
                strRetVal = strRetVal + strPortToUseFields + " FROM porttouse WHERE ( "
                    + strSQL_WhereExtraFields + " AND " + strTimeWindow + " AND " + strScheduler
                    + ") "
                    + strSQL_UserConfigurable_Suffix
                    + ";";
            }
            else
            {
                // WHERE [ ] AND ( ((porttouse.PortNumber=@portNumber) OR (porttouse.PortNumber=@portNumberAllPorts)) AND [ ] AND [ ])
                strRetVal = strRetVal + strPortToUseFields + " FROM porttouse WHERE ( " +
                    "((porttouse.PortNumber=@portNumber) OR (porttouse.PortNumber=@portNumberAllPorts))" +
                    " AND " + strSQL_WhereExtraFields + " AND " + strTimeWindow + " AND " + strScheduler + ") "
                    + strSQL_UserConfigurable_Suffix
                    + ";";
            }


            trace(15, -1, "      dial  BuildSQL_FindNextCall_inporttouse_Stage1: [" + strRetVal + "]");

            return (strRetVal);
        }

        /// <summary>
        /// Stage-2 lookup by the ID found in stage 1. It uses the same select list as the
        /// activation-test query, so every stage-2 variant returns columns in the same order.
        /// </summary>
        string BuildSQL_FindNextCall_Stage2_ID()
        {
            return ("SELECT " + strSqlFieldSelectList + " FROM callque WHERE callque.ID = @ID;");
        }

        /// <summary>
        /// Stage-2 lookup by the GUID found in stage 1, for use when the link field is a GUID.
        /// </summary>
        string BuildSQL_FindNextCall_Stage2_GUID()
        {
            return ("SELECT " + strSqlFieldSelectList + " FROM callque WHERE callque.guid = @guid;");
        }


        // *********************
        // *********************
        // *********************

        public class clsFullTelNbr
        {
            public string sPrefix;
            public string sMid;
            public string sSuffix;
            public string sContactName;
            public string sContactData1;
            public string sContactData2;
        }

        public class EventArgsNextOutboundCall : EventArgs
        {
            /// <summary>
            /// Carries the retrieved call entry to handlers of NextCallForLineRetrieved_Delegate.
            /// </summary>
            public clsDialerDb_OutCallData oOutCallData;
        }

        public delegate void NextCallForLineRetrieved_Delegate(object sender, EventArgsNextOutboundCall e);



        /// <summary>
        /// Returns the text between the first &lt;strSection&gt; and the following
        /// &lt;/strSection&gt;, compared case-insensitively. It returns "" if either tag is
        /// missing; tags carrying attributes are not matched. Example:
        /// "&lt;a&gt;&lt;b&gt;hi&lt;/b&gt;&lt;/a&gt;" with "b" gives iStartTagPos=4, iStartTagLen=3,
        /// iCloseTagPos=9, so Substring(6, 2) = "hi".
        /// </summary>
        private string ExtractXmlSectionFromStr(string strIn, string strSection)
        {
            try
            {
                int iCloseTagPos = 0;
                int iStartTagPos = 0;
                int iStartTagLen = 0;

                string strStartTag = "<" + strSection + ">";
                string strCloseTag = "</" + strSection + ">";

                // iStartTagPos and iCloseTagPos are 1-based positions (IndexOf + 1), so 0 means not
                // found.
                iStartTagPos = strIn.IndexOf(strStartTag, 0, StringComparison.OrdinalIgnoreCase) + 1;
                iStartTagLen = strStartTag.Length;
                if (iStartTagPos > 0)
                {

                    // The close-tag search starts at the start tag's own 0-based index. A close
                    // tag cannot match there, so the first close tag after the start tag is found,
                    // including one that belongs to a nested section of the same name.
                    iCloseTagPos = strIn.IndexOf(strCloseTag, iStartTagPos - 1, StringComparison.OrdinalIgnoreCase) + 1;
                    if (iCloseTagPos > 0)
                        return (strIn.Substring(iStartTagPos + iStartTagLen - 1, iCloseTagPos - (iStartTagPos + iStartTagLen)));
                    else
                        return "";
                }

                else
                    return "";
            }
            catch (Exception ex)
            {
                // A null input string throws inside the try and ends up here, so the caller gets
                // "" instead of an exception.
                trace(4, -1, "ERROR ExtractXmlSectionFromStr strSection=[" + strSection + "], strIn=[" + strIn + "] " + ex.ToString());
            }

            return ("");
        }


        // sIn = xml to be parsed
        // lStartPosInString = starting paring position in given xml. Will be incremented for every successfully parsed entry
        // sTag = tag to be found in xml - for example: OutDial or OutDialList depending on the case
        private string ExtractXmlSectionFromStr_NestingAware(ref string sIn, ref int lStartPosInString, string sTag)
        {
            string strStartTag = null;
            string strCloseTag = null;
            int lTagLenghtIn_strStartTag = 0;
            int lTagLenghtIn_strCloseTag = 0;
            int iUnmatchedOpenCount = 0;
            int iWorkOpen = 0;


            int iWorkClose = 0;
            int iWorkData = 0;
            int iRetValEndPos = 0;
            string strRetVal = null;



            strStartTag = "<" + sTag + ">";
            strCloseTag = "</" + sTag + ">";

            lTagLenghtIn_strStartTag = strStartTag.Length;
            lTagLenghtIn_strCloseTag = strCloseTag.Length;

            try
            {

                // look for position of start tag in given xml
                iWorkOpen = sIn.ToUpper().IndexOf(strStartTag.ToUpper(), lStartPosInString - 1) + 1;

                // No further start tag means no entries are left. The position is left unchanged
                // and "" is returned.
                if (iWorkOpen == 0)
                {
                    return ("");
                }

                iWorkOpen = iWorkOpen + lTagLenghtIn_strStartTag;

                // set open count to 1.
                // if this changes to 0 it means we've found a generic match for start and
                iUnmatchedOpenCount = 1;
                iWorkClose = iWorkOpen;
                iWorkData = iWorkOpen;

                // Counts opens minus closes. When the next open tag comes before the next close,
                // nesting deepens. Otherwise the close pairs with the innermost open, until the
                // outermost tag is matched.
                while (iUnmatchedOpenCount > 0)
                {

                    // new logic: look for START TAG and CLOSE TAG. Having found one or the other
                    iWorkOpen = sIn.ToUpper().IndexOf(strStartTag.ToUpper(), iWorkOpen) + 1;
                    iWorkClose = sIn.ToUpper().IndexOf(strCloseTag.ToUpper(), iWorkClose) + 1;


                    // have we found closing tag?
                    if (iWorkClose == 0)
                    {
                        // Without a matching close tag, the whole input is traced at level 1 and
                        // "" is returned. The scan position is not advanced.
                        trace(1, 0, "XML section <" + sTag + "> not closed : " + sIn);
                        return ("");
                    }
                    else if (iWorkOpen == 0)
                    {
                        // close tag detected. no more open tags so just set position (expecting is closing)
                        iRetValEndPos = iWorkClose;
                        iWorkOpen = iWorkClose;
                        iUnmatchedOpenCount = iUnmatchedOpenCount - 1;
                    }
                    else if (iWorkClose < iWorkOpen)
                    {
                        // we've found closing tag but it's ahead of the next open tag.
                        // treat it as nexted tag close that had matched previous open tag (as will be supporting multiple levels of nexting)
                        // so register where we found it and lower the unmatched count accordingly

                        iRetValEndPos = iWorkClose;
                        iWorkOpen = iWorkClose;
                        iUnmatchedOpenCount = iUnmatchedOpenCount - 1;

                    }
                    else
                    {
                        // nexted.
                        // found a  oen tag cloase to THIS open tag then we have a neseted structure. so increase nexted count
                        iWorkClose = iWorkOpen;
                        iUnmatchedOpenCount = iUnmatchedOpenCount + 1;
                    }

                }


                // work done ok.
                // we've just exited the loop that has parsed every nested xml entry.
                // [sIn.Substring(iWorkData -1, iRetValEndPos - iWorkData)] will contain the single complete source xml entry at hand. return it.
                lStartPosInString = iRetValEndPos;
                return (sIn.Substring(iWorkData - 1, iRetValEndPos - iWorkData));



            }
            catch (Exception ex)
            {
                trace(5, -1, "ERROR ExtractXmlSectionFromStr_NestingAware " + ex.ToString());
            }


            return ("");
        }

        private void ReadXmlNodesSubEntryintoString(ref XmlNode xmlNode, string strSubEntry, ref string strDest)
        {
            try
            {
                XmlNode xmlSubEntry = null;
                // The sub-entry name is used directly as an XPath, so it matches case-sensitively.
                // A missing node sets strDest to ""; an exception leaves strDest unchanged.
                // InnerXml keeps child markup and escaped entities such as "&amp;".
                xmlSubEntry = xmlNode.SelectSingleNode(strSubEntry);
                if (xmlSubEntry != null)
                {
                    strDest = xmlSubEntry.InnerXml.Trim();
                }
                else
                {
                    strDest = "";
                    // XmlNode does not override ToString, so this trace shows the node's type name
                    // rather than its XML.
                    trace(8, -1, "      ReadXmlNodesSubEntryintoString(" + strSubEntry + ") node not found in: " + xmlNode.ToString());
                }
            }
            catch (Exception e)
            {
                LogExceptionError(-1, "ReadXmlNodesSubEntryintoString " + strSubEntry, ref e);
            }
        }


        /// <summary>
        /// Both delegates report counts of successful and failed inserts.
        /// </summary>
        public delegate void InsertListProgress_Delegate(int iInsertOK, int iInsertError);
        public delegate void InsertListCompleted_Delegate(int iInsertOK, int iInsertError);
    }
}
