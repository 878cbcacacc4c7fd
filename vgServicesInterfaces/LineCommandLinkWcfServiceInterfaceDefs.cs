using System;
using System.ServiceModel;

namespace vgServicesInterfaces
{
	// LineCommandLink SERVICE SERVER INTERFACE DEFINITION. --------------------------------
	[ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(ILineCommandLinkCallback))]
	public interface ILineCommandLink
	{
		/// <summary>
		/// Every operation needs a session with a duplex callback, so the binding must support
		/// sessions and callbacks or the service host will refuse the contract at startup.
		/// </summary>
		[OperationContract]
		string Action(int iLineId, string sAction, int iParam1, int iParam2, int iParam3, string sParam1, string sParam2, string sParam3);
		[OperationContract]
		string Admin_TraceLogAdd(int iLineId, int iLogLevel, string sLogInfo);
		[OperationContract]
		string Admin_TraceLogAdd_NoPrefix(int iLineId, int iLogLevel, string sLogInfo);
		[OperationContract]
		string Trace(int iLineId, string sLogInfo);
		[OperationContract]
		string Trace_NoPrefix(int iLineId, string sLogInfo);
		[OperationContract]
		string Bridge_Connect(string vChannel1, string vChannel2);
		[OperationContract]
		string Bridge_Disconnect(string vChannel1, string vChannel2);
		[OperationContract]
		string Dialer_MakeCall(string sPhoneNumber, string sLineSelection, string sBridgeAfterDialing, string sScriptToRunAfterDialing);
		[OperationContract]
		string Dialer_OutDialQueAdd(string sPhoneNumber, string sPhoneNumberPrefix, string sActivateTime, string siDayTimeStart, string sDayTimeStop, string sDaysCallAllowed, string sLineSelection, string sCampaignName, int iPriority, string sOnAnswerLive, string sOnAnswerMachine, string sOnAnswerFax, string sOnNotAnswered, string sOnRetriesExhausted, int iAnswerTimeout, int iRetriesLeft, int iRetriesDelay, string sRV, string sCallOptions, string sEscalationCalls);
		/// <summary>
		/// The events a client gets through the callback are set by this subscription, keyed by
		/// line and client name; unsubscribing uses the same line, name and list format.
		/// </summary>
		[OperationContract]
		int Events_Subscribe(int iLineId, string sClientName, string sEventsList);
		[OperationContract]
		int Events_Unsubscribe(int iLineId, string sClientName, string sEventsList);
		[OperationContract]
		string Play_Start(int iLineId, string sSoundFiles);
		[OperationContract]
		string Play_Stop(int iLineId);
		[OperationContract]
		string Record_Start(int iLineId, string sSoundFile, int iPlayBeep, string sOptions);
		[OperationContract]
		string Record_2Lines_Start(int iLineId, int iLineId1, int iLineId2, string sSoundFile, string sOptions);
		[OperationContract]
		string Record_Stop(int iLineId);
		[OperationContract]
		string Run_ResultReturn(int iLineId, string sResult);
		[OperationContract]
		string Script_Goto(int iLineId, string sDestScript, string sDestModule, string sRvList);
		[OperationContract]
		string Script_Gosub(int iLineId, string sDestScript, string sDestModule, string sRvList, string sReturnScript, string sReturnModule);
		[OperationContract]
		string Script_Return(int iLineId, string sRvList);
		[OperationContract]
		string SpeechRecognize_Start(int iLineId, int iActionID, string sMrcpMessageData_DefineGrammar, string sMrcpMessageData_Recognize, string sOptionsXML);
		[OperationContract]
		string SpeechRecognize_Stop(int iLineId, int iActionID, string sOptionsXML);
		[OperationContract]
		string RvGet_All(int iLineId);
		[OperationContract]
		string RvGet_AllXml(int iLineId);
		[OperationContract]
		string RvGet(int iLineId, string sRV);
		[OperationContract]
		string RvSet(int iLineId, string sRV, string vValue);
		[OperationContract]
		string RvSet_RvList(int iLineId, string sRvList);
		// v2.3.38 SetParam(int iLineId, string sParam, string sParamVal, int lParamVal)
		// ------------------------------- USE ------------------------------------ PARAM2 ------ PARAM3
		//"Line_Status_VoltsDetect_Set" + "true" or "false" => sets CTI VPB port "VoltsDetect" (VM) flag, false allows ports to be idle for Line_Status_Idle
		[OperationContract]
		string SetParam(int iLineId, string sParam, string sParamVal, int lParamVal);
		/// <summary>
		/// The returned text is one of the listed state names, so callers compare strings; renaming
		/// a state breaks every client that matches on it.
		/// </summary>
		[OperationContract]
		string Line_State(int iLineId);  // "OnHook", "OffHook", "DialTone", "BusyTone", "RingingIn", "Ringback", "RingingOut", "Connected", "Error", "Reseting"
		[OperationContract]
		string Line_State_CallState(int iLineId);  // "CallStateUnknown", "NoCall", "NoCall_Error", "Idle", "CallRouting", "RingIn", "RingOut", "Ringback", "Active", "Busy", "Hold", "Conference", "NoOperation"
		[OperationContract]
		string Line_State_CurrentModule(int iLineId);
		[OperationContract]
		string Line_Pickup(int iLineId, string sVgScriptToRun);
		[OperationContract]
		string Line_Hangup(int iLineId);
		// v2.4.1 Process_RequestTaskKill(int iLineId, int iPID, int iProcessHandle) (0 means success, kill task, -2 means this task already requested kill ==TASK_STATE.TaskKilled, -3 means that iPID/iProcessHandle was not valid)
		[OperationContract]
		int Process_RequestTaskKill(int iLineId, int iPID, int iProcessHandle);
		// v4.5.639 COM PORT FUNCTIONS
		[OperationContract]
		string Serial_Tx(string sSerialPort, string sTxData); // COM1, COM2, COM3, COM4,...
		// TEST FUNCTIONS ----------------------------
		[OperationContract]
		int Test_AddNumbers(int int1, int int2);
		[OperationContract]
		int Test_AddNumbers_Sleep(int int1, int int2, int iSleepMs);
		// CTI-Server FUNCTIONS --------------------
		[OperationContract]
		string Version();
		// --------------- VoiceMail SPECIFIC FUNCTIONS ------------------------
		[OperationContract]
		string Vm_VmbConfig_Get(string sVmbId, string sTag);
		[OperationContract]
		string Vm_VmbConfig_Set(string sVmbId, string sTag, string sNewValue);
		[OperationContract]
		string Vm_DistListConfig_Get(string sDistListId, string sTag); 
		[OperationContract]
		string Vm_DistListConfig_Set(string sDistListId, string sTag, string sNewValue);
		[OperationContract]
		string Vm_Event(int iLineId, string sEvent, string sVmbId, string sParam1, string sParam2, string sParam3);
		[OperationContract]
		string Vm_ForwardMsg(int iLineId, string sVmbId, string sFileName);
		// -------------- TRANSITING TO PORT TERMOLOGY; keeping line for backwards compatibility ------------------------------
		// Since "port" and "line" are identical and notion of 1:1 id == port never goes away, can use both and return same id in all cases.
		[OperationContract]
		int LineId_To_Port(int iLineId);
		[OperationContract]
		int Port_To_LineId(int iPortNumber);
		// -------------- CONFERENCE -----------------------
		[OperationContract]
		int conf_create(string iLineId_New1, string sPartyType_New1, string iLineId_New2, string sPartyType_New2, string iLineId_New3, string sPartyType_New3, string sOptions);
		[OperationContract]
		int conf_add(string iLineId_InConf, string iLineId_New, string sPartyType_New, string sOptions);
		[OperationContract]
		int conf_remove(string iLineId_ToRemove, string sOptions);
		[OperationContract]
		int conf_change(string iLineId_ToChange, string sPartyType_New, string sOptions);
	}


	// LineCommand SERVICE CLIENT INTERFACE DEFINITION. --------------------------------
	public interface ILineCommandLinkCallback
	{
		/// <summary>
		/// One-way callbacks return nothing to the server, so a slow or failing client cannot stall
		/// the server's event delivery, but errors in the handler are never reported back.
		/// </summary>
		[OperationContract(IsOneWay = true)]   //CallbackContract
		void Script(int iLineId, int iCode, string sCode, int lParam1, int lParam2, string sParam1, string sParam2, string sEventXml);
		/// <summary>
		/// The crn argument sets call-state events apart from script events, which carry no call
		/// reference.
		/// </summary>
		[OperationContract(IsOneWay = true)]   //CallbackContract
		void CallState(int iLineId, int crn, int iCode, string sCode, int lParam1, int lParam2, string sParam1, string sParam2, string sEventXml);
	}
}
