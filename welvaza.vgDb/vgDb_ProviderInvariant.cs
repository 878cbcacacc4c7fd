/*
 * Connects the outbound-dial queue to a database through an ADO.NET provider factory and
 * serialises access to it with a named OS mutex. Db_LoadConfig must run first: it reads the
 * provider, database name, connect string and SQL fragments from conf\Config.xml into public
 * fields, resolves the port link field and opens or creates the mutex. Db_Open then picks a
 * factory, opens the shared conn_Main, creates the tables if a test fails and prepares commands.
 * Db_Close, Db_SelectCountFromCallQue and Db_FillDataSet each wait for the mutex and release it in
 * finally. Results come back as strings ("" for success, "ERROR..." otherwise) plus trace and
 * LogExceptionError events, which are invoked with no null check and so need subscribers.
 */
using System;
using System.IO;
using System.Threading;

using System.Data;
using System.Data.Common;
using System.Xml;
using System.Reflection;

// DTO for IPC with DB queue
using vgServicesInterfaces;

using System.Diagnostics;



namespace welvaza.vgDb
{
    public partial class vgDb_ProviderInvariant
    {

        /// <summary>
        /// Resolved by Db_Open, either as a file path for System.Data.SQLite or as a plain name for
        /// other providers, and substituted for the $DATABASE and $RV_DATABASE tokens in the
        /// connect string.
        /// </summary>
        public string sDbName;

        // invoking internal class
        private DbProviderFactory dbfactory;
        /// <summary>
        /// The single shared connection for this instance. Db_Open opens it and replaces it once
        /// after creating tables. Db_Close closes it, disposes it and sets it to null.
        /// Db_FillDataSet checks it for null before taking the mutex.
        /// </summary>
        private DbConnection conn_Main;

        // the process queue for DB work
        protected CProcessingQueue<vgServicesInterfaces.zDialerDb_DbCmdParams> processQueue;

        // events ------------

        // called when inserting lists
        public event InsertListProgress_Delegate InsertListProgress;

        public event InsertListCompleted_Delegate InsertListCompleted;

        // Called when a next call is retrieved
        public event NextCallForLineRetrieved_Delegate FindCallCompleted;


        
        /// <summary>
        /// Passed to DbProviderFactories.GetFactory in Db_Open. When it is still empty at that
        /// point, Db_Open switches to System.Data.SQLite defaults and also overrides the link field
        /// and the connect string.
        /// </summary>
        public string zConfigXml_sDialer_OutDialQue_sProviderInvariantName;

        /// <summary>
        /// Set together with not_Oracle as an opposite pair, either by Db_LoadConfig or by the
        /// defaults in Db_Open. Until one of those runs, both are false.
        /// </summary>
        public bool is_Oracle;
        /// <summary>
        /// Read before building SQL text: when true, a trailing semicolon is appended to the
        /// statement, as in Db_SelectCountFromCallQue.
        /// </summary>
        public bool not_Oracle;  

        /// <summary>
        /// Empty means "vgDb" for non-SQLite providers, or data\vgDb.db under the base directory
        /// for SQLite.
        /// </summary>
        public string zConfigXml_sDialer_OutDialQue_sDatabaseName;
        /// <summary>
        /// May contain $DATABASE or $RV_DATABASE; Db_Open replaces both tokens with sDbName before
        /// assigning the string. Only its length is ever traced, never its text.
        /// </summary>
        public string zConfigXml_sDialer_OutDialQue_ConnectString;
        public string zConfigXml_sDialer_OutDialQue_SqlPrefix;               //  /VoiceGuideConfig/Dialer/OutDialQue_SqlPrefix ADODB_Default OutDialQue_SqlPrefix mode="All">REM</OutDialQue_SqlPrefix>
        public string zConfigXml_sDialer_OutDialQue_SqlSuffix;               //  /VoiceGuideConfig/Dialer/OutDialQue_SqlSuffix ADODB_Default OutDialQue_SqlSuffix mode="All">COMMIT;</OutDialQue_SqlSuffix>

        // config for which port number column field name used for queing
        public string zConfigXml_sDialer_OutDialQue_PortToUse_LinkField;
        /// <summary>
        /// Value of the lowercase config entry. It is used only when the capitalised entry is
        /// empty, and a message is logged whenever it is set.
        /// </summary>
        public string zConfigXml_sDialer_OutDialQue_PortToUseAllLowercase_LinkField;
        /// <summary>
        /// Value of the capitalised config entry. When non-empty, it takes precedence over the
        /// lowercase spelling.
        /// </summary>
        public string zConfigXml_sDialer_OutDialQue_PortToUseCaptilised_LinkField;


        public string zConfigXml_sDialer_OutDialQue_SQL_EscapeChar_Quote;                    //  /VoiceGuideConfig/Dialer/OutDialQue_SQL_EscapeChar_Quote ADODB_Default OutDialQue_SQL_EscapeChar_Quote mode="All">*QUOTE*</OutDialQue_SQL_EscapeChar_Quote>
        public string zConfigXml_sDialer_OutDialQue_SQL_EscapeChar_DblQuote;                 //  /VoiceGuideConfig/Dialer/OutDialQue_SQL_EscapeChar_DblQuote ADODB_Default OutDialQue_SQL_EscapeChar_DblQuote mode="All">*DBLQUOTE*</OutDialQue_SQL_EscapeChar_DblQuote>


        // sql segments to invoke. 
        // used to escape quotes and double-quotes before sql is sent to data-provider.  (sqlite.inet format sql text chokes otherwise)
        public string zConfigXml_sDialer_OutDialQue_Insert_CallQue_SQL_Mid;                                            //  /VoiceGuideConfig/Dialer/OutDialQue_Insert_CallQue_SQL_Mid
        public string zConfigXml_sDialer_OutDialQue_Insert_CallQue_SQL_End;                                            //  /VoiceGuideConfig/Dialer/OutDialQue_Insert_CallQue_SQL_End

