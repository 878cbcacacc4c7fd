/*
 * Runs the dialer's database work against one shared connection, conn_Main. It inserts one
 * outbound call definition per destination number, runs free-form SQL that returns nothing, a
 * single value, a flat list of strings or JSON, and empties the queue and call-track tables. Each
 * method that reaches the database first takes mutex_database_access with the shared timeout, so
 * these operations run one at a time. The mutex is released in a finally block only when it was
 * obtained. Oracle connections get literal SQL text built here. The other path uses commands
 * prepared by Db_Insert_PrepareCmdParams and written per row by Db_Insert_callqueAndPortList. The
 * insert, non-query and delete methods return an empty string on success and an ERROR text for the
 * failures they report; the query methods return the data itself.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text;
using System.Threading;

using System.Data.SqlClient;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;

using vgServicesInterfaces;

namespace welvaza.vgDb
{
    public partial class vgDb_ProviderInvariant
    {
        //--------------------------------------------------------------------------------------------------------
        public string Db_Insert_List(clsDialerDb_OutCallData oOutCallData, List<clsFullTelNbr> listDestDetailsToDial)
        {
            // Declared outside the try so the finally block knows whether this call owns the
            // mutex. ReleaseMutex on a mutex the thread does not own throws, so it must only be
            // called when this flag is true.
            bool bListMutexHeld = false;
            // The stopwatch starts only once the mutex is held, so the elapsed time traced in
            // finally excludes the wait. An early return logs 0 ms.
            Stopwatch sw = new Stopwatch();
            try
            {
                trace(8, 0, "      db    api_start Db_Insert_List");

                try
                {
                    // WaitOne returns false when the timeout expires; the check below then returns
                    // an ERROR text without touching the database.
                    bListMutexHeld = mutex_database_access.WaitOne(mtx_database_access_WaitOne_Timeout);
                }
                catch (AbandonedMutexException)
                {
                    // A previous worker thread was killed while holding this mutex.
                    // Treat it as acquired so this database operation can proceed.
                    trace(8, 0, "WARN  db    api_proceeding mtx_database_access AbandonedMutexException - treat as acquired");
                    bListMutexHeld = true;
                }
                if (!bListMutexHeld)
                {
                    trace(8, 0, "      db    api_proceeding Db_Insert_List mtx_database_access could not be acquired");
                    return "ERROR: mtx_database_access not acquired in Db_Insert_List";
                }
                trace(8, 0, "      db    api_proceeding Db_Insert_List");
                sw.Start();

                // This shared counter restarts at 0 for each list. It counts only rows actually
                // written and feeds InsertListProgress and InsertListCompleted.
                iBulkInsert_InsertCounter = 0;

                DbTransaction transaction;
                // One transaction spans every destination in the list. An exception on any row
                // rolls back all rows this call has written so far.
                transaction = conn_Main.BeginTransaction();
                // A fresh command is created from conn_Main on every call. On the non-Oracle path
                // it is handed by ref to Db_Insert_PrepareCmdParams to be filled in.
                cmd_ListInsert = conn_Main.CreateCommand();

                if (is_Oracle)
                {
                    try
                    {
                        //-------------------------------------------------------------------------
                        #region callque_oracle_insert

                        // create insert sql based on the oOutCall parameters
                        string sql_A = "INSERT INTO callque (GUID, PhoneNumber, PhoneNumberPrefix, ActivateTime, TimeStart_Mon, TimeStart_Tue, TimeStart_Wed, TimeStart_Thu, TimeStart_Fri, TimeStart_Sat, TimeStart_Sun, TimeStop_Mon, TimeStop_Tue, TimeStop_Wed, TimeStop_Thu, TimeStop_Fri, TimeStop_Sat, TimeStop_Sun, CampaignName, Scheduler, Priority, OnAnswerLive, OnAnswerMachine, OnAnswerFax, OnNotAnswered, OnRetriesExhausted, AnswerTimeout, RetriesLeft, RetriesDelay,  RV, CallOptions, EscalationCalls) VALUES (";
                        // sql_C holds every value after the phone-number columns and is identical
                        // for all destinations, so it is built once. The activation time is
                        // formatted with the invariant culture so the month abbreviation does not
                        // follow the thread culture. Each dial-window time becomes an HHMM integer
                        // through the "Hmm" format: 09:05 gives "905" and 905, 17:30 gives 1730,
                        // and 00:00 gives "000" and 0. String fields pass through
                        // Db_Oracle_QuoteLiteral before being wrapped in single quotes.
                        string sql_C = "to_date('" +
                                oOutCallData.datetimeActivation.ToString("dd-MMM-yyyy HH:mm:ss", CultureInfo.InvariantCulture) +
                                "', 'dd-mon-yyyy hh24:mi:ss'), " + Convert.ToInt32(oOutCallData.datetimeDialWindow_Mon_Start.ToString("Hmm")) +
                                ", " + Convert.ToInt32(oOutCallData.datetimeDialWindow_Tue_Start.ToString("Hmm"))
                                + ", " + Convert.ToInt32(oOutCallData.datetimeDialWindow_Wed_Start.ToString("Hmm"))
                                + ", " + Convert.ToInt32(oOutCallData.datetimeDialWindow_Thu_Start.ToString("Hmm"))
                                + ", " + Convert.ToInt32(oOutCallData.datetimeDialWindow_Fri_Start.ToString("Hmm"))
                                + ", " + Convert.ToInt32(oOutCallData.datetimeDialWindow_Sat_Start.ToString("Hmm"))
                                + ", " + Convert.ToInt32(oOutCallData.datetimeDialWindow_Sun_Start.ToString("Hmm"))
                                + ", " + Convert.ToInt32(oOutCallData.datetimeDialWindow_Mon_Stop.ToString("Hmm"))
                                + ", " + Convert.ToInt32(oOutCallData.datetimeDialWindow_Tue_Stop.ToString("Hmm"))
                                + ", " + Convert.ToInt32(oOutCallData.datetimeDialWindow_Wed_Stop.ToString("Hmm"))
                                + ", " + Convert.ToInt32(oOutCallData.datetimeDialWindow_Thu_Stop.ToString("Hmm"))
                                + ", " + Convert.ToInt32(oOutCallData.datetimeDialWindow_Fri_Stop.ToString("Hmm"))
                                + ", " + Convert.ToInt32(oOutCallData.datetimeDialWindow_Sat_Stop.ToString("Hmm"))
                                + ", " + Convert.ToInt32(oOutCallData.datetimeDialWindow_Sun_Stop.ToString("Hmm"))
                                + ", '" + Db_Oracle_QuoteLiteral(oOutCallData.strCampaignName) + "'"
                                + ", " + oOutCallData.iScheduler
                                + ", " + oOutCallData.iCallPriority
                                + ", '" + Db_Oracle_QuoteLiteral(oOutCallData.strOnAnswerLive) + "'"
                                + ", '" + Db_Oracle_QuoteLiteral(oOutCallData.strOnAnswerMachine) + "'"
                                + ", '" + Db_Oracle_QuoteLiteral(oOutCallData.strOnAnswerFax) + "'"
                                + ", '" + Db_Oracle_QuoteLiteral(oOutCallData.strScriptOnNotAnswered) + "'"
                                + ", '" + Db_Oracle_QuoteLiteral(oOutCallData.strScriptOnRetriesExhausted) + "'"
                                + ", " + oOutCallData.iAnswerTimeout
                                + ", " + oOutCallData.iRetriesCount
                                + ", " + oOutCallData.iRetriesDelay
                                + ", '" + Db_Oracle_QuoteLiteral(oOutCallData.sOutCallRVs) + "'"
                                + ", '" + Db_Oracle_QuoteLiteral(oOutCallData.strCallOptions) + "'"
                                + ", '" + Db_Oracle_QuoteLiteral(oOutCallData.strEscalationCalls) + "'"
                                + ")"
                                ;

                        trace(10, 0, "      dial  Db_Insert_List oracle sql_A [" + sql_A + "] ");
                        trace(10, 0, "      dial  Db_Insert_List oracle sql_C [" + sql_C + "] ");

                        // The destination count is stored in the shared field before any row is
                        // written.
                        iListLoad_ListItemsCount = listDestDetailsToDial.Count;

                        // A command run on a connection with an open local transaction has to
                        // carry that transaction.
                        cmd_ListInsert.Transaction = transaction;

                        foreach (clsFullTelNbr oDest in listDestDetailsToDial)
                        {
                            // Each destination gets a new GUID. Its values fill the first three
                            // columns of sql_A in order: sMid goes into PhoneNumber and sPrefix
                            // into PhoneNumberPrefix. sql_C then continues with ActivateTime,
                            // giving 32 values for the 32 listed columns.
                            string sql_GUID_MID_PREF = "'" + System.Guid.NewGuid().ToString() + "', '" + Db_Oracle_QuoteLiteral(oDest.sMid) + "', '" + Db_Oracle_QuoteLiteral(oDest.sPrefix) + "', ";
                            string sql = sql_A + sql_GUID_MID_PREF + sql_C;

                            trace(10, 0, "      dial  Db_Insert_List oracle sql [" + sql + "] ");
                            cmd_ListInsert.CommandText = sql;
                            // An exception from any row jumps to the catch below, which rolls back
                            // the whole list.
                            cmd_ListInsert.ExecuteNonQuery();
                            iBulkInsert_InsertCounter = iBulkInsert_InsertCounter + 1;
                            // Progress is reported on every hundredth row. For 250 destinations it
                            // fires at 100 and 200, and the completion call then reports 250.
                            if ((iBulkInsert_InsertCounter % 100) == 0)
                            {
                                InsertListProgress(iBulkInsert_InsertCounter, 0);
                            }

                        }

                        // A single commit after the loop makes the whole list visible at once.
                        transaction.Commit();
                        trace(5, 0, "      dial  Db_Insert_List commit returned");
                        InsertListCompleted(iBulkInsert_InsertCounter, 0);

                        #endregion callque_oracle_insert
                        //-------------------------------------------------------------------------
                    }
                    catch (Exception ex)
                    {
                        LogExceptionError(0, "      Db_Insert_List", ref ex);
                        // Rollback comes after logging, and the exception message is returned
                        // behind the "ERROR:" prefix.
                        transaction.Rollback();
                        return "ERROR:" + ex.Message;
                    }
                    // The Oracle branch always ends here and never reaches the prepared-command
                    // path below.
                    return "";
                }


                try
                {
                    // Fills the callque, porttouse and calltrack commands from oOutCallData. A
                    // non-empty result aborts before any row is written, and the transaction is
                    // rolled back.
                    string sErrorOut = Db_Insert_PrepareCmdParams(ref cmd_ListInsert, ref cmd_PortSelectList_Insert, ref cmd_CallTrack_Insert, oOutCallData);

                    if (!String.IsNullOrEmpty(sErrorOut))
                    {
                        transaction.Rollback();
                        return sErrorOut;
                    }

                    iListLoad_ListItemsCount = listDestDetailsToDial.Count;

                    cmd_ListInsert.Transaction = transaction;
                    cmd_PortSelectList_Insert.Transaction = transaction;
                    // Preparation can leave the calltrack command null, so it is bound to the
                    // transaction only when present.
                    if (cmd_CallTrack_Insert != null)
                        cmd_CallTrack_Insert.Transaction = transaction;

                    trace(5, 0, "      dial  Db_Insert_List cmd callque   [" + cmd_ListInsert.CommandText + "] ");
                    trace(5, 0, "      dial  Db_Insert_List cmd porttouse [" + cmd_PortSelectList_Insert.CommandText + "] ");

                    foreach (clsFullTelNbr oDest in listDestDetailsToDial)
                    {
                        // Writes one destination through the prepared commands, using the list's
                        // port selection. The transaction is passed by ref, so the commit or
                        // rollback below acts on whatever object the callee leaves in the
                        // variable.
                        string sErrorInform = Db_Insert_callqueAndPortList(ref cmd_ListInsert, ref cmd_PortSelectList_Insert, ref cmd_CallTrack_Insert,
                                             oDest, oOutCallData.strPortSelection, ref transaction);
                        trace(5, 0, "      dial  Db_Insert_List Db_Insert_callqueAndPortList returned");

                        // A returned error text does not stop the loop. That destination is only
                        // left out of the count, and the remaining rows are still committed.
                        if (String.IsNullOrEmpty(sErrorInform))
                            iBulkInsert_InsertCounter = iBulkInsert_InsertCounter + 1;
                        else
                            trace(5, 0, "WARN  not counted as inserted as " + sErrorInform);

                        // The success check stops a repeated progress call. If a row fails while
                        // the counter already stands at 100, the counter stays at 100 and the
                        // modulo test alone would report 100 a second time.
                        if (String.IsNullOrEmpty(sErrorInform) && (iBulkInsert_InsertCounter % 100) == 0)
                        {
                            InsertListProgress(iBulkInsert_InsertCounter, 0);
                        }

                    }

                    trace(5, 0, "      dial  Db_Insert_List commit call");
                    // Commits every row that was written without an exception, including rows
                    // after destinations that returned an error text.
                    transaction.Commit();
                    trace(5, 0, "      dial  Db_Insert_List commit returned");
                    InsertListCompleted(iBulkInsert_InsertCounter, 0);

                    return "";
                }
                catch (Exception ex)
                {
                    LogExceptionError(0, "      Db_Insert_List", ref ex);
                    // Unlike returned error texts, a thrown exception discards the whole list.
                    transaction.Rollback();
                    return "ERROR:" + ex.Message;
                }
            }
            catch (Exception ex)
            {
                // Catches exceptions raised outside the inner blocks, such as from
                // BeginTransaction or CreateCommand. It logs at level -1 and returns an empty
                // string.
                LogExceptionError(-1, "Db_Insert_List_CatchAll", ref ex);
                return "";
            }
            finally
            {
                sw.Stop();
                trace(11, 0, "      db    api_completed Db_Insert_List elapsed: " + sw.ElapsedMilliseconds);
                try
                {
                    // Runs on every exit path, including the early return when the mutex timed
                    // out, in which case nothing is released.
                    if (bListMutexHeld)
                        mutex_database_access.ReleaseMutex();
                }
                catch (Exception ex)
                {
                    LogExceptionError(-1, "Db_Insert_List_ReleaseMutex", ref ex);
                }
            }
        }

        //-------------------------------------------------------------------------------------------------------
        public string Db_RunSql_ExecuteNonQuery(string sSql, string sOptions)
        {
            bool bSqlMutexHeld = false;
            Stopwatch sw = new Stopwatch();
            try
            {
                trace(8, 0, "      db    api_start Db_RunSql_ExecuteNonQuery");

                // The null-connection check comes before the mutex, so this exit takes no lock and
                // returns the same empty string as a successful run.
                if (conn_Main == null)
                {
                    trace(8, 0, "NOTE  db    Db_RunSql_ExecuteNonQuery exit as conn_Main == null sql=" + sSql);
                    return "";
                }

                try
                {
                    bSqlMutexHeld = mutex_database_access.WaitOne(mtx_database_access_WaitOne_Timeout);
                }
                catch (AbandonedMutexException)
                {
                    trace(8, 0, "WARN  db    api_proceeding mtx_database_access AbandonedMutexException - treat as acquired");
                    bSqlMutexHeld = true;
                }
                if (!bSqlMutexHeld)
                {
                    trace(8, 0, "      db    api_proceeding Db_RunSql_ExecuteNonQuery mtx_database_access could not be acquired");
                    return "ERROR: mtx_database_access not acquired in Db_RunSql_ExecuteNonQuery";
                }
                trace(8, 0, "      db    api_proceeding Db_RunSql_ExecuteNonQuery");
                sw.Start();
                using DbCommand cmd_run_sql = conn_Main.CreateCommand();
                // The using declaration disposes the command when control leaves the try block,
                // which is before the finally block releases the mutex. The command gets no
                // transaction object.
                cmd_run_sql.CommandText = sSql;

                trace(7, -1, "      db    Db_RunSql_ExecuteNonQuery call: " + sSql);
                // The affected-row count is not used; success is signalled only by reaching the
                // empty-string return below.
                cmd_run_sql.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                LogExceptionError(0, "Db_RunSql_ExecuteNonQuery_CatchAll", ref ex);
                return "ERROR:" + ex.Message;
            }
            finally
            {
                sw.Stop();
                string sStopwatchRecord = "      db    api_completed Db_RunSql_ExecuteNonQuery elapsed: " + sw.ElapsedMilliseconds;
                // Slow calls are tagged for log searches. 150 ms gets STOPWATCH_100 only, 50 ms
                // gets STOPWATCH_20, and exactly 20 ms gets no tag.
                if (sw.ElapsedMilliseconds > 100) sStopwatchRecord += " STOPWATCH_100";
                else if (sw.ElapsedMilliseconds > 20) sStopwatchRecord += " STOPWATCH_20";
                trace(11, 0, sStopwatchRecord);
                try
                {
                    if (bSqlMutexHeld)
                        mutex_database_access.ReleaseMutex();
                }
                catch (Exception ex)
                {
                    LogExceptionError(-1, "Db_RunSql_ExecuteNonQuery_ReleaseMutex", ref ex);
                }
            }

            // Reached only when the statement ran without an exception.
            return "";
        }

        //-------------------------------------------------------------------------------------------------------
        public string Db_RunSql_ExecuteScalar(string sSql, string sOptions)
        {
            bool bSqlMutexHeld = false;
            Stopwatch sw = new Stopwatch();
            try
            {
                trace(8, 0, "      db    api_start Db_RunSql_ExecuteScalar");
                try
                {
                    // Unlike the non-query and list-reader methods, this method has no
                    // null-connection check before taking the mutex.
                    bSqlMutexHeld = mutex_database_access.WaitOne(mtx_database_access_WaitOne_Timeout);
                }
                catch (AbandonedMutexException)
                {
                    trace(8, 0, "WARN  db    api_proceeding mtx_database_access AbandonedMutexException - treat as acquired");
                    bSqlMutexHeld = true;
                }
                if (!bSqlMutexHeld)
                {
                    trace(8, 0, "      db    api_proceeding Db_RunSql_ExecuteScalar mtx_database_access could not be acquired");
                    return "ERROR: mtx_database_access not acquired in Db_RunSql_ExecuteScalar";
                }
                trace(8, 0, "      db    api_proceeding Db_RunSql_ExecuteScalar");
                sw.Start();

                using DbCommand dCmd = conn_Main.CreateCommand();

                dCmd.CommandText = sSql;

                trace(7, -1, "      db    sql scalar: " + sSql);

                // Returns the first column of the first row as text, and a DBNull value renders as
                // an empty string. With no row, ExecuteScalar gives null and ToString throws,
                // which leads through the catch block to the empty string below.
                return dCmd.ExecuteScalar().ToString();

            }
            catch (Exception ex)
            {
                LogExceptionError(0, "Db_RunSql_ExecuteScalar_CatchAll", ref ex);
            }
            finally
            {
                sw.Stop();
                string sStopwatchRecord = "      db    api_completed Db_RunSql_ExecuteScalar elapsed: " + sw.ElapsedMilliseconds;
                if (sw.ElapsedMilliseconds > 100) sStopwatchRecord += " STOPWATCH_100";
                else if (sw.ElapsedMilliseconds > 20) sStopwatchRecord += " STOPWATCH_20";
                trace(11, 0, sStopwatchRecord);
                try
                {
                    if (bSqlMutexHeld)
                        mutex_database_access.ReleaseMutex();
                }
                catch (Exception ex)
                {
                    LogExceptionError(-1, "Db_RunSql_ExecuteScalarReleaseMutex", ref ex);
                }
            }
            // Reached only after an exception has been logged.
            return "";
        }


        //-------------------------------------------------------------------------------------------------------
        public string Db_RunSql_ExecuteReader_ReturnListString(string sSql, string sOptions, ref List<string> slistRetrievedData)
        {
            Stopwatch sw = new Stopwatch();
            bool bSqlMutexHeld = false;
            try
            {
                trace(8, 0, "      db    api_start Db_RunSql_ExecuteReader_ReturnListString ");

                // As in the non-query method, a missing connection returns an empty string before
                // any lock is taken.
                if (conn_Main == null)
                {
                    trace(7, -1, "      db    Db_RunSql_ExecuteReader_ReturnListString exit as conn_Main is null");
                    return "";
                }

                try
                {
                    bSqlMutexHeld = mutex_database_access.WaitOne(mtx_database_access_WaitOne_Timeout);
                }
                catch (AbandonedMutexException)
                {
                    trace(8, 0, "WARN  db    api_proceeding mtx_database_access AbandonedMutexException - treat as acquired");
                    bSqlMutexHeld = true;
                }
                if (!bSqlMutexHeld)
                {
                    trace(8, 0, "      db    api_proceeding Db_RunSql_ExecuteReader_ReturnListString mtx_database_access could not be acquired");
                    return "ERROR: mtx_database_access not acquired in Db_RunSql_ExecuteReader_ReturnListString";
                }
                
                trace(8, 0, "      db    api_proceeding Db_RunSql_ExecuteReader_ReturnListString ");
                sw.Start();
                using DbCommand dCmd = conn_Main.CreateCommand();

                dCmd.CommandText = sSql;

                trace(7, -1, "      db    sql reader: " + sSql);

                // The reader is disposed before the command, and both are disposed before the
                // mutex is released in finally.
                using (DbDataReader dr_runsql_liststring = dCmd.ExecuteReader())
                {
                    if (dr_runsql_liststring == null)
                        trace(1, -1, "ERROR db    Db_RunSql_ExecuteReader_ReturnListString dr_runsql_liststring=null");
                    else
                    {
                        // A query with no rows leaves the caller's list untouched and still
                        // returns an empty string.
                        if (dr_runsql_liststring.HasRows)
                        {
                            while (dr_runsql_liststring.Read())
                            {
                                // Fields are flattened row by row into one list. Two rows of three
                                // columns give six entries: row 1 columns 1 to 3, then row 2
                                // columns 1 to 3. Callers must know the column count to regroup
                                // them.
                                for (int iFieldNo = 0; iFieldNo < dr_runsql_liststring.FieldCount; iFieldNo++)
                                {
                                    // Entries are appended to whatever the list already holds; the
                                    // list is never cleared here. A DBNull field is added as an
                                    // empty string.
                                    slistRetrievedData.Add(dr_runsql_liststring[iFieldNo].ToString());
                                }
                            }
                        }
                    }
                }

                // Success returns an empty string; the data travels only through the ref list.
                return "";
            }
            catch (Exception ex)
            {
                LogExceptionError(0, "Db_RunSql_ExecuteReader_ReturnListString_CatchAll", ref ex);
            }
            finally
            {
                sw.Stop();
                string sStopwatchRecord = "      db    api_completed Db_RunSql_ExecuteReader_ReturnListString elapsed: " + sw.ElapsedMilliseconds;
                if (sw.ElapsedMilliseconds > 100) sStopwatchRecord += " STOPWATCH_100";
                else if (sw.ElapsedMilliseconds > 20) sStopwatchRecord += " STOPWATCH_20";
                trace(11, 0, sStopwatchRecord);
                try
                {
                    if (bSqlMutexHeld)
                        mutex_database_access.ReleaseMutex();
                }
                catch (Exception ex)
                {
                    LogExceptionError(-1, "Db_RunSql_ExecuteReader_ReturnListString_ReleaseMutex", ref ex);
                }
            }
            // Reached only after a caught exception. Rows read before the failure remain in the
            // caller's list.
            return "error";
        }


        //-------------------------------------------------------------------------------------------
        public string Db_RunSql_ExecuteReader_Json(string sSql, string sOptions)
        {
            Stopwatch sw = new Stopwatch();
            bool bSqlMutexHeld = false;
            try
            {
                trace(8, 0, "      db    api_start Db_RunSql_ExecuteReader_Json");

                try
                {
                    bSqlMutexHeld = mutex_database_access.WaitOne(mtx_database_access_WaitOne_Timeout);
                }
                catch (AbandonedMutexException)
                {
                    trace(8, 0, "WARN  db    api_proceeding mtx_database_access AbandonedMutexException - treat as acquired");
                    bSqlMutexHeld = true;
                }
                if (!bSqlMutexHeld)
                {
                    trace(8, 0, "      db    api_proceeding Db_RunSql_ExecuteReader_Json mtx_database_access could not be acquired");
                    return "ERROR: mtx_database_access not acquired in Db_RunSql_ExecuteReader_Json";
                }
                trace(8, 0, "      db    api_proceeding Db_RunSql_ExecuteReader_Json");
                sw.Start();
                using DbCommand dCmd = conn_Main.CreateCommand();
                // Stays empty when the query returns no rows, so a caller receives "" for an empty
                // result.
                string sJsonOut = "";

                dCmd.CommandText = sSql;
                trace(7, -1, "      db    Db_RunSql ExecuteReaderJson call: " + sSql);

                using (DbDataReader dr_runsql_json = dCmd.ExecuteReader())
                {
                    if (dr_runsql_json == null)
                        trace(1, -1, "ERROR db    Db_RunSql ExecuteReaderJson dr_runsql_json==null");
                    else
                    {
                        trace(7, -1, "      db    Db_RunSql ExecuteReaderJson returned: dr_runsql_json HasRows=" + dr_runsql_json.HasRows.ToString());

                        if (dr_runsql_json.HasRows)
                        {
                            StringBuilder s = new StringBuilder();
                            // WriteDataReaderToJson consumes the reader and writes the rows into
                            // the builder; the JSON layout is decided there.
                            WriteDataReaderToJson(ref s, dr_runsql_json);
                            sJsonOut = s.ToString();
                            trace(7, -1, "      db    Db_RunSql ExecuteReaderJson sJsonOut=" + sJsonOut);
                        }
                        else
                        {
                            trace(15, -1, "      dial  Db_RunSql ExecuteReaderJson bWeHaveDataToRead = false");
                        }
                    }
                }
                // Success returns the JSON text, or an empty string for no rows.
                return sJsonOut;
            }
            catch (Exception ex)
            {
                LogExceptionError(0, "Db_RunSql_ExecuteReader_Json_CatchAll", ref ex);
            }
            finally
            {
                sw.Stop();
                string sStopwatchRecord = "      db    api_completed Db_RunSql_ExecuteReader_Json elapsed: " + sw.ElapsedMilliseconds;
                if (sw.ElapsedMilliseconds > 100) sStopwatchRecord += " STOPWATCH_100";
                else if (sw.ElapsedMilliseconds > 20) sStopwatchRecord += " STOPWATCH_20";
                trace(11, 0, sStopwatchRecord);
                try
                {
                    if (bSqlMutexHeld)
                        mutex_database_access.ReleaseMutex();
                }
                catch (Exception ex)
                {
                    LogExceptionError(-1, "Db_RunSql_ExecuteReader_Json-ReleaseMutex", ref ex);
                }
            }

            // Reached only after a caught exception, so callers can tell it apart from an empty
            // result.
            return "error";
        }

        //-------------------------------------------------------------------------------------------
        public string Db_Delete_All_Queue()
        {
            // Unlike the other methods, this delete is not timed.
            bool bSqlMutexHeld = false;
            try
            {
                trace(8, 0, "      db    api_start Db_Delete_All_Queue");

                try
                {
                    bSqlMutexHeld = mutex_database_access.WaitOne(mtx_database_access_WaitOne_Timeout);
                }
                catch (AbandonedMutexException)
                {
                    trace(8, 0, "WARN  db    api_proceeding mtx_database_access AbandonedMutexException - treat as acquired");
                    bSqlMutexHeld = true;
                }
                if (!bSqlMutexHeld)
                {
                    trace(8, 0, "      db    api_proceeding Db_Delete_All_Queue mtx_database_access could not be acquired");
                    return "ERROR: mtx_database_access not acquired in Db_Delete_All_Queue";
                }
                trace(8, 0, "      db    api_proceeding Db_Delete_All_Queue");

                // Reuses the existing cmd_DeleteAll_Queue command and only replaces its text. On
                // Oracle only callque is emptied. The other path sends a two-statement batch that
                // also empties porttouse.
                if (is_Oracle)
                    cmd_DeleteAll_Queue.CommandText = "DELETE FROM callque";
                else
                    cmd_DeleteAll_Queue.CommandText = "DELETE FROM callque; DELETE FROM porttouse;";

                // No transaction object is used here, so the delete stands on its own.
                cmd_DeleteAll_Queue.ExecuteNonQuery();

                if (is_Oracle)
                {
                    try
                    {
                        // On Oracle the delete is followed by cmd_Delete_Commit. A failure of that
                        // command is only logged and traced, and the method still returns an empty
                        // string.
                        cmd_Delete_Commit.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        LogExceptionError(0, "      cmd_Delete_Commit ExecuteNonQuery error.", ref ex);
                        trace(8, -1, "      ex    cmd_Delete_Commit.CommandText=" + cmd_Delete_Commit.CommandText);
                    }
                }

                trace(5, -1, "      dial  Db_Delete_All_Queue end");
            }
            catch (Exception ex)
            {
                LogExceptionError(0, "Db_Delete_All_Queue_CatchAll", ref ex);
                return "ERROR:" + ex.Message;
            }
            finally
            {
                trace(8, 0, "      db    api_completed Db_Delete_All_Queue");
                try
                {
                    if (bSqlMutexHeld)
                        mutex_database_access.ReleaseMutex();
                }
                catch (Exception ex)
                {
                    LogExceptionError(-1, "Db_Delete_All_Queue-ReleaseMutex", ref ex);
                }
            }

            // Success, including the Oracle case where the follow-up commit command failed.
            return "";
        }

        //-------------------------------------------------------------------------------------------
        public string Db_Delete_All_CallTrack()
        {
            // Follows the same lock, delete and Oracle commit sequence as Db_Delete_All_Queue,
            // applied to calltrack.
            bool bSqlMutexHeld = false;
            try
            {
                trace(8, 0, "      db    api_start Db_Delete_All_CallTrack");

                try
                {
                    bSqlMutexHeld = mutex_database_access.WaitOne(mtx_database_access_WaitOne_Timeout);
                }
                catch (AbandonedMutexException)
                {
                    trace(8, 0, "WARN  db    api_proceeding mtx_database_access AbandonedMutexException - treat as acquired");
                    bSqlMutexHeld = true;
                }
                if (!bSqlMutexHeld)
                {
                    trace(8, 0, "      db    api_proceeding Db_Delete_All_CallTrack mtx_database_access could not be acquired");
                    return "ERROR: mtx_database_access not acquired in Db_Delete_All_CallTrack";
                }
                trace(8, 0, "     db    api_proceeding  Db_Delete_All_CallTrack");

                // Both branches clear the same single table; only the trailing semicolon differs.
                if (is_Oracle)
                    cmd_DeleteAll_CallTrack.CommandText = "DELETE FROM calltrack";
                else
                    cmd_DeleteAll_CallTrack.CommandText = "DELETE FROM calltrack;";

                cmd_DeleteAll_CallTrack.ExecuteNonQuery();

                if (is_Oracle)
                {
                    try
                    {
                        // A failure of the follow-up commit command is logged here and does not
                        // change the return value.
                        cmd_Delete_Commit.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        LogExceptionError(0, "      cmd_Delete_Commit ExecuteNonQuery error.", ref ex);
                        trace(8, -1, "      ex    cmd_Delete_Commit.CommandText=" + cmd_Delete_Commit.CommandText);
                    }
                }

                trace(5, -1, "      dial  Db_Delete_All_CallTrack end");
            }
            catch (Exception ex)
            {
                LogExceptionError(0, "      Db_Delete_All_CallTrack ExecuteNonQuery error.", ref ex);
                return "ERROR:" + ex.Message;
            }
            finally
            {
                trace(8, 0, "      db    api_completed Db_Delete_All_CallTrack");
                try
                {
                    if (bSqlMutexHeld)
                        mutex_database_access.ReleaseMutex();
                }
                catch (Exception ex)
                {
                    LogExceptionError(-1, "Db_Delete_All_CallTrack-ReleaseMutex", ref ex);
                }
            }

            // Returned after a completed delete; a failure raised by the delete itself is returned
            // as an ERROR text from the catch above.
            return "";
        }

    }

}
