/*
 * Exposes a set of call-control, line, recording, script, voicemail and conference commands by
 * forwarding them to a remote object reached through .NET Remoting over an HTTP channel on
 * localhost. Construction builds and registers the channel, then asks Activator for a proxy to the
 * vgServicesInterfaces contract, storing it in a shared field that every forwarding method uses.
 * Setup swallows every exception, so a constructed instance may hold no proxy. In that case each
 * forwarding method throws NullReferenceException when called. Test_AddNumbers_COM and the two
 * Events methods never touch the proxy.
 */
using System;
using System.Runtime.InteropServices;

using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;

using vgServicesInterfaces;


namespace VoiceGuide.Activity.Client {
    /// <summary>
    /// ClassInterfaceType.None tells COM interop not to generate a class interface for this type.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class CommandLink {
        /// <summary>
        /// Remote proxy shared by all forwarding methods; it stays null after the "WCF" constructor
        /// path, or when channel creation or the GetObject call fails.
        /// </summary>
        internal ICommandLink_GenericAllChannels connectorToVoiceGuideCommandLink;

        /// <summary>
        /// Kept as a string because it is concatenated into the connect string below, so changing
        /// it also changes the URL the proxy targets.
        /// </summary>
        const string strVgServicesRemotingChannel_Port = "7139";
        const string strVgServicesRemoting_ConnectString = "http://localhost:" + strVgServicesRemotingChannel_Port + "/vgIvrRemoting/vgServices";

        /// <summary>
        /// Held so the registered channel remains referenced for the life of the object.
        /// </summary>
        internal HttpChannel chan;

        /// <summary>
        /// Writes to the console, not to the remote trace log, so it works before a proxy exists;
        /// the prefix is hours, minutes, seconds and milliseconds, for example "143005.120
        /// message".
        /// </summary>
        private void trace(String log) {
            Console.WriteLine(System.DateTime.Now.ToString("HHmmss.fff") + " " + log);
        }

        /// <summary>
        /// Only the exact, case-sensitive string "WCF" skips setup and leaves the proxy null; any
        /// other value sets up remoting, and a null argument throws NullReferenceException from
        /// Equals.
        /// </summary>
        public CommandLink(String strTypeOfConnectionToVoiceGuide) {
            if ( strTypeOfConnectionToVoiceGuide.Equals("WCF") ) {
                // not supported
            } else {
                CommandLink_SetupConnectionToVG_RemotingOverHttp();
            }
        }

        /// <summary>
        /// Parameterless entry point; unlike the other constructor it always runs the remoting
        /// setup.
        /// </summary>
        public CommandLink() {
            CommandLink_SetupConnectionToVG_RemotingOverHttp();
        }

        /// <summary>
        /// Steps run in order: create channel, register it, get the proxy, then make one remote log
        /// call; each step's exception is swallowed so the constructor itself never throws from
        /// here.
        /// </summary>
        private void CommandLink_SetupConnectionToVG_RemotingOverHttp() {
            trace("CommandLink_SetupConnectionToVG_RemotingOverHttp start");

            // If the channel cannot be built, setup stops before registration and the proxy field
            // stays null.
            try {
                chan = new HttpChannel();
            } catch { return; }

            try {
                trace("CommandLink_SetupConnectionToVG_RemotingOverHttp RegisterChannel call");
                // The second argument turns off channel security. Registering a second channel
                // under the same name throws, which is swallowed, so a later instance in the same
                // process still goes on to request its proxy.
                ChannelServices.RegisterChannel(chan, false);
            }
            catch {}

            try {
                // GetObject returns a proxy for the interface at the connect string; the cast lets
                // the forwarding methods call the contract directly.
                connectorToVoiceGuideCommandLink = (ICommandLink_GenericAllChannels)Activator.GetObject(typeof(ICommandLink_GenericAllChannels), strVgServicesRemoting_ConnectString);
            }
            catch {}

            // Avoids the log call below when no proxy was obtained.
            if ( connectorToVoiceGuideCommandLink == null ) return;

            try {
                // Proxy creation alone does not show that the service answers. This line makes the
                // first remote call, and its failure is ignored, so an unreachable service shows
                // up only on a later forwarded call. The -1 and 8 are passed through unchanged.
                connectorToVoiceGuideCommandLink.Admin_TraceLogAdd_NoPrefix(-1, 8, "api   CommandLink_SetupConnectionToVG_RemotingOverHttp completed");
            }
            catch {}
        }

