/*
 * Declares the data that the dialer's database layer passes around: a struct for one queued
 * database job and a class for one outbound call. The two refer to each other. The job holds the
 * call object by reference, while the call keeps a value copy of the job that found it.
 */
using System;


namespace vgServicesInterfaces
{
    // One queued job of the outbound dialer's database layer (welvaza.vgDb), as
    // DbProcessQueue_QueueForWork fills it.
    public struct zDialerDb_DbCmdParams
    {
        public int iLineId;
        public int iPortNbr;
        public int iScheduler;
        public int iAgentId;
        public string strDialogicResourceName;
        public string strDbInteractionType;
        public string sDatabaseSource;
        public string sSQL_CoreSqlStatement;
        public string sSQL_UserConfig_Prefix;
        public string sSQL_UserConfig_Suffix;
        public int iDb_ID;
        public int iDb_RetriesLeft;
        /// <summary>
        /// The task timestamp is carried both as text and as a DateTime.
        /// </summary>
        public string sTaskTimestamp;
        public DateTime datetimeTaskTimestamp;
        public Guid guid;
        public string sCampaigns;
        public string sOptions;
        /// <summary>
        /// Because this is a reference inside a struct, copies of the struct share one call object.
        /// </summary>
        public clsDialerDb_OutCallData oOutCallData;
        public string inputFiles_strPath;
        public string inputFiles_strFnamePrefix;
        public string inputFiles_strFnameSuffix;
    }


    // One outbound call of the dialer's call queue: what is loaded into the queue and what a
    // port gets back as its next call.
    public class clsDialerDb_OutCallData
    {
        // queue entry
        public int iID;
        public Guid guid;
        public string strPhoneNumber;
        public string strPhoneNumberPrefix;
        public string strCallerID_Number;
        public string strPortSelection;
        public string strCampaignName;
        public int iScheduler;
        public int iCallPriority;
        public DateTime datetimeActivation;
        /// <summary>
        /// Seven Start/Stop pairs, one for each weekday from Monday to Sunday.
        /// </summary>
        public DateTime datetimeDialWindow_Mon_Start;
        public DateTime datetimeDialWindow_Mon_Stop;
        public DateTime datetimeDialWindow_Tue_Start;
        public DateTime datetimeDialWindow_Tue_Stop;
        public DateTime datetimeDialWindow_Wed_Start;
        public DateTime datetimeDialWindow_Wed_Stop;
        public DateTime datetimeDialWindow_Thu_Start;
        public DateTime datetimeDialWindow_Thu_Stop;
        public DateTime datetimeDialWindow_Fri_Start;
        public DateTime datetimeDialWindow_Fri_Stop;
        public DateTime datetimeDialWindow_Sat_Start;
        public DateTime datetimeDialWindow_Sat_Stop;
        public DateTime datetimeDialWindow_Sun_Start;
        public DateTime datetimeDialWindow_Sun_Stop;
        public string strOnAnswerLive;
        public string strOnAnswerMachine;
        public string strOnAnswerFax;
        public string strScriptOnNotAnswered;
        public string strScriptOnRetriesExhausted;
        public int iAnswerTimeout;
        public int iRetriesCount;
        public int iRetriesDelay;
        public string sOutCallRVs;
        public string strCallOptions;
        public string strEscalationCalls;
        public string sContactName;
        public string sContactData1;
        public string sContactData2;

        // the job that found the call
        public int iPortNbr;
        /// <summary>
        /// These repeat, under similar names, fields that zDialerDb_DbCmdParams also holds.
        /// </summary>
        public string strDBSource;
        public string sSQL_UserConfig_Prefix;
        public string sSQL_UserConfig_Suffix;
        public string sTaskTimestamp;
        public DateTime datetimeTaskTimestamp;
        /// <summary>
        /// Start and completion times of each stage of the job's work on this call.
        /// </summary>
        public DateTime datetimeWorkOnTaskStarted;
        public DateTime datetimeWorkOnStage1Started;
        public DateTime datetimeWorkOnStage1Completed;
        public DateTime datetimeWorkOnStage2Started;
        public DateTime datetimeWorkOnStage2Completed;
        public DateTime datetimeWorkOnUpdateActivationTimeAndRetriesStarted;
        public DateTime datetimeWorkOnUpdateActivationTimeAndRetriesCompleted;
        /// <summary>
        /// A value copy of the job struct. Later changes to the original's own fields do not show
        /// here, though its oOutCallData still points to a shared object.
        /// </summary>
        public zDialerDb_DbCmdParams zFindCallArgsIn;
        public string sError;

        // its call-track history
        public int ocd_CallTrack_ID;
        public int ocd_CallQue_ID;
        public string ocd_CallTrack_ContactNumber;
        public string ocd_CallTrack_ContactName;
        public string ocd_CallTrack_ContactData1;
        public string ocd_CallTrack_ContactData2;
        public string ocd_CallTrack_CampaignName;
        public string ocd_CallTrack_History;
    }
}
