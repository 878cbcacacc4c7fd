/*
 * Defines a duplex, session-bound WCF contract for driving telephony ports. A client holds a
 * session and issues commands such as play, record, script jumps, dialing, bridging, conferencing,
 * voicemail configuration and result-variable reads and writes. Port events come back through
 * IPortCommandLinkCallback. Because SessionMode is Required and a callback contract is declared,
 * the hosting binding must support both sessions and duplex traffic. Most operations take the port
 * number first and return a string or int.
 */
using System;
using System.ServiceModel;

namespace vgServicesInterfaces
{
	// PortCommandLink SERVICE SERVER INTERFACE DEFINITION. --------------------------------
	[ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IPortCommandLinkCallback))]
	public interface IPortCommandLink
	{
		// CTI-Server FUNCTIONS --------------------
		[OperationContract]
		string Version();
		/// <summary>
		/// This is a generic entry point: the verb is a string, and three int and three string
		/// parameters follow by position, so unused slots must still be supplied.
		/// </summary>
		[OperationContract]
		string Action(int iPort, string sAction, int iParam1, int iParam2, int iParam3, string sParam1, string sParam2, string sParam3);
		[OperationContract]
		string Admin_TraceLogAdd(int iPort, int iLogLevel, string sLogInfo);
		[OperationContract]
		string Admin_TraceLogAdd_NoPrefix(int iPort, int iLogLevel, string sLogInfo);
		[OperationContract]
		string Trace(int iPort, string sLogInfo);
		[OperationContract]
		string Trace_NoPrefix(int iPort, string sLogInfo);
		[OperationContract]
		string Play_Start(int iPort, string sSoundFiles);
		[OperationContract]
		string Play_Stop(int iPort);
		[OperationContract]
		string Record_Start(int iPort, string sSoundFile, int iPlayBeep, string sOptions);
		[OperationContract]
		string Record_2Lines_Start(int iPort, int iLineId1, int iLineId2, string sSoundFile, string sOptions);
		[OperationContract]
		string Record_Stop(int iPort);
		[OperationContract]
		string Run_ResultReturn(int iPort, string sResult);
		[OperationContract]
		string Script_Goto(int iPort, string sDestScript, string sDestModule, string sRvList);
		/// <summary>
		/// Adds a return script and module to Script_Goto's arguments. Script_Return is the
		/// matching call and carries only a port and a result-variable list.
		/// </summary>
		[OperationContract]
		string Script_Gosub(int iPort, string sDestScript, string sDestModule, string sRvList, string sReturnScript, string sReturnModule);
		[OperationContract]
		string Script_Return(int iPort, string sRvList);
		/// <summary>
		/// Start and stop both take iActionID and an options XML string. The grammar definition and
		/// the recognise request travel as two separate message bodies.
		/// </summary>
		[OperationContract]
		string SpeechRecognize_Start(int iPort, int iActionID, string sMsgBodyDefineGrammar, string sMsgBodyRecognize, string sOptionsXML);
		[OperationContract]
		string SpeechRecognize_Stop(int iPort, int iActionID, string sOptionsXML);
		[OperationContract]
		string Dialer_MakeCall(string sPhoneNumber, string sPortSelection, string sBridgeAfterDialing, string sScriptToRunAfterDialing);
		/// <summary>
		/// All scheduling fields, including activation time, daytime window and allowed days, are
		/// strings. Only priority, answer timeout, retries left and retry delay are typed ints, so
		/// the contract enforces no format on the rest.
		/// </summary>
		[OperationContract]
		string Dialer_OutDialQueAdd(string sPhoneNumber, string sPhoneNumberPrefix, string sActivateTime, string sDayTimeStart, string sDayTimeStop, string sDaysCallAllowed, string sPortSelection, string sCampaignName, int iPriority, string sOnAnswerLive, string sOnAnswerMachine, string sOnAnswerFax, string sOnNotAnswered, string sOnRetriesExhausted, int iAnswerTimeout, int iRetriesLeft, int iRetriesDelay, string sRV, string sCallOptions, string sEscalationCalls);
		[OperationContract]
		string RvGet_All(int iPort);
		[OperationContract]
		string RvGet_AllXml(int iPort);
		[OperationContract]
		string RvGet(int iPort, string sRV);
		[OperationContract]
		string RvSet(int iPort, string sRV, string vValue);
		/// <summary>
		/// Sets several result variables from one list string in a single call, where RvSet would
		/// need one call per variable.
		/// </summary>
		[OperationContract]
		string RvSet_RvList(int iPort, string sRvList);
		// v2.3.38 SetParam(int iPort, string sParam, string sParamVal, int lParamVal)
		// ------------------------------- USE ------------------------------------ PARAM2 ------ PARAM3
		//"Port_Status_VoltsDetect_Set" + "true" or "false" => sets CTI VPB port "VoltsDetect" (VM) flag, false allows ports to be idle for Port_Status_Idle
		[OperationContract]
		string SetParam(int iPort, string sParam, string sParamVal, int lParamVal);
		[OperationContract]
		string Line_State(int iPort);  // "OnHook", "OffHook", "DialTone", "BusyTone", "RingingIn", "Ringback", "RingingOut", "Connected", "Error", "Reseting"
		[OperationContract]
		string Line_State_CallState(int iPort);  // "CallStateUnknown", "NoCall", "NoCall_Error", "Idle", "CallRouting", "RingIn", "RingOut", "Ringback", "Active", "Busy", "Hold", "Conference", "NoOperation"
		[OperationContract]
		string Line_State_CurrentModule(int iPort);
		[OperationContract]
		string Line_Pickup(int iPort, string sVgScriptToRun);
		[OperationContract]
		string Line_Hangup(int iPort);
		[OperationContract]
		string Bridge_Connect(string vChannel1, string vChannel2);
		[OperationContract]
		string Bridge_Disconnect(string vChannel1, string vChannel2);
		// v4.5.639 COM PORT FUNCTIONS
		[OperationContract]
		string Serial_Tx(string sSerialPort, string sTxData); // COM1, COM2, COM3, COM4,...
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
		string Vm_ForwardMsg(int iPort, string sVmbId, string sFileName);
		// -------------- TRANSITING TO PORT TERMOLOGY; keeping line for backwards compatibility ------------------------------
		// Since "port" and "line" are identical and notion of 1:1 id == port never goes away, can use both and return same id in all cases.
		[OperationContract]
		int LineId_To_Port(int iLineId);
		[OperationContract]
		int Port_To_LineId(int iPort);
		// TEST FUNCTIONS ----------------------------
		[OperationContract]
		int Test_AddNumbers(int int1, int int2);
		/// <summary>
		/// Takes the same two numbers as Test_AddNumbers plus a delay in milliseconds.
		/// </summary>
		[OperationContract]
		int Test_AddNumbers_Sleep(int int1, int int2, int iSleepMs);
		// SepLine (Port specific) FUNCTIONS ------------------------
		[OperationContract]
		int Process_RequestTaskKill(int iPort, int iPID, int iProcessHandle);
		// v2.6.4 COMPLETE MODULE EVENT SUBSCRIPTION
		[OperationContract]
		int Events_Subscribe(int iPort, string sClientName, string sEventsList);
		/// <summary>
		/// Takes exactly the same port, client name and events list as Events_Subscribe, and also
		/// returns an int.
		/// </summary>
		[OperationContract]
		int Events_Unsubscribe(int iPort, string sClientName, string sEventsList);
		// ------- CONFERENCE -------
		[OperationContract]
		int conf_create(string sPort_New1, string sPartyType_New1, string sPort_New2, string sPartyType_New2, string sPort_New3, string sPartyType_New3, string sOptions);
		/// <summary>
		/// The conference operations take ports as strings rather than the int iPort used
		/// elsewhere. conf_create takes three port and party-type pairs.
		/// </summary>
		[OperationContract]
		int conf_add(string sPort_InConf, string sPort_New, string sPartyType_New, string sOptions);
		[OperationContract]
		int conf_remove(string sPort_ToRemove, string sOptions);
		[OperationContract]
		int conf_change(string sPort_ToChange, string sPartyType_New, string sOptions);
	}



	// PortCommand SERVICE CLIENT INTERFACE DEFINITION. --------------------------------
	public interface IPortCommandLinkCallback
	{
		/// <summary>
		/// This is one-way: the service sends it without waiting for the client, so the handler can
		/// return neither a result nor a fault to the sender.
		/// </summary>
		[OperationContract(IsOneWay = true)]   //CallbackContract
		void Script(int iPort, int iCode, string sCode, int lParam1, int lParam2, string sParam1, string sParam2, string sEventXml);
		/// <summary>
		/// Unlike Script, this carries a crn next to the port, along with the same code, parameter
		/// and event XML fields.
		/// </summary>
		[OperationContract(IsOneWay = true)]   //CallbackContract
		void CallState(int iPort, int crn, int iCode, string sCode, int lParam1, int lParam2, string sParam1, string sParam2, string sEventXml);
	}
}