        /// <summary>
        /// Column list used for callque selects. Its leading and trailing spaces let it be spliced
        /// between SELECT and FROM without extra padding. Db_LoadConfig builds it whether or not
        /// the config file was found.
        /// </summary>
        private string strSqlFieldSelectList;


        // stored procedures queries.
        private DbCommand cmd_ListInsert;

        private DbCommand cmd_CallTrack_Insert;
        private DbCommand cmd_CallTrack_Update;
        private DbCommand cmd_CallTrack_GetHistory_BasedOnID;
        private DbCommand cmd_CallTrack_GetHistory_BasedOnGUID;

        private DbCommand cmd_UpdateDateAndRetries;
        private DbCommand cmd_UpdateDateRetries_Oracle_1;
        private DbCommand cmd_UpdateDateRetries_Oracle_2;
        private DbCommand cmd_UpdateDateRetries_Oracle_Commit;

        private DbCommand cmd_FindNextCall_Stage1_AnyPort;
        private DbCommand cmd_FindNextCall_Stage1_SpecificPort;
        private DbCommand cmd_FindNextCall_Stage2_ID;
        private DbCommand cmd_FindNextCall_Stage2_GUID;
        private DbCommand cmd_FindNextCall_Stage2_StandardActivationCheck;

        private DbCommand cmd_DeleteOneCall;
        private DbCommand cmd_DeleteOneCall_Oracle_1;
        private DbCommand cmd_DeleteOneCall_Oracle_2;

        // delete all records
        private DbCommand cmd_DeleteAll_Queue;
        private DbCommand cmd_DeleteAll_CallTrack;

        // commit after delete
        private DbCommand cmd_Delete_Commit;

        // select a list of port madding rules
        private DbCommand cmd_PortSelectList_Insert;

        Guid guidRandomAtInit;


        int iListLoad_ListItemsCount = 0;


        public bool bCallTrack_Table_Exists = false;


        // flag for completion of db loading and init
        public bool bDatabaseInitCompleted = false;

        int iBulkInsert_InsertCounter = 0;

        /// <summary>
        /// Directory of the entry assembly with a trailing backslash. If that lookup throws, it
        /// stays null and the error is logged. The config file path itself is built from
        /// AppDomain.CurrentDomain.BaseDirectory, not from this field.
        /// </summary>
        string sAppPath;

        // ref: https://stackoverflow.com/guestions/3859637/single-instance-of-application-by-checking-a-mutex
        // actually this mutex should be per database. system-wide locking is safer (despite lock contention) until i get more time to design a more efficient mutex project node strategy
        private System.Threading.Mutex mutex_database_access;
        /// <summary>
        /// Because this is a named OS mutex, every process that opens the same name shares one lock
        /// with this instance.
        /// </summary>
        private const string mutex_db_name = "voiceguide_mutex_db_bf4cafa980ae";



        /// <summary>
        /// The iLevel values used here run from 1 (missing config file) up to 11 (API timing
        /// lines). iPortNum is -1 or 0 for messages that are not tied to a port.
        /// </summary>
        public delegate void LogTrace_Delegate( int iLevel , int iPortNum, string sMessage ); 
        public event LogTrace_Delegate trace;


        // called to log critical error message.
        public delegate void LogError_Delegate(int iPortNum, string sMessage); public event LogError_Delegate LogError;

        // called to log an exception and optional label. will output two lines in standard exception.toString pattern
        public delegate void LogExceptionError_Delegate(int iPortNum, string sMessage, ref System.Exception ex );    public event LogExceptionError_Delegate LogExceptionError;

        // called to log current process info
        public delegate void TraceCurrentProcessInfo_Delegate(int iLevel); public event TraceCurrentProcessInfo_Delegate TraceCurrentProcessInfo;



        /// <summary>
        /// Milliseconds each API entry waits for the mutex. When the wait times out, Db_Open,
        /// Db_Close and Db_FillDataSet return an error string and Db_SelectCountFromCallQue returns
        /// 0.
        /// </summary>
        private int mtx_database_access_WaitOne_Timeout = 2000;


        /// <summary>
        /// Sets the config strings to "" so that the later Length, Contains and Replace calls in
        /// Db_LoadConfig and Db_Open work on strings even when no config file is read. The
        /// escape-char and the two link-field spelling fields are not set here.
        /// </summary>
        public vgDb_ProviderInvariant()
        {
            // startup the queue consumer thread
            this.processQueue = new CProcessingQueue<vgServicesInterfaces.zDialerDb_DbCmdParams>();
            // Queued zDialerDb_DbCmdParams items are handed to DbProcessQueue_DoQueuedWork.
            // Exceptions raised while processing go to DbProcessQueue_Callback_OnWorkException.
            this.processQueue.event_DoWork += new CProcessingQueue<vgServicesInterfaces.zDialerDb_DbCmdParams>.delegate_DoWork(this.DbProcessQueue_DoQueuedWork);
            this.processQueue.event_WorkException += new CProcessingQueue<vgServicesInterfaces.zDialerDb_DbCmdParams>.delegate_WorkException(this.DbProcessQueue_Callback_OnWorkException);


            zConfigXml_sDialer_OutDialQue_sProviderInvariantName = "";
            zConfigXml_sDialer_OutDialQue_sDatabaseName = "";
            zConfigXml_sDialer_OutDialQue_ConnectString = "";
            zConfigXml_sDialer_OutDialQue_SqlPrefix = "";
            zConfigXml_sDialer_OutDialQue_SqlSuffix = "";
            zConfigXml_sDialer_OutDialQue_Insert_CallQue_SQL_Mid = "";
            zConfigXml_sDialer_OutDialQue_Insert_CallQue_SQL_End = "";
            zConfigXml_sDialer_OutDialQue_PortToUse_LinkField = "";
        }


