// STAND-IN for the IVR engine, which is not part of this project and is not rebuilt. It is a
// plain console program that lets the project's clients run: it publishes one command object over
// .NET Remoting at http://localhost:7139/vgIvrRemoting/vgServices and as the WCF PortCommandLink
// service at net.tcp://localhost:7133/PortCommandLink/, keeps each line's call variables in
// memory, and otherwise prints each command it gets with its arguments.
using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.ServiceModel;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using vgServicesInterfaces;

namespace EngineStandIn
{
    class Program
    {
        static void Main(string[] args)
        {
            EngineCommandLink commandLink = new EngineCommandLink();

            ChannelServices.RegisterChannel(new HttpChannel(7139), false);
            RemotingServices.Marshal(commandLink, "vgIvrRemoting/vgServices", typeof(ICommandLink_GenericAllChannels));

            ServiceHost portCommandLinkHost = new ServiceHost(commandLink);
            portCommandLinkHost.AddServiceEndpoint(typeof(IPortCommandLink), new NetTcpBinding(SecurityMode.None), "net.tcp://localhost:7133/PortCommandLink/");
            portCommandLinkHost.Open();

            Console.WriteLine("engine stand-in ready: http://localhost:7139/vgIvrRemoting/vgServices net.tcp://localhost:7133/PortCommandLink/");
            Thread.Sleep(Timeout.Infinite);
        }
    }

