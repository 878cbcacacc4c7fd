/*
 * Queues outbound calls in the callque table, along with their port-list and calltrack rows, and
 * later updates an entry's retry count and next activation time after a dial attempt.
 * Db_Insert_SingleEntry opens one transaction on conn_Main. For Oracle it runs a single INSERT
 * built from literals. For other providers it has the prepared commands filled and passes them to
 * Db_Insert_callqueAndPortList. That method inserts the callque row, reads back the generated ID
 * where the provider returns one, then writes the calltrack row and, through Db_Insert_porttouse,
 * one row per listed port. Failures are logged and returned as "ERROR:" strings rather than
 * thrown, and the caller commits or rolls back based on that string. JSON and Oracle-literal
 * escaping helpers follow.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;

using welvaza;
using vgServicesInterfaces;

namespace welvaza.vgDb
{
    public partial class vgDb_ProviderInvariant
    {
        // callqueAndPorttouseInsertDb.ConfigurationXml
        //  <sDialer_OutDialQue_PortToUse_LinkField></sDialer_OutDialQue_PortToUse_LinkField>
        //  <sDialer_OutDialQue_sProviderInvariantName>System.Data.SqlClient</sDialer_OutDialQue_sProviderInvariantName>

        //insertion routines
        private string Db_Insert_SingleEntry(clsDialerDb_OutCallData oOutCallData)
        {
            // Logs every input field at trace level 10 before any database work, so a failed entry
            // can still be matched to its data in the trace.
            trace(10, 0, "      dial  Db_Insert_SingleEntry '" + oOutCallData.strPhoneNumber + "','" + oOutCallData.strPhoneNumberPrefix + "', [" + oOutCallData.datetimeActivation + "], " +
                "PortSelection=" + oOutCallData.strPortSelection + ", " +
                "campaign=" + oOutCallData.strCampaignName + ", " +
                "scheduler=" + oOutCallData.iScheduler + ", " +
                "priority=" + oOutCallData.iCallPriority + ", " +
                "OnAnswerLive=[" + oOutCallData.strOnAnswerLive + "], " +
                "OnAnswerMachine=[" + oOutCallData.strOnAnswerMachine + "], " +
                "OnAnswerFax=[" + oOutCallData.strOnAnswerFax + "], " +
                "OnNotAnswered=[" + oOutCallData.strScriptOnNotAnswered + "], " +
                "OnRetriesExhausted=[" + oOutCallData.strScriptOnRetriesExhausted + "], " +
                oOutCallData.iAnswerTimeout + ", " +
                oOutCallData.iRetriesCount + ", " +
                oOutCallData.iRetriesDelay + ", " +       //3
                "RV=" + oOutCallData.sOutCallRVs + ", " +
                "Options=" + oOutCallData.strCallOptions + " " +
                "ESCALATION: " + oOutCallData.strEscalationCalls);


            // One transaction is opened for the whole entry. Both branches commit it only after
            // every insert has returned without error; otherwise it is rolled back, at the latest
            // when it is disposed before the return.
            DbTransaction insert_transaction = conn_Main.BeginTransaction();
            // This command is created for this call and disposed before the return. The port-list
            // and calltrack commands are not local and are not disposed here, so they outlive the
            // call.
            DbCommand cmd_callque_Insert = conn_Main.CreateCommand();

            // The contact fields copied here are only defaults: Db_Insert_callqueAndPortList can
            // overwrite sMid and the contact fields with parts split out of the phone number text.
            clsFullTelNbr zPhoneNumber = new clsFullTelNbr();
            zPhoneNumber.sPrefix = oOutCallData.strPhoneNumberPrefix;
            zPhoneNumber.sMid = oOutCallData.strPhoneNumber;
            zPhoneNumber.sContactName = oOutCallData.sContactName;
            zPhoneNumber.sContactData1 = oOutCallData.sContactData1;
            zPhoneNumber.sContactData2 = oOutCallData.sContactData2;

            // The class-level counter is reset before each single entry.
            iBulkInsert_InsertCounter = 0;
            string strReturn;
            // The Oracle branch inserts only the callque row. It writes no calltrack or port-list
            // rows, and it needs none of the prepared parameter commands.
            if (is_Oracle)
            {
                try
                {
                    // Every text value is passed through Db_Oracle_QuoteLiteral and placed inside
                    // single quotes, because this statement is plain text with no bound
                    // parameters.
                    string strSqlInsert = "INSERT INTO callque (";
                    strSqlInsert = strSqlInsert + "GUID, PhoneNumber, PhoneNumberPrefix, ActivateTime, TimeStart_Mon, TimeStart_Tue, TimeStart_Wed, TimeStart_Thu, TimeStart_Fri, TimeStart_Sat, TimeStart_Sun, TimeStop_Mon, TimeStop_Tue, TimeStop_Wed, TimeStop_Thu, TimeStop_Fri, TimeStop_Sat, TimeStop_Sun, CampaignName, Scheduler, Priority, OnAnswerLive, OnAnswerMachine, OnAnswerFax, OnNotAnswered, OnRetriesExhausted, AnswerTimeout, RetriesLeft, RetriesDelay,  RV, CallOptions, EscalationCalls) VALUES ";
                    // The GUID is new for each entry. The activation time uses the invariant
                    // culture so the month abbreviation matches the 'dd-mon-yyyy hh24:mi:ss' mask
                    // whatever the thread culture is. Each dial-window time becomes an integer
                    // through the "Hmm" format: 8:05 gives "805", so 805; 17:30 gives 1730;
                    // midnight gives "000", so 0.
                    strSqlInsert = strSqlInsert + "('" + Guid.NewGuid().ToString() + "', " +
                        "'" + Db_Oracle_QuoteLiteral(oOutCallData.strPhoneNumber) + "', " +
                        "'" + Db_Oracle_QuoteLiteral(oOutCallData.strPhoneNumberPrefix) + "', " +
                        "to_date('" + oOutCallData.datetimeActivation.ToString("dd-MMM-yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "', 'dd-mon-yyyy hh24:mi:ss'), " +
                        Convert.ToInt32(oOutCallData.datetimeDialWindow_Mon_Start.ToString("Hmm")).ToString() + ", " +
                        Convert.ToInt32(oOutCallData.datetimeDialWindow_Tue_Start.ToString("Hmm")).ToString() + ", " +
                        Convert.ToInt32(oOutCallData.datetimeDialWindow_Wed_Start.ToString("Hmm")).ToString() + ", " +      //5
                        Convert.ToInt32(oOutCallData.datetimeDialWindow_Thu_Start.ToString("Hmm")).ToString() + ", " +
                        Convert.ToInt32(oOutCallData.datetimeDialWindow_Fri_Start.ToString("Hmm")).ToString() + ", " +
                        Convert.ToInt32(oOutCallData.datetimeDialWindow_Sat_Start.ToString("Hmm")).ToString() + ", " +
                        Convert.ToInt32(oOutCallData.datetimeDialWindow_Sun_Start.ToString("Hmm")).ToString() + ", " +

                        Convert.ToInt32(oOutCallData.datetimeDialWindow_Mon_Stop.ToString("Hmm")).ToString() + ", " +
                        Convert.ToInt32(oOutCallData.datetimeDialWindow_Tue_Stop.ToString("Hmm")).ToString() + ", " +
                        Convert.ToInt32(oOutCallData.datetimeDialWindow_Wed_Stop.ToString("Hmm")).ToString() + ", " +
                        Convert.ToInt32(oOutCallData.datetimeDialWindow_Thu_Stop.ToString("Hmm")).ToString() + ", " +
                        Convert.ToInt32(oOutCallData.datetimeDialWindow_Fri_Stop.ToString("Hmm")).ToString() + ", " +
                        Convert.ToInt32(oOutCallData.datetimeDialWindow_Sat_Stop.ToString("Hmm")).ToString() + ", " +
                        Convert.ToInt32(oOutCallData.datetimeDialWindow_Sun_Stop.ToString("Hmm")).ToString() + ", " +
                        "'" + Db_Oracle_QuoteLiteral(oOutCallData.strCampaignName) + "', " +
                        oOutCallData.iScheduler + ", " +
                        oOutCallData.iCallPriority + ", " +
                        "'" + Db_Oracle_QuoteLiteral(oOutCallData.strOnAnswerLive) + "', " +
                        "'" + Db_Oracle_QuoteLiteral(oOutCallData.strOnAnswerMachine) + "', " +
                        "'" + Db_Oracle_QuoteLiteral(oOutCallData.strOnAnswerFax) + "', " +
                        "'" + Db_Oracle_QuoteLiteral(oOutCallData.strScriptOnNotAnswered) + "', " +
                        "'" + Db_Oracle_QuoteLiteral(oOutCallData.strScriptOnRetriesExhausted) + "', " +
                        oOutCallData.iAnswerTimeout + ", " +
                        oOutCallData.iRetriesCount + ", " +      //5
                        oOutCallData.iRetriesDelay + ", " +
                        "'" + Db_Oracle_QuoteLiteral(oOutCallData.sOutCallRVs) + "', " +
                        "'" + Db_Oracle_QuoteLiteral(oOutCallData.strCallOptions) + "', " +
                        "'" + Db_Oracle_QuoteLiteral(oOutCallData.strEscalationCalls) + "')";


                    // The full SQL text, including all values, is written to the trace at level
                    // 10.
                    trace(10, 0, "      dial  Db_Insert_SingleEntry_oracle  [" + strSqlInsert + "] ");
                    cmd_callque_Insert.Transaction = insert_transaction;
                    cmd_callque_Insert.CommandText = strSqlInsert;
                    // If this throws, Commit is skipped and the catch turns the exception into the
                    // returned error text.
                    cmd_callque_Insert.ExecuteNonQuery();

                    // Only reached when the single INSERT succeeded, so a committed Oracle entry
                    // always has exactly its one callque row.
                    insert_transaction.Commit();  // finish a successful addition
                    trace(5, 0, "      dial Db_Insert_SingleEntry_oracle commit returned");
                    strReturn = "";
                }
                catch (Exception ex)
                {
                    // No explicit Rollback is done in this catch; the uncommitted transaction is
                    // left for the Dispose below.
                    LogExceptionError(0, "Db_Insert_SingleEntry_oracle", ref ex);
                    strReturn = "ERROR:" + ex.ToString();
                }
            }
            else
            {
                //default to SQL Server / PostGreSql column "names"
                try
                {
                    // The commands are passed by ref, so this method can assign new command
                    // objects to the local and to both shared fields before they are enlisted
                    // below.
                    Db_Insert_PrepareCmdParams(ref cmd_callque_Insert, ref cmd_PortSelectList_Insert, ref cmd_CallTrack_Insert, oOutCallData);

                    // Every command that runs for this entry must be enlisted in the same
                    // transaction. Providers such as SqlClient reject a command on a connection
                    // with a pending local transaction when its Transaction is unset.
                    cmd_callque_Insert.Transaction = insert_transaction;
                    cmd_PortSelectList_Insert.Transaction = insert_transaction;
                    if (cmd_CallTrack_Insert != null)
                        cmd_CallTrack_Insert.Transaction = insert_transaction;
                    // Only the callque command text is traced here; the parameter values are
                    // traced later from inside the insert stages.
                    trace(15, 0, "      dial  Db_Insert_SingleEntry_default [" + cmd_callque_Insert.CommandText + "] ");

                    // This returns an "ERROR:" string instead of throwing when one of its stages
                    // fails. The entry is then rolled back, so no half-written rows are kept.
                    strReturn = Db_Insert_callqueAndPortList(
                        ref cmd_callque_Insert,
                        ref cmd_PortSelectList_Insert,
                        ref cmd_CallTrack_Insert,
                        zPhoneNumber,
                        oOutCallData.strPortSelection,
                        ref insert_transaction);

                    // Success is an empty or null string. Any "ERROR:" text from any stage,
                    // including a failed ID read-back or calltrack insert, rolls back the whole
                    // entry.
                    if (String.IsNullOrEmpty(strReturn))
                    {
                        // Errors inside Db_Insert_porttouse are logged there and do not reach
                        // strReturn, so the entry can still commit with fewer port rows than were
                        // listed.
                        insert_transaction.Commit();  // finish a successful addition
                        trace(5, 0, "      dial  Db_Insert_SingleEntry_default commit returned");
                    }
                    else
                        insert_transaction.Rollback();
                }
                catch (Exception ex)
                {
                    LogExceptionError(0, "Db_Insert_SingleEntry_default", ref ex);
                    strReturn = "ERROR:" + ex.ToString();
                }
            }

            // The transaction is disposed after a commit, after a rollback, or after neither when
            // an exception skipped both.
            insert_transaction.Dispose();
            // Returns an empty string on success or "ERROR:" followed by the exception text.
            cmd_callque_Insert.Dispose();
            return strReturn;
        }

        /// <summary>
        /// Runs four stages in order: prepare the number, insert callque, insert calltrack, insert
        /// port rows. Each stage has its own try/catch and sets strReturn only on failure. Later
        /// stages still run after an earlier one fails, and the text from the last failing stage is
        /// what gets returned. The transaction is only forwarded to Db_Insert_porttouse; commit or
        /// rollback is left to the caller.
        /// </summary>
        private string Db_Insert_callqueAndPortList(
            ref DbCommand cmd_callque_Insert,
            ref DbCommand cmd_PortList_Insert,
            ref DbCommand cmd_calltrack_Insert,
            clsFullTelNbr zPhoneNumber,
            string strPortSelection,
            ref DbTransaction insert_transaction
            )
        {
            // This GUID links the callque, calltrack and port rows. It is the only link when no
            // numeric ID can be read back.
            Guid guidJustInserted = Guid.NewGuid();
            // -1 marks "no ID read back". It is written as-is into calltrack QueID and port
            // iCallID when retrieval fails or returns no row.
            int iID_JustInserted = -1;
            string strReturn = "";
            DateTime dtTimeStart = DateTime.Now;

            try
            {
                // The GUID parameter is only bound for non-Oracle providers; the port insert below
                // applies the same rule.
                if (not_Oracle) //only use guidJustInserted in SQL provider
                {
                    cmd_callque_Insert.Parameters["@guid"].Value = guidJustInserted;
                }
                cmd_callque_Insert.Parameters["@strPhoneNumberPrefix"].Value = zPhoneNumber.sPrefix;

                //expand, if every phone_number has to be inspected for delimiter contents
                string[] arrTemp = zPhoneNumber.sMid.Split(new Char[] { '|', ';' }, 4, StringSplitOptions.RemoveEmptyEntries);
                // The Split above allows at most four parts and drops empty ones, for example
                // "12345|Name;D1|D2" gives number "12345", contact name "Name", data "D1" and
                // "D2". The fourth part keeps any further delimiters: "1|a|b|c|d" gives "c|d" as
                // ContactData2. An empty or all-delimiter number yields no parts and takes this
                // branch. A null sMid throws and ends this stage with an error.
                if (arrTemp == null || arrTemp.Length == 0)
                {
                    cmd_callque_Insert.Parameters["@strNbrToDial"].Value = zPhoneNumber.sMid + zPhoneNumber.sSuffix;
                }
                else //number contains some delimiter /
                {
                    // Only the first part is dialled, with the suffix appended.
                    cmd_callque_Insert.Parameters["@strNbrToDial"].Value = arrTemp[0] + zPhoneNumber.sSuffix;
                    // sMid is overwritten so the calltrack ContactNumber and the port-row trace
                    // use the bare number, not the delimited text.
                    zPhoneNumber.sMid = arrTemp[0];    //this is used further down the function
                    if (arrTemp.GetUpperBound(0) >= 1)
                    {
                        zPhoneNumber.sContactName = arrTemp[1];
                    }
                    if (arrTemp.GetUpperBound(0) >= 2)
                    {
                        zPhoneNumber.sContactData1 = arrTemp[2];
                    }
                    if (arrTemp.GetUpperBound(0) >= 3)
                    {
                        zPhoneNumber.sContactData2 = arrTemp[3];
                    }

                }
                // The timer restarts here, so the span measured later covers the callque insert
                // and ID read-back, not this preparation.
                dtTimeStart = DateTime.Now;
            }
            catch (Exception ex)
            {
                LogExceptionError(0, "Db_Insert_callqueAndPortList_pre", ref ex);
                strReturn = "ERROR:" + ex.ToString();
            }


            //the INSERT into callque
            try
            {
                // This text is built only for the trace lines below; it is never executed.
                StringBuilder sbCmdText = new StringBuilder();
                sbCmdText.Append(cmd_callque_Insert.Parameters["@strNbrToDial"].Value);
                sbCmdText.Append(",");
                sbCmdText.Append(cmd_callque_Insert.Parameters["@strPhoneNumberPrefix"].Value);
                sbCmdText.Append(",");
                if (not_Oracle)
                {
                    sbCmdText.Append(cmd_callque_Insert.Parameters["@guid"].Value);
                    sbCmdText.Append(",");
                }

                //ex.Sql Server. my sql provider ex in DialerDb_UpdateTokenStream_mysql.cs
                if (zConfigXml_sDialer_OutDialQue_sProviderInvariantName.StartsWith("System.Data.SqlClient", StringComparison.OrdinalIgnoreCase) ||
                    //use CoreLab.PostgreSql provider available from http://www.devart.com/dotconnect/postgresql/download.html
                    zConfigXml_sDialer_OutDialQue_sProviderInvariantName.StartsWith("CoreLab.PostgreSql", StringComparison.OrdinalIgnoreCase) ||
                    zConfigXml_sDialer_OutDialQue_sProviderInvariantName.StartsWith("System.Data.SQLite", StringComparison.OrdinalIgnoreCase) ||
                    zConfigXml_sDialer_OutDialQue_sProviderInvariantName.StartsWith("Npgsql", StringComparison.OrdinalIgnoreCase) ||    //ex Npgsql 3.2.2
                    zConfigXml_sDialer_OutDialQue_sProviderInvariantName.StartsWith("MySql.Data.MySqlClient", StringComparison.OrdinalIgnoreCase)) //MySql.Data.MySqlClient.MySqlProviderFactory
                {
                    // For these providers the insert command is expected to return the new row's
                    // key as a result set. Any other provider name takes the ExecuteNonQuery
                    // branch and keeps the ID at -1.
                    iID_JustInserted = -1;

                    //Npgsql 3.2.2 and MySql.Data.MySqlClient insist on using cmd_callque_Insert.ExecuteReader instead of .ExecuteNonQuery
                    trace(5, 0, "      dial  cmd_callque_Insert_ExecuteReader [" + sbCmdText.ToString() + "] ");
                    // SingleRow tells the provider that at most one row is read. The using block
                    // closes the reader before the calltrack and port commands run on the same
                    // connection.
                    using (DbDataReader dr_insert_callque_and_portlist = cmd_callque_Insert.ExecuteReader(CommandBehavior.SingleRow))
                    {
                        // A null reader only leaves a trace line; it sets no error, so the entry
                        // continues with ID -1.
                        if (dr_insert_callque_and_portlist == null)
                        {
                            trace(5, 0, "ERROR dial  cmd_callque_Insert_ExecuteReader dr_insert_callque_and_portlist==null");
                        }
                        else
                        //if SingleRow command is used, this Read() is very important as resultset on server is not closed until.Read() or .Close() call is done
                        if (dr_insert_callque_and_portlist.Read())
                        {
                            trace(5, 0, "      dial  cmd_callque_Insert_ExecuteReader [" + zPhoneNumber.sMid + "] returned, some data FieldCount=" + dr_insert_callque_and_portlist.FieldCount);

                            //MySql.Data.MySqlClient returns this when "SELECT LAST_INSERT_ID()"
                            if (zConfigXml_sDialer_OutDialQue_sProviderInvariantName.StartsWith("MySql.Data.MySqlClient", StringComparison.OrdinalIgnoreCase))
                            {
                                // A failed lookup of the LAST_INSERT_ID() column is only traced,
                                // leaving -1 so the generic first-column attempts below run next.
                                try
                                {
                                    // For example, a column value of 42 gives "42", and ToInt32
                                    // gives 42.
                                    iID_JustInserted = Convert.ToInt32(dr_insert_callque_and_portlist["LAST_INSERT_ID()"].ToString());
                                    trace(5, 0, "      dial  cmd_callque_Insert_ExecuteReader dr[LAST_INSERT_ID()] iID_JustInserted=" + iID_JustInserted);
                                }
                                catch (Exception ex)
                                {
                                    //not fatal. some providers do not return identity
                                    trace(5, 0, "      dial  iID_JustInserted==-1, MySql.Data.MySqlClient dr[LAST_INSERT_ID()], ex.Mesasge: " + ex.Message);
                                }
                            }

                            //default category for getting inserted identity in Npgsql 3.2.2 providers
                            if (iID_JustInserted == -1)
                            {
                                //attempt to get the last inserted identity/key value - independ of key/column name
                                //ex #2 - works for PostgreSQL as well
                                try
                                {
                                    // The first column is read whatever its name, so a key
                                    // returned under any column name works. The Convert.ToInt32
                                    // overload for object converts numeric and string values.
                                    iID_JustInserted = Convert.ToInt32(dr_insert_callque_and_portlist.GetValue(0));
                                    trace(5, 0, "      dial  cmd_callque_Insert_ExecuteReader  dr.GetValue(0) iID_JustInserted=" + iID_JustInserted);
                                }
                                catch (Exception ex)
                                {
                                    trace(5, 0, "ERROR dial  dr.GetValue(0) : " + ex.Message);
                                }
                            }
                            //ex #3 - used for SQLite provider
                            if (iID_JustInserted == -1)
                            {
                                try
                                {
                                    // Last attempt, converting through the value's text. Only this
                                    // attempt turns a failure into an "ERROR:" result, which makes
                                    // the caller roll back the entry.
                                    iID_JustInserted = Convert.ToInt32(dr_insert_callque_and_portlist.GetValue(0).ToString());
                                    trace(5, 0, "      dial  cmd_callque_Insert_ExecuteReader  Convert.ToInt32(dr.GetValue(0).ToString()) iID_JustInserted=" + iID_JustInserted);
                                }
                                catch (Exception ex)
                                {
                                    trace(5, 0, "ERROR ToInt32(dr.GetValue(0)...) : " + ex.Message);
                                    // The failure message is kept here, but the calltrack and port
                                    // stages below still run with ID -1.
                                    strReturn = "ERROR:" + ex.ToString();
                                }
                            }


                            trace(5, 0, "      dial  cmd_callque_Insert_ExecuteReader (tel=" + zPhoneNumber.sMid + ") ID_JustInserted=" + iID_JustInserted);
                        }
                        else
                        {
                            // No returned row is a warning, not an error: the entry goes on and
                            // relies on the GUID link.
                            trace(5, 0, "WARN  dial  cmd_callque_Insert_ExecuteReader [" + zPhoneNumber.sMid + "] dr.Read() returned no data");
                            iID_JustInserted = -1;
                        }
                    }
                }
                else  //use SQL provider or anything else able to do ExecuteNonQuery
                {
                    trace(5, 0, "      dial  cmd_callque_Insert_ExecuteNonQuery [" + sbCmdText.ToString() + "]");
                    // No ID is read on this path, so calltrack and port rows get -1 together with
                    // the GUID.
                    cmd_callque_Insert.ExecuteNonQuery();
                    trace(5, 0, "      dial  cmd_callque_Insert_ExecuteNonQuery returned. No ID retrieval attempt");
                }
            }
            catch (Exception ex)
            {
                LogExceptionError(0, "      Db_Insert_callqueAndPortList_call", ref ex);
                strReturn = "ERROR:" + ex.ToString();
            }


            //insert into calltrack or direct_link with REF_ID
            DateTime dtTimeEnd = DateTime.Now;
            // The span from the end of preparation to here covers only the callque insert and its
            // ID read-back.
            TimeSpan ts_cmd_callque_Insert = dtTimeEnd - dtTimeStart; //time for 'callque' INSERT only

            try
            {
                // Whether calltrack rows are written depends only on this flag; the link-field
                // setting is just traced here.
                if (bCallTrack_Table_Exists == true)
                {
                    trace(5, 0, "      dial  calltrack is used. PortToUse_LinkField=[" + zConfigXml_sDialer_OutDialQue_PortToUse_LinkField + "]");
                    if (cmd_calltrack_Insert == null)
                    {
                        // A missing command is logged but sets no error text, so the entry can
                        // commit without a calltrack row.
                        LogError(-1, "Db_Insert_callqueAndPortList_cmd_calltrack_Insert : cmd_calltrack_Insert is NULL");
                    }
                    else
                    {
                        // QueID may be -1 when no key was read back; QueGUID is always the GUID
                        // generated above.
                        cmd_calltrack_Insert.Parameters["@QueID"].Value = iID_JustInserted;
                        cmd_calltrack_Insert.Parameters["@QueGUID"].Value = guidJustInserted;
                        cmd_calltrack_Insert.Parameters["@ContactNumber"].Value = zPhoneNumber.sMid;

                        // Null or whitespace-only contact fields are stored as empty strings, so
                        // these three parameters never carry null.
                        if (String.IsNullOrWhiteSpace(zPhoneNumber.sContactName))
                        {
                            cmd_calltrack_Insert.Parameters["@ContactName"].Value = "";
                        }
                        else
                        {
                            cmd_calltrack_Insert.Parameters["@ContactName"].Value = zPhoneNumber.sContactName;
                        }

                        if (String.IsNullOrWhiteSpace(zPhoneNumber.sContactData1))
                        {
                            cmd_calltrack_Insert.Parameters["@ContactData1"].Value = "";
                        }
                        else
                        {
                            cmd_calltrack_Insert.Parameters["@ContactData1"].Value = zPhoneNumber.sContactData1;
                        }

                        if (String.IsNullOrWhiteSpace(zPhoneNumber.sContactData2))
                        {
                            cmd_calltrack_Insert.Parameters["@ContactData2"].Value = "";
                        }
                        else
                        {
                            cmd_calltrack_Insert.Parameters["@ContactData2"].Value = zPhoneNumber.sContactData2;
                        }

                        trace(5, 0, "      dial  cmd_calltrack_Insert.ExecuteNonQuery call");
                        // Runs inside the entry's transaction, which was set on this command
                        // before this method was called.
                        cmd_calltrack_Insert.ExecuteNonQuery();
                        trace(5, 0, "      dial  cmd_calltrack_Insert.ExecuteNonQuery returned");
                    }
                }
                else
                {
                    trace(5, 0, "      dial  calltrack not used");
                }
            }
            catch (Exception ex)
            {
                LogExceptionError(0, "Db_Insert_callqueAndPortList_cmd_calltrack_Insert", ref ex);
                // The failing SQL text is traced at level 1 so it shows even at low trace
                // settings.
                trace(1, 0, "ERROR SQL: cmd_calltrack_Insert sql=" + cmd_calltrack_Insert.CommandText);
                strReturn = "ERROR:" + ex.ToString();
            }

            //do after callque is added
            try
            {
                trace(9, -1, "      dial  Db_Insert_callqueAndPortList id_just_inserted=" + iID_JustInserted + ", guid=" + guidJustInserted);

                // The port rows are written last so they can carry the callque ID and GUID found
                // above. The string this call returns is not checked.
                Db_Insert_porttouse(ref cmd_PortList_Insert, strPortSelection, iID_JustInserted, guidJustInserted, zPhoneNumber.sMid, ref insert_transaction);
                trace(9, -1, "      dial  Db_Insert_callqueAndPortList Db_Insert_porttouse returned");
            }
            catch (Exception ex)
            {
                LogExceptionError(0, "      Db_Insert_callqueAndPortList_post", ref ex);
                strReturn = "ERROR:" + ex.ToString();
            }
            // Empty when every stage succeeded, otherwise the "ERROR:" text from the last stage
            // that failed.
            return strReturn;
        }

        /// <summary>
        /// Writes one row per port listed in sPortList. Each row gets the callque ID, the GUID on
        /// non-Oracle providers, and the parameters already bound on cmd. It always returns an
        /// empty string: per-port failures are logged and skipped, and any other failure is logged
        /// and ends the loop.
        /// </summary>
        private string Db_Insert_porttouse(ref DbCommand cmd, string sPortList, int iID_JustInserted, Guid guidJustInserted, string strPhoneNumber, ref DbTransaction insert_transaction)
        {
            int iInsertPortListedCounter = 0;

            try
            {
                // An empty port list becomes "-1", so exactly one row with port -1 is written.
                if (String.IsNullOrEmpty(sPortList)) sPortList = "-1";
                // For example "1, 3|5;;7" splits into "1", " 3", "5", "", "7". After trimming,
                // ports 1, 3, 5 and 7 are inserted, and the empty piece is skipped.
                string[] arrPorts = sPortList.Split(new Char[] { '|', ',', ';' });

                // A link-field setting starting with "Dis" in any letter case turns off all port
                // rows. A null setting throws here and is caught below, which also writes no rows.
                if (zConfigXml_sDialer_OutDialQue_PortToUse_LinkField.StartsWith("Dis", StringComparison.OrdinalIgnoreCase))
                {
                    trace(8, -1, "      dial  Db_Insert_porttouse not making any inserts as zConfigXml_sDialer_OutDialQue_porttouse_LinkField=" + zConfigXml_sDialer_OutDialQue_PortToUse_LinkField);
                    return "";
                }
                else
                {
                    // iID_JustInserted may be -1 when no key came back from the callque insert.
                    cmd.Parameters["@iCallID"].Value = iID_JustInserted;
                    string sPortTouse_Values_Logmessage = cmd.Parameters["@iCallID"].Value + ",";
                    // Oracle commands get no GUID parameter, matching the callque insert.
                    if (is_Oracle)
                    {
                        sPortTouse_Values_Logmessage = sPortTouse_Values_Logmessage + "guid_not_used_in_oracle,";
                    }
                    else
                    {
                        cmd.Parameters["@guid"].Value = guidJustInserted;
                        sPortTouse_Values_Logmessage = sPortTouse_Values_Logmessage + cmd.Parameters["@guid"].Value + ",";
                    }
                    // These parameter names must exist on cmd, or the indexer fails and the outer
                    // catch skips every port row for this entry.
                    sPortTouse_Values_Logmessage = sPortTouse_Values_Logmessage + cmd.Parameters["@dateActivateTime"].Value + ",iScheduler=" + cmd.Parameters["@iScheduler"].Value + ",sPortList=[" + sPortList + "],iPriority=" + cmd.Parameters["@iPriority"].Value + ", times=" +
                        cmd.Parameters["@iTimeStart_Mon"].Value + "," + cmd.Parameters["@iTimeStop_Mon"].Value + "," +
                        cmd.Parameters["@iTimeStart_Tue"].Value + "," + cmd.Parameters["@iTimeStop_Tue"].Value + "," +
                        cmd.Parameters["@iTimeStart_Wed"].Value + "," + cmd.Parameters["@iTimeStop_Wed"].Value + "," +
                        cmd.Parameters["@iTimeStart_Thu"].Value + "," + cmd.Parameters["@iTimeStop_Thu"].Value + "," +
                        cmd.Parameters["@iTimeStart_Fri"].Value + "," + cmd.Parameters["@iTimeStop_Fri"].Value + "," +
                        cmd.Parameters["@iTimeStart_Sat"].Value + "," + cmd.Parameters["@iTimeStop_Sat"].Value + "," +
                        cmd.Parameters["@iTimeStart_Sun"].Value + "," + cmd.Parameters["@iTimeStop_Sun"].Value;

                    DateTime dateTimeStart = DateTime.Now;
                    // All ports share the same bound values except @iPortNumber, which is reset
                    // before each execution.
                    foreach (string strPortEntry in arrPorts)
                    {
                        // Pieces that are only spaces become empty after Trim and are skipped. A
                        // non-numeric piece makes ToInt32 throw outside the inner try, which ends
                        // the loop for the remaining ports.
                        string strPort = strPortEntry.Trim();
                        if (!String.IsNullOrEmpty(strPort))
                        {
                            // The port is bound as a number, as the Int32 parameter needs.
                            cmd.Parameters["@iPortNumber"].Value = Convert.ToInt32(strPort);
                            // A failed insert for one port is logged and the loop goes on, so the
                            // counter shows how many rows were actually written.
                            try
                            {
                                cmd.ExecuteNonQuery();
                                iInsertPortListedCounter = iInsertPortListedCounter + 1;
                            }
                            catch (Exception ex)
                            {
                                // The exception is not rethrown, so the entry's transaction can
                                // still commit without this port's row.
                                LogExceptionError(0, "      Db_Insert_porttouse-ExecuteNonQuery", ref ex);
                            }
                        }
                    }
                    // The duration covers only the port-row inserts, for the trace line below.
                    TimeSpan timeDurationForInserts = DateTime.Now - dateTimeStart;

                    trace(8, -1, "      dial  Db_Insert_porttouse completed. values=" + sPortTouse_Values_Logmessage + ",   tel=" + strPhoneNumber + ", inserts=" + iInsertPortListedCounter + ", ts=" + timeDurationForInserts.ToString());
                }
            }
            catch (Exception ex)
            {
                // Reached from a null link setting, a missing parameter name or a non-numeric
                // port; the error is only logged.
                LogExceptionError(0, "      Db_Insert_porttouse", ref ex);
            }

            // The result is the same for success and failure, so callers cannot detect port-row
            // errors from it.
            return "";
        }


        /// <summary>
        /// Appends one input parameter to cmd's collection. Any exception is logged and swallowed,
        /// leaving cmd without that parameter, so a later lookup by this name fails instead.
        /// </summary>
        private void AddInputParamToCmd(ref DbCommand cmd, string sParamName, Object objValue, DbType type)
        {
            try
            {
                DbParameter param = cmd.CreateParameter();
                param.ParameterName = sParamName;
                // Value is set before DbType; the explicit DbType then fixes the database type
                // instead of leaving it to be inferred from the value.
                param.Value = objValue;
                param.DbType = type;
                param.Direction = ParameterDirection.Input;
                cmd.Parameters.Add(param);
            }
            catch (Exception ex)
            {
                // The log text includes the value and the type.
                LogExceptionError(0, "      AddInputParamToCmd " + objValue.ToString() + "/" + type.ToString(), ref ex);
            }
        }

        /// <summary>
        /// Same as AddInputParamToCmd except for the direction. After execution the provider writes
        /// the result back into this parameter's Value, and for a data reader that happens once the
        /// reader is closed.
        /// </summary>
        private void AddOutputParamToCmd(ref DbCommand cmd, string sParamName, Object objValue, DbType type)
        {
            try
            {
                DbParameter param = cmd.CreateParameter();
                param.ParameterName = sParamName;
                param.Value = objValue;
                param.DbType = type;
                // The Value set above is only the initial value, which the provider replaces with
                // the returned result.
                param.Direction = ParameterDirection.Output;
                cmd.Parameters.Add(param);
            }
            catch (Exception ex)
            {
                LogExceptionError(0, "      AddOutputParamToCmd " + objValue.ToString() + "/" + type.ToString(), ref ex);
            }
        }


        //updating activation time and retries left (after dial attempt)

        private string Db_UpdateActivationTimeAndRetries(
            int iDbIdx, Guid guidThisCall,
            DateTime dateNextActivateTime, int iDialoutRetriesLeft, int iRelatedPortNumber
            )
        {
            // Updates one callque entry after a dial attempt. It returns an empty string on
            // success, or the exception text on failure; unlike the insert methods, that text has
            // no "ERROR:" prefix. Oracle uses literal SQL followed by an explicit commit. Other
            // providers run the prepared cmd_UpdateDateAndRetries with new parameter values.
            trace(8, -1, "      dial  callque update id/guid=" + iDbIdx + "/" + guidThisCall + " nextActivateTime=" + dateNextActivateTime.ToString() + ", retriesLeft=" + iDialoutRetriesLeft + ", iRelatedPortNumber=" + iRelatedPortNumber);

            // The Oracle path uses three separate commands and does not use the parameters of
            // cmd_UpdateDateAndRetries.
            if (is_Oracle == true)
            {
                try
                {
                    string sSql = cmd_UpdateDateAndRetries.CommandText;    //default to simple "UPDATE callque SET RetriesLeft=@iDialoutRetriesLeft, ActivateTime=@dateActivateTimeNew WHERE ID=@iDbIdx" SQL statement
                    string sSql1 = "";
                    string sSql2 = "";

                    // An ID of 0 or -1 means the numeric key is unknown, for example when the
                    // insert could not read one back. The row is then matched by GUID, so with ID
                    // -1 both statements end in WHERE GUID='<guid>'.
                    if (iDbIdx == 0 || iDbIdx == -1)
                    {
                        //when ID is unknown, attempt to UPDATE with guid - just in case callman.exe was restarted and lost the reference to current item
                        sSql1 = "UPDATE callque SET " +
                            "RetriesLeft = " + iDialoutRetriesLeft.ToString() +
                            " WHERE GUID='" + guidThisCall.ToString() + "'";
                        sSql2 = "UPDATE callque SET " +
                            "ActivateTime = to_date('" + dateNextActivateTime.ToString("dd-MMM-yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "', 'dd-mon-yyyy hh24:mi:ss') " +
                            "WHERE GUID='" + guidThisCall.ToString() + "'";
                    }
                    else
                    {
                        // With a known ID, such as 42, both statements end in WHERE ID=42, and the
                        // GUID is ignored.
                        sSql1 = "UPDATE callque SET " +
                            "RetriesLeft = " + iDialoutRetriesLeft.ToString() +
                            " WHERE ID=" + iDbIdx.ToString();
                        sSql2 = "UPDATE callque SET " +
                            "ActivateTime = to_date('" + dateNextActivateTime.ToString("dd-MMM-yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "', 'dd-mon-yyyy hh24:mi:ss') " +
                            "WHERE ID=" + iDbIdx.ToString();
                    }

                    // The retries update and the activation-time update are separate statements,
                    // each run with its own ExecuteNonQuery.
                    cmd_UpdateDateRetries_Oracle_1.CommandText = sSql1;
                    cmd_UpdateDateRetries_Oracle_2.CommandText = sSql2;
                    // The explicit "commit" statement makes both updates permanent, since these
                    // commands run without a DbTransaction here.
                    cmd_UpdateDateRetries_Oracle_Commit.CommandText = "commit";

                    //for some reason ODP.net 12.1.0.2.0 for Oracle 10g does not work with single command "CommandText" 
                    //and needs to be split into a few commands, each executed with .ExecuteNonQuery()
                    //the following PASS:
                    trace(8, -1, "      dial  callque update id/guid oracle 1 sql: " + cmd_UpdateDateRetries_Oracle_1.CommandText);
                    cmd_UpdateDateRetries_Oracle_1.ExecuteNonQuery();
                    trace(8, -1, "      dial  callque update id/guid oracle 2 sql: " + cmd_UpdateDateRetries_Oracle_2.CommandText);
                    cmd_UpdateDateRetries_Oracle_2.ExecuteNonQuery();
                    trace(8, -1, "      dial  callque update id/guid oracle comit call");
                    // If either update throws, this commit is skipped and the error text is
                    // returned.
                    cmd_UpdateDateRetries_Oracle_Commit.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    LogExceptionError(0, "      DbOutDialQue_UpdateDateAndRetries_Oracle", ref ex);
                    // Returns the exception text, which the caller sees as a failure because it is
                    // non-empty.
                    return ex.ToString();
                }

                trace(8, -1, "      dial  callque oracle update " + iDbIdx + "/" + guidThisCall + " completed ok");
                return "";
            }   //after oracle 
            else
            {
                //execute per-thread UPDATE activation time, retries count and guid query rendered earlier or during PREPARE phase

                try
                {
                    // Only parameter values change per call; the command text and parameter set
                    // must already exist, or the indexer throws and this method returns the error.
                    cmd_UpdateDateAndRetries.Parameters["@dateActivateTimeNew"].Value = dateNextActivateTime;
                    cmd_UpdateDateAndRetries.Parameters["@iDbIdx"].Value = iDbIdx;
                    // The GUID is bound only for non-Oracle providers.
                    if (not_Oracle)
                    {
                        cmd_UpdateDateAndRetries.Parameters["@guid"].Value = guidThisCall;
                    }
                    cmd_UpdateDateAndRetries.Parameters["@iDialoutRetriesLeft"].Value = iDialoutRetriesLeft;
                }
                catch (Exception ex)
                {
                    LogExceptionError(0, "      DbOutDialQue_UpdateDateAndRetries Prepare to ExecuteNonQuery error.", ref ex);
                    // A failure while binding returns before anything is executed, so the row is
                    // left unchanged.
                    return ex.ToString();
                }

                //execute UPDATE activation time, retries count and guid
                try
                {
                    trace(8, -1, "      dial  cmd_UpdateDateAndRetries.ExecuteNonQuery call");
                    // No DbTransaction is set here, so the update takes effect according to the
                    // connection's own commit mode.
                    cmd_UpdateDateAndRetries.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    LogExceptionError(0, "      DbOutDialQue_UpdateDateAndRetries ExecuteNonQuery error.", ref ex);
                    trace(5, -1, "      ex    iDbIdx=" + iDbIdx + ", iDialoutRetriesLeft=" + iDialoutRetriesLeft + ", cmd_UpdateDateAndRetries.CommandText : " +
                        cmd_UpdateDateAndRetries.CommandText);
                    // The trace above records the key, the retries value and the SQL text to help
                    // match the failure to a row.
                    return ex.ToString();
                }

                trace(8, -1, "      dial  callque update " + iDbIdx + "/" + guidThisCall + " completed ok");
                return "";
            }
        }

        /// <summary>
        /// Appends the reader's rows to sb as a JSON array of objects, with lower-cased column
        /// names and every value as a quoted string. For example, two rows with ID and Name give
        /// [{"id":"1","name":"a"},{"id":"2","name":"b"}]. A null reader or one with no columns
        /// gives null, and a reader with columns but no rows gives [].
        /// </summary>
        private void WriteDataReaderToJson(ref StringBuilder sb, IDataReader reader)
        {
            // FieldCount 0 is treated like a null reader, so a command that returned no result set
            // is written as JSON null.
            if (reader == null || reader.FieldCount == 0)
            {
                sb.Append("null");
                return;
            }
            // Rows are consumed from the reader's current position, so the caller must not have
            // read rows it wants included.
            sb.Append("[");
            while (reader.Read())
            {
                // A row needs a leading comma only when the previous row's closing brace is the
                // last character. The first row follows "[", so it gets none.
                if (sb[sb.Length - 1] == '}')
                    sb.Append(",");
                sb.Append("{");
                //each row begins with '{', after a ',' from the row before

                for (int jj = 0; jj < reader.FieldCount; jj++)
                {
                    //insert JSON fieldname as "FieldName",
                    sb.Append("\"" + reader.GetName(jj).ToLowerInvariant() + "\":");

                    //insert quoted JSON value as "FieldValue"
                    sb.Append("\"" + Db_Json_EscapeString(reader[jj]) + "\"");
                    // A comma goes between fields but not after the last one, so each object stays
                    // valid JSON.
                    if (jj < reader.FieldCount - 1)
                    {
                        sb.Append(",");
                    }

                }
                sb.Append("}");
                //each row ends with '}'
            }
            // Closes the array even when no row was read, giving [].
            sb.Append("]");
        }

        //escapes a value for use inside a quoted JSON string
        private static string Db_Json_EscapeString(object objValue)
        {
            // A null or DBNull value becomes an empty string. Quotes and backslashes get a
            // backslash, and control characters are written as \uXXXX, so a newline is \u000a.
            StringBuilder sb = new StringBuilder();
            // Convert.ToString gives an empty string for null and DBNull.Value, so those loop zero
            // times.
            foreach (char c in Convert.ToString(objValue))
            {
                if (c == '"' || c == '\\')
                    sb.Append('\\').Append(c);
                else if (c < ' ')
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
                else
                    sb.Append(c);
            }
            // The result has no surrounding quotes; WriteDataReaderToJson adds them.
            return sb.ToString();
        }

        //escapes a value for use inside a quoted Oracle string literal
        private static string Db_Oracle_QuoteLiteral(object objValue)
        {
            // Null becomes an empty string, so the caller's '' pair yields an empty Oracle
            // literal.
            string sValue = objValue == null ? "" : objValue.ToString();
            // Doubling each single quote keeps the value inside one literal: it's becomes it''s.
            // The caller must still wrap the result in single quotes, as the Oracle INSERT above
            // does.
            return sValue.Replace("'", "''");
        }
    }
}