        /// <summary>
        /// Stops the processing queue at finalization. Db_Close also stops it, so
        /// StopProcessingQueue can be called twice on the same queue.
        /// </summary>
        ~vgDb_ProviderInvariant()
        {
            this.processQueue.StopProcessingQueue();
        }

        /// <summary>
        /// Always returns "". Every failure is only logged, and each later step still runs. The
        /// order is: entry-assembly path, XML load, Dialer node fields, link-field resolution,
        /// provider mode, defaults, select list, then the mutex. The mutex step must succeed before
        /// any API method can lock.
        /// </summary>
        public string Db_LoadConfig()
        {

            string sConfigFileName;

            System.Xml.XmlDocument xmlConfigFile = new System.Xml.XmlDocument();

            try
            {
                // GetEntryAssembly can return null when the process was not started from a managed
                // executable. The resulting exception is caught and logged, and sAppPath stays
                // null.
                sAppPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location) + @"\";
            }
            catch (Exception ex)
            {
                LogExceptionError(-1, "Db_LoadConfig sAppPath", ref ex);
            }



            try
            {

                // Config is always read from conf\Config.xml under the application base directory.
                sConfigFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"conf\Config.xml");


                // A missing config file is not loaded, so the defaults and the mutex below are
                // still set up.
                if (!System.IO.File.Exists(sConfigFileName))
                {
                    // When the file is missing, the document stays empty. SelectNodes then finds
                    // nothing, but the defaults, the select list and the mutex below are still set
                    // up.
                    trace(1, -1, "ERROR could not find " + sConfigFileName);
                }
                else
                {
                    trace(5, -1, "      config.xml location: " + sConfigFileName);

                    // A malformed file throws here. The exception is logged, and the document is
                    // left without the Dialer node, so it is handled like a missing file.
                    xmlConfigFile.Load(sConfigFileName);
                }

            }
            catch (Exception ex)
            {
                LogExceptionError(-1, "Db_LoadConfig xmlConfigFile.Load", ref ex);
            }




            // read config xml data
            trace(5, 0, "      config.xml read: /VoiceGuideConfig/Dialer");

