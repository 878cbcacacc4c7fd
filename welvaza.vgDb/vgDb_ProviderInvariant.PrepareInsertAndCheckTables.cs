/*
 * Builds the parameterized SQL used to queue one outbound call and checks that the queue tables
 * answer queries. Db_Insert_PrepareCmdParams fills three command objects supplied by the caller:
 * it sets values on a calltrack command whose parameters already exist, builds the callque INSERT
 * with a provider-dependent tail that returns the new row id, and builds the porttouse INSERT from
 * the same call data. Both methods depend on shared class state: the configured provider invariant
 * name, the not_Oracle flag and the configured SQL fragments. Db_TestTables counts rows in callque
 * and calltrack and records in bCallTrack_Table_Exists whether calltrack could be read. Both
 * methods report failure as a returned string rather than a thrown exception.
 */
using System;
using System.Timers;
using System.Runtime.InteropServices;
using System.Data;
using System.Data.Common;
using vgServicesInterfaces;

namespace welvaza.vgDb
{
    public partial class vgDb_ProviderInvariant
    {
        #region Db_Insert_PrepareCmdParams(ref DbCommand cmdCQ, ref DbCommand cmdPU  ,  ref DbCommand cmdCallTrack   , clsDialerDb_OutCallData oOutCallData)
        /// <summary>
        /// Returns "" when all three commands are ready. Otherwise it returns exception text in one
        /// of two formats: e.ToString() from the callque or porttouse build blocks, or "ERROR: "
        /// plus the message from the outer catch. A caller should therefore treat any non-empty
        /// result as a failure. This method never executes any command. It only sets CommandText,
        /// parameters and values on the commands passed in.
        /// </summary>
        private string Db_Insert_PrepareCmdParams(ref DbCommand cmdCQ, ref DbCommand cmdPU       , ref DbCommand cmdCallTrack         , clsDialerDb_OutCallData oOutCallData)
        {
            try
            {
                #region   set CallTrack INSERT params in caller
				// Only Value is assigned here, looked up by name, so cmdCallTrack must already
				// hold these six parameters. Any failure in this block is caught with no action,
				// and the method continues to the callque build.
				try
				{
                    DateTime dtPrecision = DateTime.Now;   //    so that MySql CallTrack Load_Time and Schedule_Time are precise within that second
					// Rebuilding the DateTime from its parts drops milliseconds and ticks. For
					// example, 10:15:42.873 becomes 10:15:42.000. The result has Kind Unspecified.
					DateTime Load_Time = new DateTime(dtPrecision.Year, dtPrecision.Month, dtPrecision.Day, dtPrecision.Hour, dtPrecision.Minute, dtPrecision.Second);

                    // The scheduled time is truncated to whole seconds in the same way, taken from
                    // the call's activation time. The callque row below gets the untruncated
                    // datetimeActivation.
                    dtPrecision = oOutCallData.datetimeActivation;
					DateTime Schedule_Time = new DateTime(dtPrecision.Year, dtPrecision.Month, dtPrecision.Day, dtPrecision.Hour, dtPrecision.Minute, dtPrecision.Second);


					cmdCallTrack.Parameters["@CampaignName"].Value = oOutCallData.strCampaignName;
					cmdCallTrack.Parameters["@TimeLoaded"].Value = Load_Time;
					cmdCallTrack.Parameters["@TimeScheduled"].Value = Schedule_Time;
					cmdCallTrack.Parameters["@RetriesLeft"].Value = oOutCallData.iRetriesCount;
					cmdCallTrack.Parameters["@RetriesDelay"].Value = oOutCallData.iRetriesDelay;
					// InReport is always written as 1 and is not taken from the call data.
					cmdCallTrack.Parameters["@InReport"].Value = 1;

				}
				catch (Exception e) {  }
				#endregion


				#region create additional options to send to MakeCall command to set CallerId
				// Stays empty unless a caller-id number is given, in which case a single CallerId
				// element is appended; it goes to @strOptions after the call options.
				string sAdditionalOptions = "";
				#endregion



                #region build CMD string
                string sCmd_CQ;
                try
                {
					// Only an exact empty string skips this step. A null caller-id number still
					// appends "<CallerId></CallerId>", because concatenating null yields an empty
					// segment. A value such as 5551234 appends "<CallerId>5551234</CallerId>".
					if(oOutCallData.strCallerID_Number != "")
					    sAdditionalOptions += "<CallerId>" + oOutCallData.strCallerID_Number + "</CallerId>";

                    // The column list and the VALUES list at 78 must keep the same count and
                    // order. The GUID column and the @guid placeholder are both included only when
                    // not_Oracle is true.
                    sCmd_CQ = "INSERT INTO callque (";
                    if (not_Oracle)
                        sCmd_CQ += "GUID, ";
                    sCmd_CQ +=      "PhoneNumber, PhoneNumberPrefix, ActivateTime" +
                                                        ", TimeStart_Mon, TimeStart_Tue, TimeStart_Wed, TimeStart_Thu, TimeStart_Fri, TimeStart_Sat, TimeStart_Sun" +
                                                        ", TimeStop_Mon, TimeStop_Tue, TimeStop_Wed, TimeStop_Thu, TimeStop_Fri, TimeStop_Sat, TimeStop_Sun" +
                                                        ", CampaignName, Scheduler, Priority" +
                                                        ", OnAnswerLive, OnAnswerMachine, OnAnswerFax, OnNotAnswered, OnRetriesExhausted" +
                                                        ", AnswerTimeout, RetriesLeft, RetriesDelay" +
                                                        ",  RV, CallOptions, EscalationCalls) ";
                    // A configured middle fragment goes between the column list and VALUES. The
                    // value "none" (any case) suppresses the fragment entirely, while a blank
                    // setting falls back to the default. For SqlClient that default is "OUTPUT
                    // Inserted.ID ", which makes the insert return the new id as a result row.
                    if (!string.IsNullOrWhiteSpace(zConfigXml_sDialer_OutDialQue_Insert_CallQue_SQL_Mid))
                    {
                        if (!zConfigXml_sDialer_OutDialQue_Insert_CallQue_SQL_Mid.Equals("none", StringComparison.OrdinalIgnoreCase))
                            sCmd_CQ += zConfigXml_sDialer_OutDialQue_Insert_CallQue_SQL_Mid;
                    }
                    else
                    {
                        if (zConfigXml_sDialer_OutDialQue_sProviderInvariantName.StartsWith("System.Data.SqlClient", StringComparison.OrdinalIgnoreCase))
                            sCmd_CQ += "OUTPUT Inserted.ID ";
                    }
                    sCmd_CQ +=      "VALUES (";
                    if(not_Oracle)
                        sCmd_CQ +=  "@guid, ";
                    sCmd_CQ +=      "@strNbrToDial, @strPhoneNumberPrefix, @dateActivateTime" +
                                                        ", @iTimeStart_Mon, @iTimeStart_Tue, @iTimeStart_Wed, @iTimeStart_Thu, @iTimeStart_Fri, @iTimeStart_Sat, @iTimeStart_Sun" +
                                                        ", @iTimeStop_Mon, @iTimeStop_Tue, @iTimeStop_Wed, @iTimeStop_Thu, @iTimeStop_Fri, @iTimeStop_Sat, @iTimeStop_Sun" +
                                                        ", @strCampaignName, @iScheduler, @iPriority" +
                                                        ", @strOnAnswerLive, @strOnAnswerMachine, @strOnAnswerFax, @strOnNotAnswered, @strOnRetriesExhausted" +
                                                        ", @iAnswerTimeout, @iRetriesLeft, @iRetriesDelay" +
                                                        ", @strRV, @strOptions, @strEscalationCalls" +
                                            ")";

                    // The semicolon ends the INSERT so that an id-returning SELECT can follow in
                    // the same batch. Oracle statements get no terminator, here or at 311.
                    if (not_Oracle)
                        sCmd_CQ += "; ";

                    // The end fragment follows the same rules: a non-blank value is appended
                    // unless it is "none", and a blank value chooses a default tail by provider
                    // name. These Contains checks are case-sensitive, unlike the StartsWith at 72.
                    // "System.Data.SQLite" matches "SQLite", but "system.data.sqlite" would not.
                    // Providers that match none of the checks, such as SqlClient, get no tail.
                    if (!string.IsNullOrWhiteSpace(zConfigXml_sDialer_OutDialQue_Insert_CallQue_SQL_End))
                    {
                        if (!zConfigXml_sDialer_OutDialQue_Insert_CallQue_SQL_End.Equals("none", StringComparison.OrdinalIgnoreCase))
                            sCmd_CQ += zConfigXml_sDialer_OutDialQue_Insert_CallQue_SQL_End;
                    }
                    else
                    {
                        if (zConfigXml_sDialer_OutDialQue_sProviderInvariantName.Contains("PostgreSql")  ||  zConfigXml_sDialer_OutDialQue_sProviderInvariantName.Contains("Npgsql"))
                            sCmd_CQ += "SELECT LASTVAL();";				    //    Npgsql.NpgsqlConnection ext PostgreeSql

                        if (zConfigXml_sDialer_OutDialQue_sProviderInvariantName.Contains("MySql"))             
                            sCmd_CQ += "SELECT LAST_INSERT_ID() FROM callque;";   //    MySql.Data.MySqlClient

                        if (zConfigXml_sDialer_OutDialQue_sProviderInvariantName.Contains("SQLite"))				//    System.Data.SQLite
                            sCmd_CQ += " SELECT last_insert_rowid();";
                    }


                    // The collection is emptied before any parameter is added. This way, reusing
                    // the same command for another call starts from nothing instead of adding a
                    // second set of names.
                    cmdCQ.Parameters.Clear();
                    cmdCQ.CommandText = sCmd_CQ;
                    trace(15, -1, "      dial  cmdCQ : " + sCmd_CQ);

                    // A fresh GUID is created for each call. The other values added here are
                    // placeholders that fix each parameter's name and DbType. Every placeholder
                    // except @guid is overwritten between 160 and 197.
                    if (not_Oracle)
                        AddInputParamToCmd(ref cmdCQ, "@guid", Guid.NewGuid(), DbType.Guid);
                    AddInputParamToCmd(ref cmdCQ, "@strNbrToDial", "", DbType.String);
                    AddInputParamToCmd(ref cmdCQ, "@strPhoneNumberPrefix", "", DbType.String);
                    AddInputParamToCmd(ref cmdCQ, "@dateActivateTime", DateTime.MinValue, DbType.DateTime);
                    // 0001 is the plain int literal 1, because C# has no octal literals. The start
                    // placeholders are 1 and the stop placeholders are 2359. All of them are
                    // replaced from the call's dial windows.
                    AddInputParamToCmd(ref cmdCQ, "@iTimeStart_Mon", 0001, DbType.Int32);
                    AddInputParamToCmd(ref cmdCQ, "@iTimeStart_Tue", 0001, DbType.Int32);
                    AddInputParamToCmd(ref cmdCQ, "@iTimeStart_Wed", 0001, DbType.Int32);
                    AddInputParamToCmd(ref cmdCQ, "@iTimeStart_Thu", 0001, DbType.Int32);
                    AddInputParamToCmd(ref cmdCQ, "@iTimeStart_Fri", 0001, DbType.Int32);
                    AddInputParamToCmd(ref cmdCQ, "@iTimeStart_Sat", 0001, DbType.Int32);
                    AddInputParamToCmd(ref cmdCQ, "@iTimeStart_Sun", 0001, DbType.Int32);
                    AddInputParamToCmd(ref cmdCQ, "@iTimeStop_Mon", 2359, DbType.Int32);
                    AddInputParamToCmd(ref cmdCQ, "@iTimeStop_Tue", 2359, DbType.Int32);
                    AddInputParamToCmd(ref cmdCQ, "@iTimeStop_Wed", 2359, DbType.Int32);
                    AddInputParamToCmd(ref cmdCQ, "@iTimeStop_Thu", 2359, DbType.Int32);
                    AddInputParamToCmd(ref cmdCQ, "@iTimeStop_Fri", 2359, DbType.Int32);
                    AddInputParamToCmd(ref cmdCQ, "@iTimeStop_Sat", 2359, DbType.Int32);
                    AddInputParamToCmd(ref cmdCQ, "@iTimeStop_Sun", 2359, DbType.Int32);
                    AddInputParamToCmd(ref cmdCQ, "@strCampaignName", "", DbType.String);
                    AddInputParamToCmd(ref cmdCQ, "@iScheduler", 0, DbType.Int32);
                    AddInputParamToCmd(ref cmdCQ, "@iPriority", 10, DbType.Int32);
                    AddInputParamToCmd(ref cmdCQ, "@strOnAnswerLive", "", DbType.String);
                    AddInputParamToCmd(ref cmdCQ, "@strOnAnswerMachine", "", DbType.String);
                    AddInputParamToCmd(ref cmdCQ, "@strOnAnswerFax", "", DbType.String);
                    AddInputParamToCmd(ref cmdCQ, "@strOnNotAnswered", "", DbType.String);
                    AddInputParamToCmd(ref cmdCQ, "@strOnRetriesExhausted", "", DbType.String);
                    AddInputParamToCmd(ref cmdCQ, "@iAnswerTimeout", 40, DbType.Int32);
                    AddInputParamToCmd(ref cmdCQ, "@iRetriesLeft", 2, DbType.Int32);
                    AddInputParamToCmd(ref cmdCQ, "@iRetriesDelay", 5, DbType.Int32);
                    AddInputParamToCmd(ref cmdCQ, "@strRV", "", DbType.String);
                    AddInputParamToCmd(ref cmdCQ, "@strOptions", "", DbType.String);
                    AddInputParamToCmd(ref cmdCQ, "@strEscalationCalls", "", DbType.String);
                }
                catch (Exception e)
                {
                    LogExceptionError(0, "      DbOutDialQue_Insert_Params_Prepare (Parameters.Add) error.", ref e);
                    return e.ToString();
                }

                #region get callque parameter values
                // A null or empty phone number is stored as "". The other string fields below are
                // passed through unchanged.
                string sNumberToDial;
                if (string.IsNullOrEmpty(oOutCallData.strPhoneNumber))
                    sNumberToDial = "";
                else
                    sNumberToDial = oOutCallData.strPhoneNumber;
                #endregion
                #region set callque parameters to values
                // These assignments sit outside the inner try. A failure here, such as an
                // unexpected format at 163, reaches the outer catch and returns "ERROR: ..."
                // instead.
                cmdCQ.Parameters["@strNbrToDial"].Value = sNumberToDial;
                cmdCQ.Parameters["@strPhoneNumberPrefix"].Value = oOutCallData.strPhoneNumberPrefix;
                cmdCQ.Parameters["@dateActivateTime"].Value = oOutCallData.datetimeActivation;
                // The format "Hmm" gives the hour without a leading zero followed by two-digit
                // minutes, and the result is parsed as an integer. For example, 08:05 gives "805",
                // which becomes 805. 23:59 gives 2359, and 00:30 gives "030", which becomes 30.
                // Only the time of day is used, not the date.
                cmdCQ.Parameters["@iTimeStart_Mon"].Value = Convert.ToInt32(oOutCallData.datetimeDialWindow_Mon_Start.ToString("Hmm"));
                cmdCQ.Parameters["@iTimeStart_Tue"].Value = Convert.ToInt32(oOutCallData.datetimeDialWindow_Tue_Start.ToString("Hmm"));
                cmdCQ.Parameters["@iTimeStart_Wed"].Value = Convert.ToInt32(oOutCallData.datetimeDialWindow_Wed_Start.ToString("Hmm"));
                cmdCQ.Parameters["@iTimeStart_Thu"].Value = Convert.ToInt32(oOutCallData.datetimeDialWindow_Thu_Start.ToString("Hmm"));
                cmdCQ.Parameters["@iTimeStart_Fri"].Value = Convert.ToInt32(oOutCallData.datetimeDialWindow_Fri_Start.ToString("Hmm"));
                cmdCQ.Parameters["@iTimeStart_Sat"].Value = Convert.ToInt32(oOutCallData.datetimeDialWindow_Sat_Start.ToString("Hmm"));
                cmdCQ.Parameters["@iTimeStart_Sun"].Value = Convert.ToInt32(oOutCallData.datetimeDialWindow_Sun_Start.ToString("Hmm"));
                cmdCQ.Parameters["@iTimeStop_Mon"].Value = Convert.ToInt32(oOutCallData.datetimeDialWindow_Mon_Stop.ToString("Hmm"));
                cmdCQ.Parameters["@iTimeStop_Tue"].Value = Convert.ToInt32(oOutCallData.datetimeDialWindow_Tue_Stop.ToString("Hmm"));
                cmdCQ.Parameters["@iTimeStop_Wed"].Value = Convert.ToInt32(oOutCallData.datetimeDialWindow_Wed_Stop.ToString("Hmm"));
                cmdCQ.Parameters["@iTimeStop_Thu"].Value = Convert.ToInt32(oOutCallData.datetimeDialWindow_Thu_Stop.ToString("Hmm"));
                cmdCQ.Parameters["@iTimeStop_Fri"].Value = Convert.ToInt32(oOutCallData.datetimeDialWindow_Fri_Stop.ToString("Hmm"));
                cmdCQ.Parameters["@iTimeStop_Sat"].Value = Convert.ToInt32(oOutCallData.datetimeDialWindow_Sat_Stop.ToString("Hmm"));
                cmdCQ.Parameters["@iTimeStop_Sun"].Value = Convert.ToInt32(oOutCallData.datetimeDialWindow_Sun_Stop.ToString("Hmm"));
                cmdCQ.Parameters["@strCampaignName"].Value = oOutCallData.strCampaignName;
                cmdCQ.Parameters["@iScheduler"].Value = oOutCallData.iScheduler;
                cmdCQ.Parameters["@iPriority"].Value = oOutCallData.iCallPriority;
                cmdCQ.Parameters["@strOnAnswerLive"].Value = oOutCallData.strOnAnswerLive;
                cmdCQ.Parameters["@strOnAnswerMachine"].Value = oOutCallData.strOnAnswerMachine;
                cmdCQ.Parameters["@strOnAnswerFax"].Value = oOutCallData.strOnAnswerFax;
                cmdCQ.Parameters["@strOnNotAnswered"].Value = oOutCallData.strScriptOnNotAnswered;
                cmdCQ.Parameters["@strOnRetriesExhausted"].Value = oOutCallData.strScriptOnRetriesExhausted;
                // A zero or negative answer timeout is replaced by 30. For example, -5 is stored
                // as 30 and 45 is stored as 45. The placeholder of 40 at 139 never reaches the
                // database.
                if (oOutCallData.iAnswerTimeout <= 0)
                    cmdCQ.Parameters["@iAnswerTimeout"].Value = 30;
                else
                    cmdCQ.Parameters["@iAnswerTimeout"].Value = oOutCallData.iAnswerTimeout;
                // The retry count is passed through unchecked. The retry delay is clamped, so -3
                // becomes 0 and 0 stays 0.
                cmdCQ.Parameters["@iRetriesLeft"].Value = oOutCallData.iRetriesCount;
                if (oOutCallData.iRetriesDelay <= 0)
                    cmdCQ.Parameters["@iRetriesDelay"].Value = 0;
                else
                    cmdCQ.Parameters["@iRetriesDelay"].Value = oOutCallData.iRetriesDelay;

                cmdCQ.Parameters["@strRV"].Value = oOutCallData.sOutCallRVs;
                // The call options come first, followed by any CallerId element. For example,
                // options "<A>1</A>" with caller id 123 give "<A>1</A><CallerId>123</CallerId>".
                cmdCQ.Parameters["@strOptions"].Value = oOutCallData.strCallOptions + sAdditionalOptions;
                cmdCQ.Parameters["@strEscalationCalls"].Value = oOutCallData.strEscalationCalls;

                
                #endregion
                #endregion      build CMD string



                #region   porttouse
                // The porttouse INSERT takes its schedule columns from the same call data as
                // callque. It adds CallID and PortNumber, and CallGUID only when not_Oracle is
                // true.
                string sCmd_PU = "";       //    porttouse
                try
                {
                    sCmd_PU = "INSERT INTO porttouse (CallID, ";
                    if (not_Oracle)
                        sCmd_PU += "CallGUID, ";
                    // The ternaries are parenthesized so that each one selects only its own piece
                    // of text before concatenation. Under Oracle both @guid and the trailing
                    // semicolon are left out, matching the column list.
                    sCmd_PU += "PortNumber, ActivateTime, CampaignName, Scheduler, Priority, TimeStart_Mon, TimeStart_Tue, TimeStart_Wed, TimeStart_Thu, TimeStart_Fri, TimeStart_Sat, TimeStart_Sun, TimeStop_Mon, TimeStop_Tue, TimeStop_Wed, TimeStop_Thu, TimeStop_Fri, TimeStop_Sat, TimeStop_Sun ) VALUES (@iCallID, " +
                                                                        ((not_Oracle) ? "@guid, " : "") +
                                                                            "@iPortNumber, @dateActivateTime, @strCampaignName, @iScheduler, @iPriority, @iTimeStart_Mon, @iTimeStart_Tue, @iTimeStart_Wed, @iTimeStart_Thu, @iTimeStart_Fri, @iTimeStart_Sat, @iTimeStart_Sun, @iTimeStop_Mon, @iTimeStop_Tue, @iTimeStop_Wed, @iTimeStop_Thu, @iTimeStop_Fri, @iTimeStop_Sat, @iTimeStop_Sun )" +
                                                                        ((not_Oracle) ? ";" : "" );

                    cmdPU.CommandText = sCmd_PU;
                    trace(15, -1, "      dial  cmdPU : " + sCmd_PU);



				    cmdPU.Parameters.Clear();
                    // @iCallID and @iPortNumber keep their placeholder value of -1. Nothing in
                    // this method assigns them a real value.
                    AddInputParamToCmd(ref cmdPU, "@iCallID", -1, DbType.Int32);
                    if (not_Oracle)
                    {
                        // A new GUID is created here with Guid.NewGuid(), separate from the one
                        // added to cmdCQ at 113.
                        AddInputParamToCmd(ref cmdPU, "@guid", Guid.NewGuid(), DbType.Guid);
                    }

                    AddInputParamToCmd(ref cmdPU, "@iPortNumber", -1, DbType.Int32);
                    AddInputParamToCmd(ref cmdPU, "@dateActivateTime", DateTime.MinValue, DbType.DateTime);
                    AddInputParamToCmd(ref cmdPU, "@strCampaignName", "", DbType.String);
                    AddInputParamToCmd(ref cmdPU, "@iScheduler", 10, DbType.Int32);
                    AddInputParamToCmd(ref cmdPU, "@iPriority", 10, DbType.Int32);
                    AddInputParamToCmd(ref cmdPU, "@iTimeStart_Mon", -1, DbType.Int32);
                    AddInputParamToCmd(ref cmdPU, "@iTimeStart_Tue", -1, DbType.Int32);
                    AddInputParamToCmd(ref cmdPU, "@iTimeStart_Wed", -1, DbType.Int32);
                    AddInputParamToCmd(ref cmdPU, "@iTimeStart_Thu", -1, DbType.Int32);
                    AddInputParamToCmd(ref cmdPU, "@iTimeStart_Fri", -1, DbType.Int32);
                    AddInputParamToCmd(ref cmdPU, "@iTimeStart_Sat", -1, DbType.Int32);
                    AddInputParamToCmd(ref cmdPU, "@iTimeStart_Sun", -1, DbType.Int32);
                    AddInputParamToCmd(ref cmdPU, "@iTimeStop_Mon", -1, DbType.Int32);
                    AddInputParamToCmd(ref cmdPU, "@iTimeStop_Tue", -1, DbType.Int32);
                    AddInputParamToCmd(ref cmdPU, "@iTimeStop_Wed", -1, DbType.Int32);
                    AddInputParamToCmd(ref cmdPU, "@iTimeStop_Thu", -1, DbType.Int32);
                    AddInputParamToCmd(ref cmdPU, "@iTimeStop_Fri", -1, DbType.Int32);
                    AddInputParamToCmd(ref cmdPU, "@iTimeStop_Sat", -1, DbType.Int32);
                    AddInputParamToCmd(ref cmdPU, "@iTimeStop_Sun", -1, DbType.Int32);

                    cmdPU.Parameters["@dateActivateTime"].Value = oOutCallData.datetimeActivation;
				    cmdPU.Parameters["@strCampaignName"].Value = oOutCallData.strCampaignName;
				    cmdPU.Parameters["@iScheduler"].Value = oOutCallData.iScheduler;
				    cmdPU.Parameters["@iPriority"].Value = oOutCallData.iCallPriority;
                    // The "Hmm" conversion matches 163, so porttouse and callque store identical
                    // window integers for the same call. For example, 09:30 becomes 930 in both.
                    cmdPU.Parameters["@iTimeStart_Mon"].Value = Convert.ToInt32(oOutCallData.datetimeDialWindow_Mon_Start.ToString("Hmm"));
                    cmdPU.Parameters["@iTimeStart_Tue"].Value = Convert.ToInt32(oOutCallData.datetimeDialWindow_Tue_Start.ToString("Hmm"));
                    cmdPU.Parameters["@iTimeStart_Wed"].Value = Convert.ToInt32(oOutCallData.datetimeDialWindow_Wed_Start.ToString("Hmm"));
                    cmdPU.Parameters["@iTimeStart_Thu"].Value = Convert.ToInt32(oOutCallData.datetimeDialWindow_Thu_Start.ToString("Hmm"));
                    cmdPU.Parameters["@iTimeStart_Fri"].Value = Convert.ToInt32(oOutCallData.datetimeDialWindow_Fri_Start.ToString("Hmm"));
                    cmdPU.Parameters["@iTimeStart_Sat"].Value = Convert.ToInt32(oOutCallData.datetimeDialWindow_Sat_Start.ToString("Hmm"));
	                cmdPU.Parameters["@iTimeStart_Sun"].Value = Convert.ToInt32(oOutCallData.datetimeDialWindow_Sun_Start.ToString("Hmm"));
                    cmdPU.Parameters["@iTimeStop_Mon"].Value = Convert.ToInt32(oOutCallData.datetimeDialWindow_Mon_Stop.ToString("Hmm"));
                    cmdPU.Parameters["@iTimeStop_Tue"].Value = Convert.ToInt32(oOutCallData.datetimeDialWindow_Tue_Stop.ToString("Hmm"));
                    cmdPU.Parameters["@iTimeStop_Wed"].Value = Convert.ToInt32(oOutCallData.datetimeDialWindow_Wed_Stop.ToString("Hmm"));
                    cmdPU.Parameters["@iTimeStop_Thu"].Value = Convert.ToInt32(oOutCallData.datetimeDialWindow_Thu_Stop.ToString("Hmm"));
                    cmdPU.Parameters["@iTimeStop_Fri"].Value = Convert.ToInt32(oOutCallData.datetimeDialWindow_Fri_Stop.ToString("Hmm"));
                    cmdPU.Parameters["@iTimeStop_Sat"].Value = Convert.ToInt32(oOutCallData.datetimeDialWindow_Sat_Stop.ToString("Hmm"));
                    cmdPU.Parameters["@iTimeStop_Sun"].Value = Convert.ToInt32(oOutCallData.datetimeDialWindow_Sun_Stop.ToString("Hmm"));


                }
                catch (Exception e)
                {
                    // Only porttouse build failures land here. The callque command may already be
                    // fully prepared, but the non-empty result still marks the whole preparation
                    // as failed.
                    LogExceptionError(0, "Db_Insert_PrepareCmdParams-cmdPU", ref e);
                    return e.ToString();
                }
                #endregion



            }
            catch (Exception e)
            {
                // This catch covers the callque value assignments and anything else not caught
                // inside. It returns "ERROR: " plus the message, which differs from the
                // e.ToString() text returned by the inner catches.
                LogExceptionError(0, "      Db_Insert_PrepareCmdParams main catch", ref e);
                return "ERROR: " + e.Message;
            }

            return "";  //    all OK
        }
        #endregion
        #region Db_TestTables(DbConnection conn)
        /// <summary>
        /// Returns "OK" when callque can be counted, and "ERROR:" plus the message, with no space,
        /// when it cannot. A failure on calltrack does not change the result. It only sets
        /// bCallTrack_Table_Exists to false. The SQLite version probe is optional: its failures are
        /// logged and ignored.
        /// </summary>
        private string Db_TestTables(DbConnection conn)
        {
            try
            {
                trace(3, -1, "      Db_TestTables start, provider=" + zConfigXml_sDialer_OutDialQue_sProviderInvariantName + ", dataSource = " + conn.DataSource);
                using DbCommand cmd = conn.CreateCommand();
                try
                {
                    // The provider name is lowercased before matching, so any casing of "sqlite"
                    // triggers the version probe.
                    if (zConfigXml_sDialer_OutDialQue_sProviderInvariantName.ToLower().Contains("sqlite"))
                    {
                        cmd.CommandText = "select sqlite_version();";
                        trace(5, -1, "      Db_TestTables SQLite ExecuteScalar: " + cmd.CommandText);
                        // The version value is only traced. Nothing else depends on it.
                        object oResult = cmd.ExecuteScalar();
                        trace(5, -1, "      Db_TestTables SQLite sqlite_version=" + oResult);

                    }
                }
                catch (Exception e) { LogExceptionError(0, "Db_TestTables_sqlite_version", ref e); }

				int iCount;
                // The COUNT(*) query acts as an existence and access check, because a missing
                // table or a failed query throws. The count itself is only traced. The same cmd
                // object is reused for each query by replacing CommandText.
                cmd.CommandText = "SELECT COUNT(*) FROM callque";
                if (not_Oracle)
                    cmd.CommandText += ";";

                trace(5, -1, "      Db_TestTables callque ExecuteScalar: " + cmd.CommandText);
                // Convert.ToInt32 accepts whatever numeric type the provider returns for COUNT(*),
                // such as Int64 or decimal. A count above Int32.MaxValue would throw and turn the
                // result into an error.
                iCount = Convert.ToInt32(cmd.ExecuteScalar());
                trace(5, -1, "      Db_TestTables callque count=" + iCount);


				// The calltrack check has its own try block, so a missing calltrack table leaves
				// the method returning "OK". The flag becomes true only after the count succeeds.
				try
				{
                    cmd.CommandText = "SELECT COUNT(*) FROM calltrack";
                    if (not_Oracle)
                        cmd.CommandText += ";";
                    trace(4, -1, "      Db_TestTables calltrack ExecuteScalar: " + cmd.CommandText);

                    iCount = Convert.ToInt32(cmd.ExecuteScalar());
                    trace(4, -1, "      Db_TestTables calltrack count=" + iCount);
					bCallTrack_Table_Exists = true;
				}
				catch(Exception e)
				{
					// A calltrack failure is traced at level 2 as a warning. A callque failure is
					// traced at level 1 as an error at 341.
					trace(2, -1, "WARN : CALLTRACK Table : " + e.Message + Environment.NewLine + e.InnerException);
					bCallTrack_Table_Exists = false;
				}


                return "OK";
            }
            catch (Exception e)
            {
                // Any exception outside the inner try blocks ends up here. That includes the
                // callque count, conn.DataSource in the start trace, and CreateCommand.
                trace(1, -1, "ERROR : CALLQUE Table : " + e.Message + Environment.NewLine + e.InnerException);
                return "ERROR:" + e.Message;
            }
        }
        #endregion
    }
}
