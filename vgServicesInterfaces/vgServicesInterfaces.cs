/*
 * Declares the COM-visible contract: a dual command interface with a fixed GUID and explicit
 * DispIds, and an IDispatch-only interface holding two event callbacks. Late-bound clients call by
 * DispId, so each number must stay with its command. Early-bound clients use the vtable, whose
 * layout follows declaration order, so members must not be reordered. The command set parallels
 * the .NET interfaces with one form per command. It has a single trace-log call and no SetParam,
 * and adds Test_AddNumbers_COM plus Events_Subscribe and Events_Unsubscribe. Both event methods
 * return void.
 */
using System;
using System.Runtime.InteropServices;


namespace vgServicesInterfaces
{
    // **********************************************************************************
    // COM +  interface
    // **********************************************************************************
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisibleAttribute(true)]
    [GuidAttribute("91564F22-8000-4622-94F4-B0E0FD265F73")]
    public interface I_COM_vgServices_CommandLink
    {

        //
        // System Commands
        //
        [DispId(1)]
        string Version();


        //
        // Play Commands
        //
        [DispId(2)]
        string Play_Start(int iLineId, string sSoundFiles);


        /// <summary>
        /// Each DispId is fixed per command; changing a number breaks late-bound callers that have
        /// cached it.
        /// </summary>
        [DispId(3)]
        string Play_Stop(int iLineId);


        //
        // Record Commands
        //
        [DispId(4)]
        string Record_Start(int iLineId, string sSoundFile, int iPlayBeep);

        /// <summary>
        /// The options parameter is named strOptions here, where the .NET interfaces use sOptions.
        /// </summary>
        [DispId(5)]
        string Record_2Lines_Start(int iLineId, int iLineId1, int iLineId2, string sSoundFile, string strOptions);


        [DispId(6)]
        string Record_Stop(int iLineId);


        //
        // Script control Commands
        //
        [DispId(7)]
        string Run_ResultReturn(int iLineId, string sResult);


        /// <summary>
        /// COM has no method overloading, so each script command appears once. Goto and Gosub take
        /// their full argument lists.
        /// </summary>
        [DispId(8)]
        string Script_Goto(int iLineId, string sDestScript, string sDestModule, string sRvList);

        /// <summary>
        /// Callers must supply the return script and module on every Gosub.
        /// </summary>
        [DispId(9)]
        string Script_Gosub(int iLineId, string sDestScript, string sDestModule, string sRvList, string sReturnScript, string sReturnModule);

        [DispId(10)]
        string Script_Return(int iLineId, string sRvList);


        //
        // Dialer Commands
        //
        [DispId(11)]
        string Dialer_MakeCall(string sPhoneNumber, string sLineSelection, string sBridgeAfterDialing, string sScriptToRunAfterDialing);

        /// <summary>
        /// The times are strings, matching the remoting interface rather than IvgPlugin_Host's int
        /// form.
        /// </summary>
        [DispId(12)]
        string Dialer_OutDialQueAdd(
                                    string sPhoneNumber,
                                    string sPhoneNumberPrefix,
                                    string sActivateTime,
                                    string sDayTimeStart,
                                    string sDayTimeStop,
                                    string sDaysCallAllowed,
                                    string sLineSelection,
                                    string sCampaignName,
                                    int iPriority,
                                    string sOnAnswerLive,
                                    string sOnAnswerMachine,
                                    string sOnAnswerFax,
                                    string sOnNotAnswered,
                                    string sOnRetriesExhausted,
                                    int iAnswerTimeout,
                                    int iRetriesLeft,
                                    int iRetriesDelay,
                                    string sRV,
                                    string sCallOptions,
                                    string sEscalationCalls);


        //
        // Admin Commands
        //
        [DispId(13)]
        string Admin_TraceLogAdd(int iLineId, int iLogLevel, string sLogInfo);


        //
        // RV commands
        //
        [DispId(14)]
        string RvGet_All(int iLineId);

        [DispId(15)]
        string RvGet_AllXml(int iLineId);
        
        [DispId(16)]
        string RvGet(int iLineId, string sRV);

        /// <summary>
        /// The value parameter is sValue here, where the .NET interfaces name it vValue.
        /// </summary>
        [DispId(17)]
        string RvSet(int iLineId, string sRV, string sValue);


        [DispId(18)]
        string RvSet_RvList(int iLineId, string sRvList);


        //
        // Line control
        //
        [DispId(19)]
        string Line_State(int iLineId);

        [DispId(20)]
        string Line_State_CallState(int iLineId);

        [DispId(21)]
        string Line_State_CurrentModule(int iLineId);

        [DispId(22)]
        string Line_Pickup(int iLineId, string sVgScriptToRun);


        [DispId(23)]
        string Line_Hangup(int iLineId);


        /// <summary>
        /// Bridge_Connect names its channels sChannel1/sChannel2, while Bridge_Disconnect uses
        /// vChannel1/vChannel2.
        /// </summary>
        [DispId(24)]
        string Bridge_Connect(
                        string sChannel1,
                        string sChannel2);


        [DispId(25)]
        string Bridge_Disconnect(
                        string vChannel1,
                        string vChannel2);


        [DispId(26)]
        string Serial_Tx(string sSerialPort, string sTxData);


        //  VmbConfig
        [DispId(27)]
        string Vm_VmbConfig_Get(string sVmbId, string sTag);

        /// <summary>
        /// Takes sKey where the .NET interfaces use sTag; the argument position is unchanged.
        /// </summary>
        [DispId(28)]
        string Vm_VmbConfig_Set(string sVmbId, string sKey, string sValue);

        [DispId(29)]
        string Vm_DistListConfig_Get(string sDistListId, string sKey);

        [DispId(30)]
        string Vm_DistListConfig_Set(string sDistListId, string sKey, string sValue);



        //  Voicemail events
        [DispId(31)]
        string Vm_Event(int iLineId,
                                string sEvent,
                                string sVmbId,
                                string sParam1,
                                string sParam2,
                                string sParam3);

        [DispId(32)]
        string Vm_ForwardMsg(int iLineId, string sVmbId, string sFileName);



        /// <summary>
        /// Returns int, so COM callers receive a number rather than a string result.
        /// </summary>
        [DispId(34)]
        int LineId_To_Port(int iLineId);

        [DispId(35)]
        int Port_To_LineId(int iPort);


        /// <summary>
        /// Exists only on the COM interface, alongside Test_AddNumbers with the same two-int
        /// signature.
        /// </summary>
        [DispId(36)]
        int Test_AddNumbers_COM(int x, int y);

        [DispId(37)]
        int Test_AddNumbers(int x, int y);

        /// <summary>
        /// Takes a third int, iSleep, after the two addends.
        /// </summary>
        [DispId(38)]
        int Test_AddNumbers_Sleep(int x, int y, int iSleep);


        /// <summary>
        /// The process id and handle cross COM as plain ints.
        /// </summary>
        [DispId(39)]
        int Process_RequestTaskKill(
            int iLineId,
            int iPID,
            int iProcessHandle);


        /// <summary>
        /// Takes a line id, a client name and an events list, and returns int. Neither .NET
        /// interface declares it.
        /// </summary>
        [DispId(40)]
        int Events_Subscribe(int iLineId, string sClientName, string sEventsList);

        /// <summary>
        /// Takes the same three arguments as Events_Subscribe.
        /// </summary>
        [DispId(41)]
        int Events_Unsubscribe(int iLineId, string sClientName, string sEventsList);
    }


    /// <summary>
    /// Declared IDispatch-only, so its methods are reached through Invoke by DispId rather than
    /// through a vtable.
    /// </summary>
    [GuidAttribute("7C649B80-ECBD-40dd-8966-32DDC430F09C")]
    [ComVisibleAttribute(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface I_COM_vgServices_CommandLink_Events
    {
        /// <summary>
        /// Passes each event both as separate fields (codes, two ints, two strings) and as one
        /// sEventXml string. Void means the receiver returns nothing to the caller.
        /// </summary>
        [DispId(1)]
        void ScriptEvent(
            int iLineId,
            int iCode,
            string sCode,
            int lParam1,
            int lParam2,
            string sParam1,
            string sParam2,
            string sEventXml);


        /// <summary>
        /// Has the same fields as ScriptEvent, plus an extra int, crn, right after the line id.
        /// Positional callers must therefore shift every later argument by one.
        /// </summary>
        [DispId(2)]
        void CallStateEvent(
            int iLineId,
            int crn,
            int iCode,
            string sCode,
            int lParam1,
            int lParam2,
            string sParam1,
            string sParam2,
            string sEventXml);
    }
}