            try
            {
                string sXMLPath = "/VoiceGuideConfig/Dialer";

                System.Xml.XmlNodeList xmlNodes;

                // Only the first matching Dialer node is read; any further matches are ignored.
                xmlNodes = xmlConfigFile.SelectNodes(sXMLPath);


                if (xmlNodes == null || xmlNodes.Count == 0)
                {
                    trace(7, -1, "      db    config SelectNodes(" + sXMLPath + ") returned no nodes");
                }
                else
                {
                    System.Xml.XmlNode node = null;



                    node = xmlNodes[0];

                    // Each target field is passed by ref so the helper can write the named child
                    // entry's value straight into it.
                    ReadXmlNodesSubEntryintoString(ref node, "OutDialQue_ADODB_Provider", ref zConfigXml_sDialer_OutDialQue_sProviderInvariantName);
                    ReadXmlNodesSubEntryintoString(ref node, "OutDialQue_Database", ref zConfigXml_sDialer_OutDialQue_sDatabaseName);
                    ReadXmlNodesSubEntryintoString(ref node, "OutDialQue_ConnectString", ref zConfigXml_sDialer_OutDialQue_ConnectString);
                    ReadXmlNodesSubEntryintoString(ref node, "OutDialQue_SqlPrefix", ref zConfigXml_sDialer_OutDialQue_SqlPrefix);
                    ReadXmlNodesSubEntryintoString(ref node, "OutDialQue_SqlSuffix", ref zConfigXml_sDialer_OutDialQue_SqlSuffix);

                    // OutDialQue_PortToUse_LinkField
                    ReadXmlNodesSubEntryintoString(ref node, "OutDialQue_porttouse_LinkField", ref zConfigXml_sDialer_OutDialQue_PortToUseAllLowercase_LinkField);
                    ReadXmlNodesSubEntryintoString(ref node, "OutDialQue_PortToUse_LinkField", ref zConfigXml_sDialer_OutDialQue_PortToUseCaptilised_LinkField);




                    ReadXmlNodesSubEntryintoString(ref node, "OutDialQue_SQL_EscapeChar_Quote", ref zConfigXml_sDialer_OutDialQue_SQL_EscapeChar_Quote);
                    ReadXmlNodesSubEntryintoString(ref node, "OutDialQue_SQL_EscapeChar_DblQuote", ref zConfigXml_sDialer_OutDialQue_SQL_EscapeChar_DblQuote);









                    ReadXmlNodesSubEntryintoString(ref node, "OutDialQue_Insert_CallQue_SQL_Mid", ref zConfigXml_sDialer_OutDialQue_Insert_CallQue_SQL_Mid);





                    ReadXmlNodesSubEntryintoString(ref node, "OutDialQue_Insert_CallQue_SQL_End", ref zConfigXml_sDialer_OutDialQue_Insert_CallQue_SQL_End);



                    // .log the read XML contents

                    trace(7, -1, "      db    config OutDialQue_ADODB_Provider = " + zConfigXml_sDialer_OutDialQue_sProviderInvariantName);
                    trace(7, -1, "      db    config OutDialQue_Database = " + zConfigXml_sDialer_OutDialQue_sDatabaseName);
                    // Only the length is traced, so the connect string's contents never reach the
                    // log.
                    trace(7, -1, "      db    config OutDialQue_ConnectString.len = " + zConfigXml_sDialer_OutDialQue_ConnectString.Length.ToString());
                    trace(7, -1, "      db    config OutDialQue_SqlPrefix = " + zConfigXml_sDialer_OutDialQue_SqlPrefix);
                    trace(7, -1, "      db    config OutDialQue_SqlSuffix = " + zConfigXml_sDialer_OutDialQue_SqlSuffix);

                    trace(7, -1, "      db    config OutDialQue_Insert_CallQue_SQL_Mid = " + zConfigXml_sDialer_OutDialQue_Insert_CallQue_SQL_Mid);

                    trace(7, -1, "      db    config OutDialQue_Insert_CallQue_SQL_End = " + zConfigXml_sDialer_OutDialQue_Insert_CallQue_SQL_End);


                    if (!String.IsNullOrEmpty(zConfigXml_sDialer_OutDialQue_PortToUseAllLowercase_LinkField))
                    {
                        trace(7, -1, "      db    config OutDialQue_porttouse_LinkField = " + zConfigXml_sDialer_OutDialQue_PortToUseAllLowercase_LinkField + " (deprecated. Use OutDialQue_PortToUse_LinkField)");
                    }
                    trace(7, -1, "      db    config OutDialQue_PortToUse_LinkField = " + zConfigXml_sDialer_OutDialQue_PortToUseCaptilised_LinkField);



                    // Precedence example: capitalised " GUID" and lowercase "ID" resolve to
                    // "GUID". Capitalised empty and lowercase "ID " resolve to "ID". The value is
                    // trimmed in both cases.
                    if (!String.IsNullOrEmpty(zConfigXml_sDialer_OutDialQue_PortToUseCaptilised_LinkField))
                    {
                        zConfigXml_sDialer_OutDialQue_PortToUse_LinkField = zConfigXml_sDialer_OutDialQue_PortToUseCaptilised_LinkField.Trim();
                    }
                    else if (!String.IsNullOrEmpty(zConfigXml_sDialer_OutDialQue_PortToUseAllLowercase_LinkField))
                    {
                        zConfigXml_sDialer_OutDialQue_PortToUse_LinkField = zConfigXml_sDialer_OutDialQue_PortToUseAllLowercase_LinkField.Trim();
                    }


                    // auto-correction of "ignore" and "none", which should be "Disabled" instead
                    if (zConfigXml_sDialer_OutDialQue_PortToUse_LinkField.Trim().StartsWith("ignore", StringComparison.OrdinalIgnoreCase))
                    {
                        trace(7, -1, "      db    config zConfigXml_sDialer_OutDialQue_PortToUse_LinkField=" + zConfigXml_sDialer_OutDialQue_PortToUse_LinkField + ". Setting to: Disabled");
                        zConfigXml_sDialer_OutDialQue_PortToUse_LinkField = "Disabled";
                    }
                    
                    if (zConfigXml_sDialer_OutDialQue_PortToUse_LinkField.Trim().StartsWith("none", StringComparison.OrdinalIgnoreCase))
                    {
                        trace(7, -1, "      db    config zConfigXml_sDialer_OutDialQue_PortToUse_LinkField=" + zConfigXml_sDialer_OutDialQue_PortToUse_LinkField + ". Setting to: Disabled");
                        zConfigXml_sDialer_OutDialQue_PortToUse_LinkField = "Disabled";
                    }


                    // detect if Oracle
                    if (zConfigXml_sDialer_OutDialQue_sProviderInvariantName.Contains("Oracle"))
                    {
                        trace(7, -1, "      db    config sql wil be issued in mode: Oracle");
                        is_Oracle = true;
                        not_Oracle = false;
                    }
                    else
                    {
                        trace(7, -1, "      db    config sql wil be issued in mode: Default");
                        is_Oracle = false;
                        not_Oracle = true;
                    }

                }  // end of: if xmlNodes not zero


                // defaults -------
                if (String.IsNullOrEmpty(zConfigXml_sDialer_OutDialQue_PortToUse_LinkField))
                {
                    zConfigXml_sDialer_OutDialQue_PortToUse_LinkField = "ID";
                    trace(7, -1, "      db    config OutDialQue_PortToUse_LinkField is blank. Setting to: " + zConfigXml_sDialer_OutDialQue_PortToUse_LinkField);
                }
                else
                {
                    if (zConfigXml_sDialer_OutDialQue_PortToUse_LinkField.StartsWith("Dis", StringComparison.OrdinalIgnoreCase))
                    {
                        zConfigXml_sDialer_OutDialQue_PortToUse_LinkField = "Disabled";     // autocorrect - they are to use the exact word "Disabled"
                    }
                    else if (zConfigXml_sDialer_OutDialQue_PortToUse_LinkField.StartsWith("ID", StringComparison.OrdinalIgnoreCase))
                    {
                        zConfigXml_sDialer_OutDialQue_PortToUse_LinkField = "ID";     // autocorrect - strip trailing space
                    }
                    else
                    {
                        zConfigXml_sDialer_OutDialQue_PortToUse_LinkField = "GUID";
                    }

                    trace(7, -1, "      db    config resolved LinkField=" + zConfigXml_sDialer_OutDialQue_PortToUse_LinkField + " (based on Config.xml)");
                }


                // Every column is qualified with the callque table name. The list starts with ID
                // and GUID, the two possible link fields.
                strSqlFieldSelectList = " callque.ID, callque.GUID, ";
                strSqlFieldSelectList = strSqlFieldSelectList + " callque.PhoneNumber, callque.PhoneNumberPrefix, callque.ActivateTime, callque.CampaignName, callque.Priority, callque.OnAnswerLive, callque.OnAnswerMachine, callque.OnAnswerFax, callque.OnNotAnswered, callque.OnRetriesExhausted, callque.AnswerTimeout, callque.RetriesLeft, callque.RetriesDelay, callque.RV, callque.CallOptions, callque.EscalationCalls ";


                // initialise the context-synchronistion mutex (os-level, inter-process)
                try
                {
                    // Reuses the mutex when another process already created it. Otherwise it is
                    // created with initiallyOwned false, so no caller holds it until its first
                    // WaitOne. When either step throws, mutex_database_access stays null. Each
                    // API's WaitOne then throws, and that exception is caught by the method's
                    // catch-all.
                    if (System.Threading.Mutex.TryOpenExisting(mutex_db_name, out mutex_database_access))
                    {
                        trace(7, -1, "      db    config voiceguide_mutex_db TryOpenExisting success");
                    }
                    else
                    {
                        trace(7, -1, "      db    config voiceguide_mutex_db TryOpenExisting failed");
                        mutex_database_access = new System.Threading.Mutex(false, mutex_db_name);
                        trace(7, -1, "      db    config voiceguide_mutex_db created");
                    }
                }
                catch (System.UnauthorizedAccessException)
                {
                    trace(7, -1, "ERROR db    UnauthorizedAccessException");
                }
                catch (Exception ex)
                {
                    LogExceptionError(-1, "mtx_database_access_create", ref ex);
                }





            }
            catch (Exception ex)
            {
                LogExceptionError(-1, "Db_LoadConfig ReadXmlNodes", ref ex);
            }

