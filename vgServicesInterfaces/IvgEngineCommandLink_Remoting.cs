/*
 * Declares, as a plain .NET interface, the engine commands an implementer exposes to remoting
 * callers. They cover play, record, script flow, dialing, trace logging, Rv access, line and
 * bridge control, serial output, Vm config and events, line/port mapping, test calls and task
 * kill. Record_Start, Script_Goto, Script_Gosub and Script_Return come as overload ladders, where
 * each longer form appends trailing arguments, so an implementer must supply every rung. The
 * mapping, test and task-kill calls return int; every other command returns a string.
 */
using System;


namespace vgServicesInterfaces
{
    // Unmanaged vg interface
    public interface IvgEngineCommandLink_Remoting
    {
        string Version();

        /// <summary>
        /// All sound files travel in the single sSoundFiles string rather than as an array.
        /// </summary>
        string Play_Start(int iLineId, string sSoundFiles);

        string Play_Stop(int iLineId);

        string Record_Start(int iLineId, string sSoundFile);

        /// <summary>
        /// iPlayBeep is an int, not a bool; the two-argument form leaves it, and sOptions, for the
        /// implementer to default.
        /// </summary>
        string Record_Start(int iLineId, string sSoundFile, int iPlayBeep);

        string Record_Start(int iLineId, string sSoundFile, int iPlayBeep, string sOptions);


        /// <summary>
        /// Takes three line ids: iLineId first, then iLineId1 and iLineId2.
        /// </summary>
        string Record_2Lines_Start(int iLineId, int iLineId1, int iLineId2, string sSoundFile, string sOptions);

        string Record_Stop(int iLineId);

        string Run_ResultReturn(int iLineId, string sResult);
        

        string Script_Goto(int iLineId, string sDestScript);
        
        /// <summary>
        /// Each longer Script_Goto form adds one trailing argument, ending with sRvList.
        /// </summary>
        string Script_Goto(int iLineId, string sDestScript, string sDestModule);

        string Script_Goto(int iLineId, string sDestScript, string sDestModule, string sRvList);


        string Script_Gosub(int iLineId, string sDestScript);

        string Script_Gosub(int iLineId, string sDestScript, string sDestModule);

        string Script_Gosub(int iLineId, string sDestScript, string sDestModule, string sRvList);

        /// <summary>
        /// The Gosub ladder grows up to six arguments; sReturnScript and sReturnModule come last,
        /// after sRvList.
        /// </summary>
        string Script_Gosub(int iLineId, string sDestScript, string sDestModule, string sRvList, string sReturnScript);

        string Script_Gosub(int iLineId, string sDestScript, string sDestModule, string sRvList, string sReturnScript, string sReturnModule);

        
        string Script_Return(int iLineId);

        string Script_Return(int iLineId, string sRvList);

        /// <summary>
        /// Takes no line id; the line is named by the sLineSelection string instead.
        /// </summary>
        string Dialer_MakeCall(string sPhoneNumber, string sLineSelection, string sBridgeAfterDialing, string sScriptToRunAfterDialing);

        /// <summary>
        /// Times are passed here as strings (sActivateTime, sDayTimeStart, sDayTimeStop).
        /// IvgPlugin_Host's version takes them as int, so code bridging the two must convert.
        /// </summary>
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
        
        string Admin_TraceLogAdd(int iLineId, int iLogLevel, string sLogInfo);

        /// <summary>
        /// Has the same arguments as Admin_TraceLogAdd and differs only by name.
        /// </summary>
        string Admin_TraceLogAdd_NoPrefix(int iLineId, int iLogLevel, string sLogInfo);

        string RvGet_All(int iLineId);

        /// <summary>
        /// Takes the same line id as RvGet_All; only the name sets them apart.
        /// </summary>
        string RvGet_AllXml(int iLineId);

        string RvGet(int iLineId, string sRV);

        /// <summary>
        /// The value parameter is named vValue but is typed string.
        /// </summary>
        string RvSet(int iLineId, string sRV, string vValue);

        string RvSet_RvList(int iLineId, string sRvList);

        /// <summary>
        /// Takes a parameter value both as the string sParamVal and as the int lParamVal in one
        /// call.
        /// </summary>
        string SetParam(int iLineId, string sParam, string sParamVal, int lParamVal); 

        string Line_State(int iLineId);

        string Line_State_CallState(int iLineId);

        string Line_State_CurrentModule(int iLineId);

        string Line_Pickup(int iLineId, string sVgScriptToRun);

        string Line_Hangup(int iLineId);

        string Bridge_Connect(
                        string vChannel1,
                        string vChannel2);

        /// <summary>
        /// Bridge calls identify their ends by channel strings, not by int line ids.
        /// </summary>
        string Bridge_Disconnect(
                        string vChannel1,
                        string vChannel2);

        //  Serial Port
        string Serial_Tx(string sSerialPort, string sTxData);

        //  VmbConfig
        string Vm_VmbConfig_Get(string sVmbId, string sTag);
        
        string Vm_VmbConfig_Set(string sVmbId, string sTag, string sNewValue);


        string Vm_DistListConfig_Get(string sDistListId, string sTag);

        string Vm_DistListConfig_Set(string sDistListId, string sTag, string sNewValue);


        string Vm_Event(         int iLineId,
                                 string sEvent,
                                    string sVmbId,
                                    string sParam1,
                                    string sParam2, 
                                    string sParam3);

        //  VmbForwardMsg
        string Vm_ForwardMsg(        int iLineId,
                                        string sVmbId,
                                        string sFileName);



        /// <summary>
        /// Returns int, unlike the string results of the line commands above.
        /// </summary>
        int LineId_To_Port(int iLineId);
        
        int Port_To_LineId(int iPortNumber);


        int Test_AddNumbers(int int1, int int2);
        /// <summary>
        /// Same as Test_AddNumbers plus an iSleepMs argument.
        /// </summary>
        int Test_AddNumbers_Sleep(int int1, int int2, int iSleepMs);


        /// <summary>
        /// The process id and the process handle both arrive as int.
        /// </summary>
        int Process_RequestTaskKill(
            int iLineId,
            int iPID,
            int iProcessHandle);
    }
}
