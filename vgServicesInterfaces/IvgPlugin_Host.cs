/*
 * Declares the command contract a host offers to plugins, plus the single-method interface a
 * plugin implements. IvgPlugin_Host lists the same commands as IvgEngineCommandLink_Remoting but
 * keeps only the longest form of each overloaded command, so callers must pass every argument. Its
 * Dialer_OutDialQueAdd takes the activate and day start/stop times as int rather than string.
 * IvgPlugin_Simpele holds one Run method that takes a line id and a string and returns a string.
 */
using System;


namespace vgServicesInterfaces
{
    // Unmanaged vg interface
    public interface IvgPlugin_Host
    {
        string Version();

        string Play_Start(int iLineId, string sSoundFiles);

        string Play_Stop(int iLineId);


        /// <summary>
        /// Only the four-argument form exists here, so callers must pass iPlayBeep and sOptions
        /// even where the remoting interface offers shorter overloads.
        /// </summary>
        string Record_Start(int iLineId, string sSoundFile, int iPlayBeep, string sOptions);

        string Record_2Lines_Start(int iLineId, int iLineId1, int iLineId2, string sSoundFile, string sOptions);

        string Record_Stop(int iLineId);


        string Run_ResultReturn(int iLineId, string sResult);


        /// <summary>
        /// The single Script_Goto form always includes sDestModule and sRvList.
        /// </summary>
        string Script_Goto(int iLineId, string sDestScript, string sDestModule, string sRvList);

        /// <summary>
        /// The Gosub form requires the return script and module, because no shorter overloads exist
        /// on this interface.
        /// </summary>
        string Script_Gosub(int iLineId, string sDestScript, string sDestModule, string sRvList, string sReturnScript, string sReturnModule);
        
        /// <summary>
        /// Script_Return always takes sRvList here, with no one-argument form.
        /// </summary>
        string Script_Return(int iLineId, string sRvList);


        string Dialer_MakeCall(string sPhoneNumber, string sLineSelection, string sBridgeAfterDialing, string sScriptToRunAfterDialing);

        /// <summary>
        /// The three time arguments are ints here (iActivateTime, iDayTimeStart, iDayTimeStop),
        /// where the remoting and COM interfaces take strings; all other arguments keep the same
        /// order.
        /// </summary>
        string Dialer_OutDialQueAdd(
                                    string sPhoneNumber,
                                    string sPhoneNumberPrefix,
                                    int iActivateTime,
                                    int iDayTimeStart,
                                    int iDayTimeStop,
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
        /// The NoPrefix variant takes the same arguments as Admin_TraceLogAdd.
        /// </summary>
        string Admin_TraceLogAdd_NoPrefix(int iLineId, int iLogLevel, string sLogInfo);


        string RvGet_All(int iLineId);

        string RvGet_AllXml(int iLineId);

        string RvGet(int iLineId, string sRV);

        string RvSet(int iLineId, string sRV, string vValue);

        string RvSet_RvList(int iLineId, string sRvList);


        /// <summary>
        /// Carries the value both as the string sParamVal and as the int lParamVal.
        /// </summary>
        string SetParam(int iLineId, string sParam, string sParamVal, int lParamVal);
        
        string Line_State(int iLineId);

        string Line_State_CallState(int iLineId);

        string Line_State_CurrentModule(int iLineId);


        string Line_Pickup(int iLineId, string sVgScriptToRun);

        string Line_Hangup(int iLineId);

        string Bridge_Connect(string vChannel1, string vChannel2);

        string Bridge_Disconnect(string vChannel1, string vChannel2);


        //  Serial Port
        string Serial_Tx(string sSerialPort, string sTxData);

        //  VmbConfig
        string Vm_VmbConfig_Get(string sVmbId, string sTag);

        string Vm_VmbConfig_Set(string sVmbId, string sTag, string sNewValue);

        string Vm_DistListConfig_Get(string sDistListId, string sTag);

        string Vm_DistListConfig_Set(string sDistListId, string sTag, string sNewValue);

        string Vm_Event(int iLineId, string sEvent, string sVmbId, string sParam1, string sParam2, string sParam3);

        //  VmbForwardMsg
        string Vm_ForwardMsg(int iLineId, string sVmbId, string sFileName);



        /// <summary>
        /// The mapping calls return int, unlike the string results of the line commands.
        /// </summary>
        int LineId_To_Port(int iLineId);

        int Port_To_LineId(int iPortNumber);


        int Test_AddNumbers(int int1, int int2);
        int Test_AddNumbers_Sleep(int int1, int int2, int iSleepMs);


        /// <summary>
        /// The process id and handle are passed as int.
        /// </summary>
        int Process_RequestTaskKill(
            int iLineId,
            int iPID,
            int iProcessHandle);
    }


    // Managed interface to provide to developer in Visual Studio
    public interface IvgPlugin_Simpele
    {
         /// <summary>
         /// The one member a plugin supplies: a line id and a string in, a string out.
         /// </summary>
         string Run(int iLineId, string sIn);
    }
}