            // Always an empty string, whatever was logged above.
            return "";
        }


        /// <summary>
        /// Returns "" on success, "Db_Open failed" when the first connection cannot open, and
        /// "ERROR..." or an exception dump otherwise. Sequence: take the mutex, apply SQLite
        /// defaults when no provider is set, get the factory, resolve sDbName, open conn_Main,
        /// create the tables if the test fails and reopen, then prepare commands and set
        /// bDatabaseInitCompleted.
        /// </summary>
        public string Db_Open()
        {


            bool have_mutex_database_access = false;        // assume no lock

            // API ENTRY by PUBLIC
            // lock the api (API ENTRY method)
            try
            {
                trace(8, 0, "      db    api_start Db_Open");

                // block until mutex obtained : error TimeOut or AbandonedMutexException
                try
                {
                    // WaitOne returns false when the timeout passes without gaining ownership. A
                    // null mutex throws here, and the outer catch turns that into "ERROR:".
                    have_mutex_database_access = mutex_database_access.WaitOne(mtx_database_access_WaitOne_Timeout);

                }
                catch (System.Threading.AbandonedMutexException)
                {
                    trace(8, 0, "WARN  db    api_proceeding mtx_database_access AbandonedMutexException - treat as acquired ?");
                    
                    // An AbandonedMutexException still gives this thread ownership of the mutex.
                    // Setting the flag makes the finally block release it, so the lock is not left
                    // held.
                    have_mutex_database_access = true;
                }

                if (have_mutex_database_access == false)
                {
                    trace(8, 0, "      db    api_proceeding Db_Open mtx_database_access could not be acquired");
                    // The finally block still runs on this return but releases nothing, because
                    // the flag is false.
                    return "ERROR: mtx_database_access not acquired in Db_Open";
                }



                trace(8, 0, "      db    api_proceeding Db_Open ");


                if (String.IsNullOrEmpty(zConfigXml_sDialer_OutDialQue_sProviderInvariantName))
                {
                    // These defaults replace the link field and the connect string too, even if
                    // the config supplied them. The database name is left unchanged.
                    zConfigXml_sDialer_OutDialQue_sProviderInvariantName = "System.Data.SQLite";
                    zConfigXml_sDialer_OutDialQue_PortToUse_LinkField = "ID";
                    is_Oracle = false;
                    not_Oracle = true;
                    zConfigXml_sDialer_OutDialQue_ConnectString = @"Data Source=$DATABASE";

                    trace(5, 0, "      Db_Open using default settings:  zConfigXml_sDialer_OutDialQue_sProviderInvariantName=[" + zConfigXml_sDialer_OutDialQue_sProviderInvariantName + "] zConfigXml_sDialer_OutDialQue_ConnectString=[" + zConfigXml_sDialer_OutDialQue_ConnectString + "]");
                }
                else
                {
                    trace(5, 0, "      Db_Open using user set data Provider [" + zConfigXml_sDialer_OutDialQue_sProviderInvariantName + "]");
                }




                // initialise via factory

                try
                {
                    trace(5, 0, "      Db_Open GetFactory call [" + zConfigXml_sDialer_OutDialQue_sProviderInvariantName + "]");
                    // GetFactory throws when the invariant name is not registered with
                    // DbProviderFactories. In that case the method returns "ERROR:" plus the
                    // message, still releasing the mutex in finally.
                    dbfactory = System.Data.Common.DbProviderFactories.GetFactory(zConfigXml_sDialer_OutDialQue_sProviderInvariantName);
                }
                catch (Exception ex)
                {
                    LogExceptionError(-1, "Db_Open GetFactory", ref ex);
                    return "ERROR:" + ex.Message;
                }





                // things get complicated because dbname and connstring can be in two forms for sqlite.
                // if file path override used, then will fail.
                // 

                if (zConfigXml_sDialer_OutDialQue_sProviderInvariantName.Equals("System.Data.SQLite"))
                {
                    if (String.IsNullOrEmpty(zConfigXml_sDialer_OutDialQue_sDatabaseName))
                    {
                        sDbName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"data\vgDb.db");
                    }
                    else
                    {
                        if (File.Exists(zConfigXml_sDialer_OutDialQue_sDatabaseName))
                        {
                            // user has provided a complete path - trust it
                            sDbName = zConfigXml_sDialer_OutDialQue_sDatabaseName;
                        }
                        else
                        {
                            // user has provided just a file name - assume it is inside \data\ folder
                            sDbName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"data\" + zConfigXml_sDialer_OutDialQue_sDatabaseName);
                        }
                    }
                }
                else
                {
                    // assume no file path
                    if (String.IsNullOrEmpty(zConfigXml_sDialer_OutDialQue_sDatabaseName))
                    {
                        // Non-SQLite providers get the name unchanged, or "vgDb" when none is
                        // configured.
                        sDbName = "vgDb";
                    }
                    else
                    {
                        sDbName = zConfigXml_sDialer_OutDialQue_sDatabaseName;
                    }
                }

                trace(5, 0, "      Db_Open sDbName=[" + sDbName + "]");





                bool bConnSuccess;
                bool bCallQueTableExists;
                bConnSuccess = false;
                bCallQueTableExists = false;



                // try set up a connection
                try
                {
                    trace(5, 0, "      Db_Open CreateConnection call");

                    conn_Main = dbfactory.CreateConnection();

                    trace(5, 0, "      Db_Open CreateConnection returned. conn=" + conn_Main.ToString());


                    // For example, the default "Data Source=$DATABASE" with sDbName
                    // "C:\app\data\vgDb.db" becomes "Data Source=C:\app\data\vgDb.db".
                    // $RV_DATABASE gets the same value.
                    string sConnString = zConfigXml_sDialer_OutDialQue_ConnectString.Replace("$DATABASE", sDbName);
                    sConnString = sConnString.Replace("$RV_DATABASE", sDbName);


                    trace(5, 0, "      Db_Open sConnString in.len=" + zConfigXml_sDialer_OutDialQue_ConnectString.Length + ", rvreplaced.len=" + sConnString.Length);
                    conn_Main.ConnectionString = sConnString;

                    trace(5, 0, "      Db_Open conn.Open call");
                    conn_Main.Open();

                    bConnSuccess = true;


                    trace(5, 0, "      Db_Open conn.Open returned");
                }
                catch (Exception ex)
                {
                    trace(5, 0, "ERROR Db_Open conn.Open, ex: " + ex.Message);
                    // This remote-connection hint is chosen by matching the exception message
                    // text, so it appears only for messages containing that exact phrase.
                    if (ex.Message.Contains("Unable to read data from the transport connection"))
                    {
                        trace(5, 0, "NOTE  check that remote database accepts remote connections. (eg. edit pg_hba.conf on Postgres)");
                    }
                }




                // handle connection success/fail
                if (bConnSuccess == false)
                {
                    trace(5, 0, "WARN  Db_Open failed. Cannot read outbound dialer database.");
                    // The flag marks that initialisation has ended, not that it succeeded, so
                    // callers must check the returned string to know whether the database is
                    // usable.
                    bDatabaseInitCompleted = true;      //because nothing else does and some loops wait for this flag to exit;
                    return "Db_Open failed";
                }



                try
                {

                    // Tables count as present only when the result starts with "OK". An exception
                    // from the test is traced and treated the same as missing tables.
                    if (Db_TestTables(conn_Main).StartsWith("OK"))
                    {
                        trace(5, 0, "      Db_TestTables returned ok");
                        bCallQueTableExists = true;
                    }
                }
                catch (Exception ex)
                {
                    trace(5, 0, "      Db_Open Db_TestTables : " + ex.Message);
                }


                try
                {
                    if (bCallQueTableExists == false)
                    {

                        try
                        {
                            // create table structure
                            Db_CreateTables(conn_Main, zConfigXml_sDialer_OutDialQue_sProviderInvariantName);
                        }
                        catch (Exception ex)
                        {
                            LogExceptionError(0, "Db_Open-Db_CreateTables", ref ex);
                            return ex.ToString();
                        }

                        // disconnect, cleanly 
                        trace(5, 0, "      Db_Open close connection after table create, and reopen");
                        // After creating the tables, the connection is fully closed, disposed and
                        // then rebuilt from the same connect string. The second table test is only
                        // traced; its result does not change what happens next.
                        conn_Main.Close();
                        conn_Main.Dispose();
                        conn_Main = null;


                        try
                        {

                            trace(5, 0, "      Db_Open Reopen CreateConnection call");

                            conn_Main = dbfactory.CreateConnection();
                            trace(5, 0, "      Db_Open Reopen CreateConnection returned. conn=" + conn_Main.ToString() + ", this=" + this.ToString());

                            string sConnString = zConfigXml_sDialer_OutDialQue_ConnectString.Replace("$DATABASE", sDbName);
                            sConnString = sConnString.Replace("$RV_DATABASE", sDbName);
                            trace(5, 0, "      Db_Open Reopen sConnString [len=" + zConfigXml_sDialer_OutDialQue_ConnectString.Length + "] => [len=" + sConnString.Length + "]");
                            conn_Main.ConnectionString = sConnString;

                            trace(5, 0, "      Db_Open Reopen conn.Open call");
                            conn_Main.Open();

                            string sTableTestOut = Db_TestTables(conn_Main);
                            trace(5, 0, "      Db_TestTables after report -> " + sTableTestOut);


                            bConnSuccess = true;
                        }
                        catch (Exception ex)
                        {
                            LogExceptionError(0, "Db_Open_Reopen", ref ex);
                            return ex.ToString();
                        }

                    }
                }
                catch (Exception ex)
                {
                    // The outer catch returns "ERROR:" plus the message after attempting LogError.
                    // A failure inside LogError is swallowed so that the error string still
                    // reaches the caller.
                    String sMsg1 = "OpenDb Exception : " + ex.Message;
                    try
                    {
                        LogError(0, sMsg1);
                    }
                    catch
                    {
                    }
                    return "ERROR:" + ex.Message;
                }



                // connection worked out - do some db activity planning and initialisation

                try
                {
                    trace(5, 0, "      Db_Open DbCommandsParametersInit next. conn=" + conn_Main);

                    // A failure here is only traced. Db_Open still sets bDatabaseInitCompleted and
                    // returns "", so the string result does not reflect command-preparation
                    // errors.
                    DbCommandsParametersInit();
                }
                catch (Exception ex)
                {
                    trace(5, 0, "      DbCommandsParametersInit : " + ex.ToString());
                }




                bDatabaseInitCompleted = true;


            }   // lock - db_open
            catch (Exception ex)
            {
                LogExceptionError(0, "Db_Open_CatchAll", ref ex);
                return "ERROR:" + ex.Message;
            }
            finally
            {
                // Release happens only when this call acquired the mutex. A Mutex is owned by a
                // thread, so ReleaseMutex has to run on the thread that called WaitOne.
                try
                {
                    // release
                    if (have_mutex_database_access == true)
                    {
                        mutex_database_access.ReleaseMutex();
                    }
                }
                catch (Exception ex)
                {
                    LogExceptionError(-1, "Db_Open_ReleaseMutex", ref ex);
                }
            }

            return "";
        }



        /// <summary>
        /// Stops the processing queue before closing the connection, all under the mutex. Returns
        /// an error string only when the mutex wait times out. Any other exception, including one
        /// from a conn_Main that is already null, is logged, and "" is returned.
        /// </summary>
        public string Db_Close()
        {

            bool have_mutex_database_access = false;        // assume no lock


            // API ENTRY by PUBLIC
            // lock the api (API ENTRY method)
            try
            {
                trace(8, 0, "      db    api_start Db_Close");

                try
                {
                    have_mutex_database_access = mutex_database_access.WaitOne(mtx_database_access_WaitOne_Timeout);

                }
                catch (System.Threading.AbandonedMutexException)
                {
                    trace(8, 0, "WARN  db    api_proceeding mtx_database_access AbandonedMutexException - treat as acquired");
                    have_mutex_database_access = true;
                }

                if (have_mutex_database_access == false)
                {
                    trace(8, 0, "      db    api_proceeding Db_Close mtx_database_access could not be acquired");
                    return "ERROR: mtx_database_access not acquired in Db_Close";
                }




                trace(8, 0, "      db    api_proceeding Db_Close");


                // stop polling for work
                processQueue.StopProcessingQueue();



                // Destroy the connection
                conn_Main.Close();
                conn_Main.Dispose();
                conn_Main = null;


            }   // end of lock - db_close
            catch (Exception ex)
            {
                LogExceptionError(-1, "Db_Close_CatchAll", ref ex);
            }
            finally
            {
                try
                {
                    // release
                    if (have_mutex_database_access == true)
                    {
                        mutex_database_access.ReleaseMutex();
                    }
                }
                catch (Exception ex)
                {
                    LogExceptionError(-1, "Db_Close_ReleaseMutex", ref ex);
                }
            }

            return "";

        }







        /// <summary>
        /// Returns the callque row count on success, 0 when the mutex cannot be acquired, and -1 on
        /// any exception, so a 0 from a timeout cannot be told apart from an empty table. The
        /// stopwatch starts after the lock is held, so the logged time excludes the wait.
        /// </summary>
        public int Db_SelectCountFromCallQue()
        {

            bool have_mutex_database_access = false;        // assume no lock

            System.Diagnostics.Stopwatch stpw_dbapi = new Stopwatch();

            try
            {




                try
                {
                    trace(8, 0, "      db    api_start Db_SelectCountFromCallQue");

                    try
                    {
                        have_mutex_database_access = mutex_database_access.WaitOne(mtx_database_access_WaitOne_Timeout);

                    }
                    catch (System.Threading.AbandonedMutexException)
                    {
                        trace(8, 0, "WARN  db    api_proceeding mtx_database_access AbandonedMutexException - treat as acquired");
                        have_mutex_database_access = true;
                    }

                    if (have_mutex_database_access == false)
                    {
                        trace(8, 0, "      db    api_proceeding Db_SelectCountFromCallQue mtx_database_access could not be acquired");
                        return 0;
                    }






                    trace(8, 0, "      db    api_proceeding Db_SelectCountFromCallQue");




                    stpw_dbapi.Start();


                    trace(3, -1, "      Db_SelectCountFromCallQue conn.DataSource=" + conn_Main.DataSource + ", Provider=" + zConfigXml_sDialer_OutDialQue_sProviderInvariantName);



                    using DbCommand mycommand_default = this.conn_Main.CreateCommand();
                    mycommand_default.CommandText = "SELECT COUNT(*) FROM callque";
                    // Before any config has been applied, not_Oracle is still false, so the
                    // statement is sent without a semicolon.
                    if (this.not_Oracle)
                    {
                        // only add final semi-colon for non-Oracle 
                        mycommand_default.CommandText += ";";
                    }


                    trace(5, -1, "      Db_SelectCountFromCallQue callque ExecuteScalar: " + mycommand_default.CommandText);
                    // Convert.ToInt32 accepts whatever numeric type the provider returns for
                    // COUNT(*). A count larger than int.MaxValue throws OverflowException, which
                    // leads to the -1 return.
                    int iresult = System.Convert.ToInt32(mycommand_default.ExecuteScalar());

                    trace(5, -1, "      Db_SelectCountFromCallQue callque count=" + iresult);
                    return iresult;
                }
                catch (Exception ex)
                {
                    LogExceptionError(-1, "Db_SelectCountFromCallQue_CatchAll", ref ex);
                }

                return -1;
            }
            finally {
                stpw_dbapi.Stop();
                var sNote = "      db    api_completed Db_SelectCountFromCallQue elapsed: " + stpw_dbapi.ElapsedMilliseconds;
                // Tags slow calls for searching the log. For example, 150 ms gets STOPWATCH_100,
                // 45 ms gets STOPWATCH_20, and 12 ms gets no tag.
                if (stpw_dbapi.ElapsedMilliseconds>100) {
                    sNote = sNote + " STOPWATCH_100";
                }
                else if (stpw_dbapi.ElapsedMilliseconds > 20)
                {
                    sNote = sNote + " STOPWATCH_20";
                }


                trace(11, 0, sNote);



                try
                {
                    // release
                    if (have_mutex_database_access == true)
                    {
                        mutex_database_access.ReleaseMutex();
                    }
                }
                catch (Exception ex)
                {
                    LogExceptionError(-1, "Db_SelectCountFromCallQue_ReleaseMutex", ref ex);
                }

            }




        }






        // For retrieving tables and read-only data sets
        // NOT USED FOR INSERT/UPDATE
        public string Db_FillDataSet(string sql, ref DataSet ref_dataSet_in)
        {

            // Returns "" on success or a string starting with "ERROR". A null conn_Main is
            // rejected before taking the mutex, while a null DataSet is rejected only after it is
            // held. The caller's DataSet is cleared and then refilled in place through the ref
            // parameter.
            bool have_mutex_database_access = false;        // assume no lock

            System.Diagnostics.Stopwatch stpw_dbapi = new Stopwatch();

            try
            {



                trace(8, 0, "      db    api_start Db_FillDataSet");

                if (conn_Main == null)
                {
                    return "ERROR conn_Main is null";
                }

                try
                {
                    have_mutex_database_access = mutex_database_access.WaitOne(mtx_database_access_WaitOne_Timeout);

                }
                catch (System.Threading.AbandonedMutexException)
                {
                    trace(8, 0, "WARN  db    api_proceeding mtx_database_access AbandonedMutexException - treat as acquired");
                    have_mutex_database_access = true;
                }

                if (have_mutex_database_access == false)
                {
                    trace(8, 0, "      db    api_proceeding Db_FillDataSet mtx_database_access could not be acquired");
                    return "ERROR: mtx_database_access not acquired in Db_FillDataSet";
                }

                // have a lock
   
                trace(8, 0, "      db    api_proceeding Db_FillDataSet");

                stpw_dbapi.Start();


                trace(4, -1, "      Db_FillDataSet start");

                if (ref_dataSet_in == null)
                {
                    return "ERROR ref_dataSet_in is null";
                }


                // query
                trace(4, -1, "      Db_FillDataSet CreateCommand call");


                DbDataAdapter mydataadapter_default;

                // ------
                using DbCommand mycommand_default = this.conn_Main.CreateCommand();
                try
                {
                    mycommand_default.CommandType = System.Data.CommandType.Text;
                    mycommand_default.CommandText = sql;


                    trace(4, -1, "      Db_FillDataSet factory.CreateDataAdapter call");
                    // The adapter comes from the same factory as the connection, so its type
                    // matches the provider chosen in Db_Open.
                    mydataadapter_default = this.dbfactory.CreateDataAdapter();
                }
                catch (Exception ex)
                {
                    return "ERROR:" + ex.ToString();
                }



                try
                {
                    trace(4, -1, "      Db_FillDataSet ref_dataSet_in.Clear call");
                    // Clear removes the rows from every table but keeps their schema. Fill then
                    // loads the new result into the existing tables. A failure to clear is logged,
                    // and the fill still goes ahead.
                    ref_dataSet_in.Clear();
                }
                catch (Exception ex)
                {
                    LogExceptionError(0, "DataSet Clear", ref ex);
                }


                try
                {
                    // assign query to data adapter
                    trace(4, -1, "      adapter.SelectCommand assign call");
                    mydataadapter_default.SelectCommand = mycommand_default;


                    // execute it and fill 
                    trace(4, -1, "      adapter.Fill call : " + sql);
                    trace(4, -1, "      Db_FillDataSet Fill call");
                    mydataadapter_default.Fill(ref_dataSet_in);

                    // The row count is read from Tables[0]. A statement that produces no result
                    // set leaves no table there, so this line throws, and the method returns
                    // "ERROR " plus the message.
                    trace(4, -1, "      adapter.Fill returned rows=" + ref_dataSet_in.Tables[0].Rows.Count);
                }
                catch (Exception ex)
                {
                    LogExceptionError(0, "DataSetFill:" + sql, ref ex);
                    return ("ERROR " + ex.Message);
                }



            
              
            }
            catch (Exception ex)
            {
                LogExceptionError(-1, "Db_FillDataSet_CatchAll", ref ex);
                return "ERROR:" + ex.Message;


            }
            finally
            {

                stpw_dbapi.Stop();
                // Elapsed time here covers the work done after the lock was taken. Unlike the
                // count method, it is logged without STOPWATCH tags.
                trace(11, 0, "      db    api_completed Db_FillDataSet  elapsed: " + stpw_dbapi.ElapsedMilliseconds);


                // free up this lock
                try
                {
                    // release
                    if (have_mutex_database_access == true)
                    {
                        mutex_database_access.ReleaseMutex();
                    }
                }
                catch (Exception ex)
                {
                    LogExceptionError(-1, "Db_FillDataSet_ReleaseMutex", ref ex);
                }

            }


            // Reached only when the fill succeeded; every failure path returns its error string
            // earlier.
            return "";
        }









    }

  

}