        /// <summary>
        /// Round trip through the remote service, unlike Test_AddNumbers_COM, so it exercises the
        /// whole channel.
        /// </summary>
        public int Test_AddNumbers(int x, int y) {
            return connectorToVoiceGuideCommandLink.Test_AddNumbers(x, y);
        }

        /// <summary>
        /// Computed locally with no remoting, so it works even when the proxy is null; in an
        /// unchecked context int.MaxValue + 1 wraps to int.MinValue.
        /// </summary>
        public int Test_AddNumbers_COM(int x, int y) {
            return x + y;
        }

        /// <summary>
        /// The sleep value is passed unchanged to the service; the call blocks until the remote
        /// method returns.
        /// </summary>
        public int Test_AddNumbers_Sleep(int x, int y, int iSleep) {
            return connectorToVoiceGuideCommandLink.Test_AddNumbers_Sleep(x, y, iSleep);
        }

        /// <summary>
        /// Returns the remote service's version string, not this client's.
        /// </summary>
        public String Version() {
            return connectorToVoiceGuideCommandLink.Version();
        }

        /// <summary>
        /// Mapping between line ids and port numbers is done entirely by the service;
        /// Port_To_LineId below is its counterpart.
        /// </summary>
        public int LineId_To_Port(int iLineId) {
            return connectorToVoiceGuideCommandLink.LineId_To_Port(iLineId);
        }

        public int Port_To_LineId(int iPortNumber) {
            return connectorToVoiceGuideCommandLink.Port_To_LineId(iPortNumber);
        }

        // Not supported 
        public int Events_Subscribe(int iLineId, String sClientName, String sEventsList) {
            // Returns -1 immediately without contacting the service, and all three arguments are
            // ignored.
            return -1;
        }

        // Not supported 
        public int Events_Unsubscribe(int iLineId, String sClientName, String sEventsList) {
            // Same as Events_Subscribe: -1 with no remote call and the arguments unused.
            return -1;
        }

        /// <summary>
        /// Forwards to the service's trace log, unlike the private trace helper that writes to the
        /// console.
        /// </summary>
        public String Admin_TraceLogAdd(int iLineId, int iLogLevel, String sLogInfo) {
            return connectorToVoiceGuideCommandLink.Admin_TraceLogAdd(iLineId, iLogLevel, sLogInfo);
        }

        public String Admin_TraceLogAdd_NoPrefix(int iLineId, int iLogLevel, String sLogInfo) {
            return connectorToVoiceGuideCommandLink.Admin_TraceLogAdd_NoPrefix(iLineId, iLogLevel, sLogInfo);
        }

        /// <summary>
        /// Same pattern with no log level argument; the level applied is decided by the service.
        /// </summary>
        public String Trace(int iLineId, String sLogInfo) {
            return connectorToVoiceGuideCommandLink.Trace(iLineId, sLogInfo);
        }

        public String Trace_NoPrefix(int iLineId, String sLogInfo) {
            return connectorToVoiceGuideCommandLink.Trace_NoPrefix(iLineId, sLogInfo);
        }

        /// <summary>
        /// Channel identifiers are strings passed through as given; Bridge_Disconnect takes the
        /// same pair.
        /// </summary>
        public String Bridge_Connect(String sChannel1, String sChannel2) {
            return connectorToVoiceGuideCommandLink.Bridge_Connect(sChannel1, sChannel2);
        }

        public String Bridge_Disconnect(String sChannel1, String sChannel2) {
            return connectorToVoiceGuideCommandLink.Bridge_Disconnect(sChannel1, sChannel2);
        }

        /// <summary>
        /// All four arguments are strings forwarded unchanged; their format is interpreted by the
        /// service.
        /// </summary>
        public String Dialer_MakeCall(String sPhoneNumber, String sLineSelection, String sBridgeAfterDialing, String sScriptToRunAfterDialing) {
            return connectorToVoiceGuideCommandLink.Dialer_MakeCall(sPhoneNumber, sLineSelection, sBridgeAfterDialing, sScriptToRunAfterDialing);
        }