    // one object serves both links, so a port's call variables are the same through either
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class EngineCommandLink : MarshalByRefObject, ICommandLink_GenericAllChannels, IPortCommandLink
    {
        // call variables of each line: line id -> (name -> value)
        private readonly Dictionary<int, Dictionary<string, string>> rvByLine = new Dictionary<int, Dictionary<string, string>>();

        // the published object lives as long as the process
        public override object InitializeLifetimeService()
        {
            return null;
        }

        private static string Log(string sCommand, params object[] args)
        {
            Console.WriteLine(sCommand + "(" + string.Join(", ", args) + ")");
            return "";
        }

        private Dictionary<string, string> Rv(int iLineId)
        {
            Dictionary<string, string> rv;
            if (!rvByLine.TryGetValue(iLineId, out rv))
            {
                rv = new Dictionary<string, string>();
                rvByLine[iLineId] = rv;
            }
            return rv;
        }

        // Call variables

        public string RvSet(int iLineId, string sRV, string vValue)
        {
            lock (rvByLine) { Rv(iLineId)[sRV] = vValue; }
            return Log("RvSet", iLineId, sRV, vValue);
        }

        // an RV list reads [name]{value}[name2]{value2}
        public string RvSet_RvList(int iLineId, string sRvList)
        {
            StoreRvList(iLineId, sRvList);
            return Log("RvSet_RvList", iLineId, sRvList);
        }

        // a program's result is an RV list that becomes the port's call variables
        public string Run_ResultReturn(int iLineId, string sResult)
        {
            StoreRvList(iLineId, sResult);
            return Log("Run_ResultReturn", iLineId, sResult);
        }

        private void StoreRvList(int iLineId, string sRvList)
        {
            lock (rvByLine)
            {
                foreach (Match m in Regex.Matches(sRvList, @"\[([^\]]*)\]\{([^}]*)\}"))
                    Rv(iLineId)[m.Groups[1].Value] = m.Groups[2].Value;
            }
        }

        public string RvGet(int iLineId, string sRV)
        {
            Log("RvGet", iLineId, sRV);
            string sValue;
            lock (rvByLine) { return Rv(iLineId).TryGetValue(sRV, out sValue) ? sValue : ""; }
        }

        public string RvGet_All(int iLineId)
        {
            Log("RvGet_All", iLineId);
            StringBuilder sb = new StringBuilder();
            lock (rvByLine)
            {
                foreach (KeyValuePair<string, string> kv in Rv(iLineId))
                    sb.Append("[" + kv.Key + "]{" + kv.Value + "}");
            }
            return sb.ToString();
        }

        public string RvGet_AllXml(int iLineId) { return Log("RvGet_AllXml", iLineId); }

        // System and test commands

        public string Version() { Log("Version"); return "engine stand-in (stubs/)"; }

        public int Test_AddNumbers(int int1, int int2) { Log("Test_AddNumbers", int1, int2); return int1 + int2; }

        public int Test_AddNumbers_Sleep(int int1, int int2, int iSleepMs)
        {
            Log("Test_AddNumbers_Sleep", int1, int2, iSleepMs);
            Thread.Sleep(iSleepMs);
            return int1 + int2;
        }

        // line and port are 1:1
        public int LineId_To_Port(int iLineId) { Log("LineId_To_Port", iLineId); return iLineId; }

        public int Port_To_LineId(int iPortNumber) { Log("Port_To_LineId", iPortNumber); return iPortNumber; }

        // Every other command is printed and answers "" (0 for the int ones)

        public string Action(int iLineId, string sAction, int iParam1, int iParam2, int iParam3, string sParam1, string sParam2, string sParam3) { return Log("Action", iLineId, sAction, iParam1, iParam2, iParam3, sParam1, sParam2, sParam3); }
        public string Admin_TraceLogAdd(int iLineId, int iLogLevel, string sLogInfo) { return Log("Admin_TraceLogAdd", iLineId, iLogLevel, sLogInfo); }
        public string Admin_TraceLogAdd_NoPrefix(int iLineId, int iLogLevel, string sLogInfo) { return Log("Admin_TraceLogAdd_NoPrefix", iLineId, iLogLevel, sLogInfo); }
        public string Trace(int iLineId, string sLogInfo) { return Log("Trace", iLineId, sLogInfo); }
        public string Trace_NoPrefix(int iLineId, string sLogInfo) { return Log("Trace_NoPrefix", iLineId, sLogInfo); }
        public string Play_Start(int iLineId, string sSoundFiles) { return Log("Play_Start", iLineId, sSoundFiles); }
        public string Play_Stop(int iLineId) { return Log("Play_Stop", iLineId); }
        public string Record_Start(int iLineId, string sSoundFile) { return Log("Record_Start", iLineId, sSoundFile); }
        public string Record_Start(int iLineId, string sSoundFile, int iPlayBeep) { return Log("Record_Start", iLineId, sSoundFile, iPlayBeep); }
        public string Record_Start(int iLineId, string sSoundFile, int iPlayBeep, string sOptions) { return Log("Record_Start", iLineId, sSoundFile, iPlayBeep, sOptions); }
        public string Record_2Lines_Start(int iLineId, int iLineId1, int iLineId2, string sSoundFile, string sOptions) { return Log("Record_2Lines_Start", iLineId, iLineId1, iLineId2, sSoundFile, sOptions); }
        public string Record_Stop(int iLineId) { return Log("Record_Stop", iLineId); }
        public string Script_Goto(int iLineId, string sDestScript) { return Log("Script_Goto", iLineId, sDestScript); }
        public string Script_Goto(int iLineId, string sDestScript, string sDestModule) { return Log("Script_Goto", iLineId, sDestScript, sDestModule); }
        public string Script_Goto(int iLineId, string sDestScript, string sDestModule, string sRvList) { return Log("Script_Goto", iLineId, sDestScript, sDestModule, sRvList); }
        public string Script_Gosub(int iLineId, string sDestScript) { return Log("Script_Gosub", iLineId, sDestScript); }
        public string Script_Gosub(int iLineId, string sDestScript, string sDestModule) { return Log("Script_Gosub", iLineId, sDestScript, sDestModule); }
        public string Script_Gosub(int iLineId, string sDestScript, string sDestModule, string sRvList) { return Log("Script_Gosub", iLineId, sDestScript, sDestModule, sRvList); }
        public string Script_Gosub(int iLineId, string sDestScript, string sDestModule, string sRvList, string sReturnScript) { return Log("Script_Gosub", iLineId, sDestScript, sDestModule, sRvList, sReturnScript); }
        public string Script_Gosub(int iLineId, string sDestScript, string sDestModule, string sRvList, string sReturnScript, string sReturnModule) { return Log("Script_Gosub", iLineId, sDestScript, sDestModule, sRvList, sReturnScript, sReturnModule); }
        public string Script_Return(int iLineId) { return Log("Script_Return", iLineId); }
        public string Script_Return(int iLineId, string sRvList) { return Log("Script_Return", iLineId, sRvList); }
        public string Dialer_MakeCall(string sPhoneNumber, string sLineSelection, string sBridgeAfterDialing, string sScriptToRunAfterDialing) { return Log("Dialer_MakeCall", sPhoneNumber, sLineSelection, sBridgeAfterDialing, sScriptToRunAfterDialing); }
        public string Dialer_OutDialQueAdd(string sPhoneNumber, string sPhoneNumberPrefix, string sActivateTime, string sDayTimeStart, string sDayTimeStop, string sDaysCallAllowed, string sLineSelection, string sCampaignName, int iPriority, string sOnAnswerLive, string sOnAnswerMachine, string sOnAnswerFax, string sOnNotAnswered, string sOnRetriesExhausted, int iAnswerTimeout, int iRetriesLeft, int iRetriesDelay, string sRV, string sCallOptions, string sEscalationCalls)
        {
            return Log("Dialer_OutDialQueAdd", sPhoneNumber, sPhoneNumberPrefix, sActivateTime, sDayTimeStart, sDayTimeStop, sDaysCallAllowed, sLineSelection, sCampaignName, iPriority, sOnAnswerLive, sOnAnswerMachine, sOnAnswerFax, sOnNotAnswered, sOnRetriesExhausted, iAnswerTimeout, iRetriesLeft, iRetriesDelay, sRV, sCallOptions, sEscalationCalls);
        }
        public string SetParam(int iLineId, string sParam, string sParamVal, int lParamVal) { return Log("SetParam", iLineId, sParam, sParamVal, lParamVal); }
        public string Line_State(int iLineId) { return Log("Line_State", iLineId); }
        public string Line_State_CallState(int iLineId) { return Log("Line_State_CallState", iLineId); }
        public string Line_State_CurrentModule(int iLineId) { return Log("Line_State_CurrentModule", iLineId); }
        public string Line_Pickup(int iLineId, string sVgScriptToRun) { return Log("Line_Pickup", iLineId, sVgScriptToRun); }
        public string Line_Hangup(int iLineId) { return Log("Line_Hangup", iLineId); }
        public string Bridge_Connect(string vChannel1, string vChannel2) { return Log("Bridge_Connect", vChannel1, vChannel2); }
        public string Bridge_Disconnect(string vChannel1, string vChannel2) { return Log("Bridge_Disconnect", vChannel1, vChannel2); }
        public string Serial_Tx(string sSerialPort, string sTxData) { return Log("Serial_Tx", sSerialPort, sTxData); }
        public string Vm_VmbConfig_Get(string sVmbId, string sTag) { return Log("Vm_VmbConfig_Get", sVmbId, sTag); }
        public string Vm_VmbConfig_Set(string sVmbId, string sTag, string sNewValue) { return Log("Vm_VmbConfig_Set", sVmbId, sTag, sNewValue); }
        public string Vm_DistListConfig_Get(string sDistListId, string sTag) { return Log("Vm_DistListConfig_Get", sDistListId, sTag); }
        public string Vm_DistListConfig_Set(string sDistListId, string sTag, string sNewValue) { return Log("Vm_DistListConfig_Set", sDistListId, sTag, sNewValue); }
        public string Vm_Event(int iLineId, string sEvent, string sVmbId, string sParam1, string sParam2, string sParam3) { return Log("Vm_Event", iLineId, sEvent, sVmbId, sParam1, sParam2, sParam3); }
        public string Vm_ForwardMsg(int iLineId, string sVmbId, string sFileName) { return Log("Vm_ForwardMsg", iLineId, sVmbId, sFileName); }
        public int Process_RequestTaskKill(int iLineId, int iPID, int iProcessHandle) { Log("Process_RequestTaskKill", iLineId, iPID, iProcessHandle); return 0; }
        public string SpeechRecognize_Start(int iPort, int iActionID, string sMsgBodyDefineGrammar, string sMsgBodyRecognize, string sOptionsXML) { return Log("SpeechRecognize_Start", iPort, iActionID, sMsgBodyDefineGrammar, sMsgBodyRecognize, sOptionsXML); }
        public string SpeechRecognize_Stop(int iPort, int iActionID, string sOptionsXML) { return Log("SpeechRecognize_Stop", iPort, iActionID, sOptionsXML); }
        public int Events_Subscribe(int iPort, string sClientName, string sEventsList) { Log("Events_Subscribe", iPort, sClientName, sEventsList); return 0; }
        public int Events_Unsubscribe(int iPort, string sClientName, string sEventsList) { Log("Events_Unsubscribe", iPort, sClientName, sEventsList); return 0; }
        public int conf_create(string iLineId_New1, string sPartyType_New1, string iLineId_New2, string sPartyType_New2, string iLineId_New3, string sPartyType_New3, string sOptions) { Log("conf_create", iLineId_New1, sPartyType_New1, iLineId_New2, sPartyType_New2, iLineId_New3, sPartyType_New3, sOptions); return 0; }
        public int conf_add(string iLineId_InConf, string iLineId_New, string sPartyType_New, string sOptions) { Log("conf_add", iLineId_InConf, iLineId_New, sPartyType_New, sOptions); return 0; }
        public int conf_remove(string iLineId_ToRemove, string sOptions) { Log("conf_remove", iLineId_ToRemove, sOptions); return 0; }
        public int conf_change(string iLineId_ToChange, string sPartyType_New, string sOptions) { Log("conf_change", iLineId_ToChange, sPartyType_New, sOptions); return 0; }
    }
}