        public String Dialer_OutDialQueAdd(
                                            String sPhoneNumber,
                                            String sPhoneNumberPrefix,
                                            String sActivateTime,
                                            String sDayTimeStart,
                                            String sDayTimeStop,
                                            String sDaysCallAllowed,
                                            String sLineSelection,
                                            String sCampaignName,
                                            int iPriority,
                                            String sOnAnswerLive,
                                            String sOnAnswerMachine,
                                            String sOnAnswerFax,
                                            String sOnNotAnswered,
                                            String sOnRetriesExhausted,
                                            int iAnswerTimeout,
                                            int iRetriesLeft,
                                            int iRetriesDelay,
                                            String sRV,
                                            String sCallOptions,
                                            String sEscalationCalls
                                          ) {
            // Arguments are passed positionally, so any change to the interface's parameter order
            // must be mirrored here or values will land in the wrong slots without a compile error
            // where types match.
            return connectorToVoiceGuideCommandLink.Dialer_OutDialQueAdd(sPhoneNumber, sPhoneNumberPrefix, sActivateTime, sDayTimeStart, sDayTimeStop, sDaysCallAllowed, sLineSelection, sCampaignName, iPriority, sOnAnswerLive, sOnAnswerMachine, sOnAnswerFax, sOnNotAnswered, sOnRetriesExhausted, iAnswerTimeout, iRetriesLeft, iRetriesDelay, sRV, sCallOptions, sEscalationCalls);
        }

        /// <summary>
        /// Line commands from here on take a line id and return the service's string result
        /// unchanged.
        /// </summary>
        public String Line_Hangup(int iLineId) {
            return connectorToVoiceGuideCommandLink.Line_Hangup(iLineId);
        }

        public String Line_Pickup(int iLineId, String sVgScriptToRun) {
            return connectorToVoiceGuideCommandLink.Line_Pickup(iLineId, sVgScriptToRun);
        }

        public String Line_State(int iLineId) {
            return connectorToVoiceGuideCommandLink.Line_State(iLineId);
        }

        public String Line_State_CallState(int iLineId) {
            return connectorToVoiceGuideCommandLink.Line_State_CallState(iLineId);
        }

        public String Line_State_CurrentModule(int iLineId) {
            return connectorToVoiceGuideCommandLink.Line_State_CurrentModule(iLineId);
        }

        public String Play_Start(int iLineId, String sSoundFiles) {
            return connectorToVoiceGuideCommandLink.Play_Start(iLineId, sSoundFiles);
        }

        public String Play_Stop(int iLineId) {
            return connectorToVoiceGuideCommandLink.Play_Stop(iLineId);
        }

        /// <summary>
        /// One of the few forwarding methods returning int; the process id and handle are passed
        /// through as given.
        /// </summary>
        public int Process_RequestTaskKill(int iLineId, int iPID, int iProcessHandle) {
            return connectorToVoiceGuideCommandLink.Process_RequestTaskKill(iLineId, iPID, iProcessHandle);
        }

        public String Record_Start(int iLineId, String sSoundFile, int iPlayBeep) {
            return connectorToVoiceGuideCommandLink.Record_Start(iLineId, sSoundFile, iPlayBeep);
        }

        /// <summary>
        /// Takes a separate id for the issuing line and for each of the two recorded lines.
        /// </summary>
        public String Record_2Lines_Start(int iLineId, int iLineId1, int iLineId2, String sSoundFile, String strOptions) {
            return connectorToVoiceGuideCommandLink.Record_2Lines_Start(iLineId, iLineId1, iLineId2, sSoundFile, strOptions);
        }

        public String Record_Stop(int iLineId) {
            return connectorToVoiceGuideCommandLink.Record_Stop(iLineId);
        }

        /// <summary>
        /// Forwards sResult for the given line unchanged.
        /// </summary>
        public String Run_ResultReturn(int iLineId, String sResult)
        {
            return connectorToVoiceGuideCommandLink.Run_ResultReturn(iLineId, sResult);
        }

        /// <summary>
        /// RvGet_AllXml below is the XML-formatted variant of the same request.
        /// </summary>
        public String RvGet_All(int iLineId) {
            return connectorToVoiceGuideCommandLink.RvGet_All(iLineId);
        }

        public String RvGet_AllXml(int iLineId) {
            return connectorToVoiceGuideCommandLink.RvGet_AllXml(iLineId);
        }

        public String RvGet(int iLineId, String sRV) {
            return connectorToVoiceGuideCommandLink.RvGet(iLineId, sRV);
        }

        public String RvSet(int iLineId, String sRV, String sValue) {
            return connectorToVoiceGuideCommandLink.RvSet(iLineId, sRV, sValue);
        }

        /// <summary>
        /// sRvList is passed as one string; how it is split into variables is decided by the
        /// service.
        /// </summary>
        public String RvSet_RvList(int iLineId, String sRvList) {
            return connectorToVoiceGuideCommandLink.RvSet_RvList(iLineId, sRvList);
        }

        public String Script_Goto(int iLineId, String sDestScript, String sDestModule, String sRvList) {
            return connectorToVoiceGuideCommandLink.Script_Goto(iLineId, sDestScript, sDestModule, sRvList);
        }

        /// <summary>
        /// Also carries sReturnScript and sReturnModule, which Script_Goto does not.
        /// </summary>
        public String Script_Gosub(int iLineId, String sDestScript, String sDestModule, String sRvList, String sReturnScript, String sReturnModule) {
            return connectorToVoiceGuideCommandLink.Script_Gosub(iLineId, sDestScript, sDestModule, sRvList, sReturnScript, sReturnModule);
        }

        public String Script_Return(int iLineId, String sRvList) {
            return connectorToVoiceGuideCommandLink.Script_Return(iLineId, sRvList);
        }

        /// <summary>
        /// The serial port is named by string and handled on the service side, not in this process.
        /// </summary>
        public String Serial_Tx(String sSerialPort, String sTxData) {
            return connectorToVoiceGuideCommandLink.Serial_Tx(sSerialPort, sTxData);
        }

        /// <summary>
        /// Voicemail box and distribution list settings are read and written through the service by
        /// id and key.
        /// </summary>
        public String Vm_VmbConfig_Get(String sVmbId, String sTag) {
            return connectorToVoiceGuideCommandLink.Vm_VmbConfig_Get(sVmbId, sTag);
        }

        public String Vm_VmbConfig_Set(String sVmbId, String sKey, String sValue) {
            return connectorToVoiceGuideCommandLink.Vm_VmbConfig_Set(sVmbId, sKey, sValue);
        }

        public String Vm_DistListConfig_Get(String sDistListId, String sKey) {
            return connectorToVoiceGuideCommandLink.Vm_DistListConfig_Get(sDistListId, sKey);
        }

        public String Vm_DistListConfig_Set(String sDistListId, String sKey, String sValue) {
            return connectorToVoiceGuideCommandLink.Vm_DistListConfig_Set(sDistListId, sKey, sValue);
        }

        public String Vm_Event(int iLineId, String sEvent, String sVmbId, String sParam1, String sParam2, String sParam3) {
            return connectorToVoiceGuideCommandLink.Vm_Event(iLineId, sEvent, sVmbId, sParam1, sParam2, sParam3);
        }

        public String Vm_ForwardMsg(int iLineId, String sVmbId, String sFileName) {
            return connectorToVoiceGuideCommandLink.Vm_ForwardMsg(iLineId, sVmbId, sFileName);
        }

        // Conference functions

        public int conf_create(String sLineId_New1, String sPartyType_New1, String sLineId_New2, String sPartyType_New2, String sLineId_New3, String sPartyType_New3, String sOptions) {
            // Takes exactly three line id and party type pairs plus options, all as strings, and
            // returns the service's integer result.
            return connectorToVoiceGuideCommandLink.conf_create(sLineId_New1, sPartyType_New1, sLineId_New2, sPartyType_New2, sLineId_New3, sPartyType_New3, sOptions);
        }

        public int conf_add(String sLineId_InConf, String sLineId_New, String sPartyType_New, String sOptions) {
            return connectorToVoiceGuideCommandLink.conf_add(sLineId_InConf, sLineId_New, sPartyType_New, sOptions);
        }

        public int conf_remove(String sLineId_ToRemove, String sOptions) {
            return connectorToVoiceGuideCommandLink.conf_remove(sLineId_ToRemove, sOptions);
        }

        /// <summary>
        /// Changes the party type of a line already in a conference; like the other conference
        /// calls it returns an int from the service.
        /// </summary>
        public int conf_change(String sLineId_ToChange, String sPartyType_New, String sOptions) {
            return connectorToVoiceGuideCommandLink.conf_change(sLineId_ToChange, sPartyType_New, sOptions);
        }
    }
}
