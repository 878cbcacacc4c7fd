/*
 * Exposes a COM object that passes each call on to a remote object over .NET Remoting. The
 * constructor creates an HttpChannel and registers it. It then gets a proxy for
 * ICommandLink_GenericAllChannels at a fixed localhost URL and stores it in
 * vgCommandLink_Remoting, the only state the members share. Most public methods pass their
 * arguments through to that proxy unchanged and return its result, without catching exceptions, so
 * remote failures reach the COM caller as errors. Test_AddNumbers_COM and the two Events methods
 * never touch the proxy.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.InteropServices;


using vgServicesInterfaces;


namespace vgServices
{
	/// <summary>
	/// COM-visible command link that forwards calls to the IVR engine over remoting.
	/// </summary>
	[Guid("7E14F8A1-429D-49d6-B939-92E97655EB0E")]
	[ClassInterface(ClassInterfaceType.None),ProgId("vgServices.CommandLink")] 
	[ComVisible(true)] 
	public class vgServices_CommandLink : vgServicesInterfaces.I_COM_vgServices_CommandLink
	{   
		// Object returned from remoting

		internal vgServicesInterfaces.ICommandLink_GenericAllChannels vgCommandLink_Remoting;

		// Remoting channel to connect to vgIvrTransaction
		const string strVgServicesRemotingChannel_Port  = "7139";  
		const string strVgServicesRemoting_ConnectString = "http://localhost:" + strVgServicesRemotingChannel_Port + "/vgIvrRemoting/vgServices";
		HttpChannel chan;
        
		//constructor

		public vgServices_CommandLink()
		{                      
			// LogToPrivateTrace has an empty body, so this and every later trace call in the
			// constructor has no effect.
			LogToPrivateTrace("      vgServices.CommandLink constructor start. in code configuration.");
				  
			// Create a channel
			try
			{ 	
                // Created with the default constructor, so no port or channel name is set here.
                chan = new HttpChannel();
			}
			catch(Exception Ex) 
			{
				LogToPrivateTrace ("EX    new HttpChannel()" + Ex.ToString() );
				// Returning here leaves both chan and vgCommandLink_Remoting null. Every method
				// that uses the proxy would then throw NullReferenceException.
				return;
			}	

			LogToPrivateTrace ( "      new HttpChannel ok chan="  + chan.ToString() );

			// A failed registration is only logged and construction goes on, so a channel
			// registered earlier in the process can still be used by the GetObject call below.
			try
			{ 
				// Register the channel with the channel services.
				ChannelServices.RegisterChannel(chan,false);
			}
			catch (Exception Ex) 
			{
				LogToPrivateTrace ("EX    RegisterChannel:  " + Ex.ToString() );
			}

			LogToPrivateTrace ( "      RegisterChannel completed. GetObject 'try' next.." );

			try
			{
                // Activator.GetObject for a well-known URL builds a transparent proxy without
                // contacting the server. A server that is not running therefore does not fail here
                // but at the first real remote call.
                vgCommandLink_Remoting = (vgServicesInterfaces.ICommandLink_GenericAllChannels)Activator.GetObject(typeof(vgServicesInterfaces.ICommandLink_GenericAllChannels), strVgServicesRemoting_ConnectString);
			}
			catch ( Exception Ex )
			{
				LogToPrivateTrace ( "EX    GetObject IvgEngineCommandLink_Remoting: " + Ex.ToString() );
			}


			// diagnostic only...
			try
			{
				// Only writes the proxy's type name to the trace. If the proxy is null, the
				// NullReferenceException is caught and the constructor carries on.
				LogToPrivateTrace("      vgCommandLink_Remoting.GetType().Name=" + vgCommandLink_Remoting.GetType().Name );
			}
			catch (Exception Ex)
			{
				LogToPrivateTrace("EX     vgCommandLink_Remoting.GetType().Name: " + Ex.ToString() );

			}


			LogToPrivateTrace ( "      Activator.GetObject completed" );

			// Stops before the first remote call when no proxy was obtained. The object still gets
			// constructed, but the forwarding methods will fail.
			if(vgCommandLink_Remoting == null)
			{
				LogToPrivateTrace("     vgCommandLink_Remoting == null. returning...");
				return;
			}

			LogToPrivateTrace ( "      vgCommandLink_Remoting not null." );

			try
			{
				// This is the first call that really goes over the channel, so an unreachable
				// server shows up here as an exception. It is caught, so the COM object is still
				// created.
				vgCommandLink_Remoting.Admin_TraceLogAdd_NoPrefix(-1, 8, "api   vgServices_CommandLink started");
			}
			catch (Exception Ex)
			{
				LogToPrivateTrace ( "EX    vgCommandLink_Remoting.Admin_TraceLogAdd_NoPrefix: " + Ex.ToString() );
			}

			
			LogToPrivateTrace ( "      vgServices.CommandLink constructor end" );
		}

		/// <summary>
		/// The body is empty, so every trace message passed in is discarded.
		/// </summary>
		private void LogToPrivateTrace( string strToLog ) 
		{ 
		}

		
		#region Methods for Command Link object

		// this is just for testing
		public int Test_AddNumbers( int x, int y )
		{
			// Makes a full round trip through the proxy and server. For example, (2, 3) returns
			// whatever the server computes, expected 5.
			return vgCommandLink_Remoting.Test_AddNumbers( x, y );
		}	
	
		/// <summary>
		/// Adds locally with no remoting: (2, 3) returns 5 even when the proxy is null. It tests
		/// the COM layer on its own.
		/// </summary>
		public int Test_AddNumbers_COM( int x, int y)
		{
			return(x + y); 
		}	

		/// <summary>
		/// iSleep is passed through unchanged, so any delay happens on the server and the caller
		/// blocks for the whole remote call.
		/// </summary>
		public int Test_AddNumbers_Sleep( int x, int y, int iSleep)
		{
			return vgCommandLink_Remoting.Test_AddNumbers_Sleep(x, y, iSleep); 
		}	


        public String Version()
		{
			return vgCommandLink_Remoting.Version(); 
		}

		/// <summary>
		/// The line-to-port mapping is done by the server; this method only relays it.
		/// </summary>
		public int LineId_To_Port ( int iLineId )
		{										  
			return vgCommandLink_Remoting.LineId_To_Port( iLineId ); 
		}

		public int Port_To_LineId ( int iPortNumber )
		{
			return vgCommandLink_Remoting.Port_To_LineId( iPortNumber ); 
		}

		/// <summary>
		/// Returns -1 for any input without contacting the server. Events_Unsubscribe below does
		/// the same.
		/// </summary>
		public int Events_Subscribe( int iLineId, string sClientName, string sEventsList )
		{
			return -1;
		}

		public int Events_Unsubscribe( int iLineId, string sClientName, string sEventsList )
		{
			return -1;
		}

		
		/// <summary>
		/// A general command entry point: the action name and its three int and three string
		/// parameters are forwarded as given.
		/// </summary>
		public string Action(
			int iLineId, 
			string sAction,
			int iParam1,
			int iParam2,
			int iParam3,
			string sParam1,
			string sParam2,
			string sParam3)
		{
			return vgCommandLink_Remoting.Action(iLineId, sAction, iParam1, iParam2, iParam3, sParam1, sParam2, sParam3); 
		}


        /// <summary>
        /// Forwards to the server's Admin_TraceLogAdd. The _NoPrefix variant below calls a separate
        /// server method and is the one the constructor uses for its startup message.
        /// </summary>
        public string Admin_TraceLogAdd( 
			int iLineId, 
			int iLogLevel,
			string sLogInfo)
		{
			return vgCommandLink_Remoting.Admin_TraceLogAdd(iLineId, iLogLevel, sLogInfo ); 
		}

        public string Trace(
			int iLineId, 
			string sLogInfo)
		{
			return vgCommandLink_Remoting.Trace( iLineId, sLogInfo); 
		}

		public string Admin_TraceLogAdd_NoPrefix( 
			int iLineId, 
			int iLogLevel,
			string sLogInfo)
		{
			return vgCommandLink_Remoting.Admin_TraceLogAdd_NoPrefix(iLineId, iLogLevel, sLogInfo ); 
		}

		public string Trace_NoPrefix(
			int iLineId, 
			string sLogInfo)
		{
			return vgCommandLink_Remoting.Trace_NoPrefix(iLineId, sLogInfo ); 
		}

        public string Bridge_Connect(string sChannel1, string sChannel2)
		{
			return vgCommandLink_Remoting.Bridge_Connect(sChannel1, sChannel2 ); 
		}

		public string Bridge_Disconnect(string sChannel1, string sChannel2)
		{
			return vgCommandLink_Remoting.Bridge_Disconnect(sChannel1, sChannel2 ); 
		}

        /// <summary>
        /// All four arguments are strings passed by position. Swapping two of them still compiles,
        /// so the order must match the interface exactly.
        /// </summary>
        public string Dialer_MakeCall(
			string sPhoneNumber,
			string sLineSelection,
			string sBridgeAfterDialing,
			string sScriptToRunAfterDialing)
		{
			return vgCommandLink_Remoting.Dialer_MakeCall(sPhoneNumber, sLineSelection, sBridgeAfterDialing, sScriptToRunAfterDialing); 
		}

        public string Dialer_OutDialQueAdd(
			string sPhoneNumber,
			string sPhoneNumberPrefix,
			string sActivateTime,
			string sDayTimeStart, 
			string sDayTimeStop,
			string sDaysCallAllowed,
			string sLineSelection,
			string sCampaignName,
			int    iPriority,
			string sOnAnswerLive, 
			string sOnAnswerMachine, 
			string sOnAnswerFax , 
			string sOnNotAnswered , 
			string sOnRetriesExhausted,
			int    iAnswerTimeout,
			int    iRetriesLeft, 
			int    iRetriesDelay, 
			string sRV, 
			string sCallOptions,
			string sEscalationCalls)
		{
			// Twenty arguments are forwarded by position, mostly strings. Keep this list in the
			// same order as the parameter list above and the interface.
			return vgCommandLink_Remoting.Dialer_OutDialQueAdd(sPhoneNumber, sPhoneNumberPrefix, sActivateTime,
											sDayTimeStart, sDayTimeStop, sDaysCallAllowed, sLineSelection,  
											sCampaignName, iPriority, sOnAnswerLive, sOnAnswerMachine, 
											sOnAnswerFax , sOnNotAnswered , sOnRetriesExhausted,
											iAnswerTimeout, iRetriesLeft, iRetriesDelay, 
											sRV, sCallOptions, sEscalationCalls); 
		}

		/// <summary>
		/// Hangup and pickup act on one line id; Line_Pickup also passes the name of the script to
		/// run.
		/// </summary>
		public string Line_Hangup(int iLineId)
		{
			return vgCommandLink_Remoting.Line_Hangup(iLineId); 
		}

		public string Line_Pickup(int iLineId, string sVgScriptToRun)
		{
			return vgCommandLink_Remoting.Line_Pickup(iLineId, sVgScriptToRun); 
		}

		public string Line_State(
			int iLineId)
		{
			return vgCommandLink_Remoting.Line_State(iLineId); 
		}

		public string Line_State_CallState(
			int iLineId)
		{
			return vgCommandLink_Remoting.Line_State_CallState(iLineId); 
		}

		public string Line_State_CurrentModule(
			int iLineId)
		{
			return vgCommandLink_Remoting.Line_State_CurrentModule(iLineId); 
		}

		public string Play_Start(
			int	iLineId, 
			string sSoundFiles )
		{
			return vgCommandLink_Remoting.Play_Start(iLineId, sSoundFiles); 
		}

		public string Play_Stop(
			int	iLineId )
		{
			return vgCommandLink_Remoting.Play_Stop(iLineId); 
		}

		/// <summary>
		/// Unlike most methods here, this returns an int from the server and not a string.
		/// </summary>
		public int Process_RequestTaskKill(
			int	iLineId,
			int iPID,
			int iProcessHandle)
		{
			
			return vgCommandLink_Remoting.Process_RequestTaskKill(iLineId, iPID, iProcessHandle); 
		}

		public string Record_Start(
			int	iLineId, 
			string sSoundFile,
			int iPlayBeep)
		{
			return vgCommandLink_Remoting.Record_Start(iLineId, sSoundFile, iPlayBeep); 
		}

		/// <summary>
		/// Passes three line ids: iLineId and the two lines to record, iLineId1 and iLineId2.
		/// </summary>
		public string Record_2Lines_Start(
			int	iLineId, 
			int iLineId1,
			int iLineId2,
			string sSoundFile,
			string strOptions)
		{
			return vgCommandLink_Remoting.Record_2Lines_Start(iLineId, iLineId1, iLineId2, sSoundFile, strOptions); 
		}

		public string Record_Stop(int iLineId)
		{
			return vgCommandLink_Remoting.Record_Stop(iLineId); 
		}

		public string Run_ResultReturn(
			int iLineId, 
			string sResult )
		{
			return vgCommandLink_Remoting.Run_ResultReturn(iLineId, sResult); 
		}


		/// <summary>
		/// RvGet_All and RvGet_AllXml forward to separate server methods, so any format difference
		/// in their results comes from the server.
		/// </summary>
		public string RvGet_All(int iLineId)
		{
			return vgCommandLink_Remoting.RvGet_All(iLineId); 
		}

		public string RvGet_AllXml(int iLineId)
		{
			return vgCommandLink_Remoting.RvGet_AllXml(iLineId); 
		}

		public string RvGet(int iLineId, string sRV)
		{
			return vgCommandLink_Remoting.RvGet(iLineId, sRV); 
		}

		public string RvSet(int iLineId, string sRV, string sValue)
		{
			return vgCommandLink_Remoting.RvSet(iLineId, sRV, sValue); 
		}

		public string RvSet_RvList(int iLineId, string sRvList)
		{
			return vgCommandLink_Remoting.RvSet_RvList(iLineId, sRvList); 
		}

		/// <summary>
		/// Script_Goto passes only a destination, while Script_Gosub below also passes a return
		/// script and module for Script_Return to use.
		/// </summary>
		public string Script_Goto(
			int		iLineId, 
			string sDestScript,
			string sDestModule,
			string sRvList )
		{
			return vgCommandLink_Remoting.Script_Goto(iLineId, sDestScript, sDestModule, sRvList); 
		}



		public string Script_Gosub(
			int		iLineId, 
			string sDestScript,
			string sDestModule,
			string sRvList,
			string sReturnScript,
			string sReturnModule )
		{
			
			return vgCommandLink_Remoting.Script_Gosub(iLineId, sDestScript, sDestModule, sRvList, sReturnScript, sReturnModule); 
		}


		public string Script_Return(int iLineId, string sRvList)
		{
			return vgCommandLink_Remoting.Script_Return(iLineId, sRvList); 
		}

		/// <summary>
		/// Takes no line id; the serial port name and data string go straight to the server.
		/// </summary>
		public string Serial_Tx(
			string sSerialPort,
			string sTxData)
		{
			return vgCommandLink_Remoting.Serial_Tx(sSerialPort, sTxData); 
		}


        /// <summary>
        /// The voicemail config getters and setters forward ids, keys and values as strings without
        /// checking them.
        /// </summary>
        public string Vm_VmbConfig_Get(
			string sVmbId,
			string sTag)
		{
			return vgCommandLink_Remoting.Vm_VmbConfig_Get(sVmbId, sTag); 
		}

		public string Vm_VmbConfig_Set(
			string sVmbId,
			string sKey,
			string sValue)
		{
			return vgCommandLink_Remoting.Vm_VmbConfig_Set(sVmbId, sKey, sValue ); 
		}


		public string Vm_DistListConfig_Get(
			string sDistListId,
			string sKey)
		{
			return vgCommandLink_Remoting.Vm_DistListConfig_Get(sDistListId, sKey   ); 
		}

		public string Vm_DistListConfig_Set(
			string sDistListId,
			string sKey,
			string sValue)
		{
			return vgCommandLink_Remoting.Vm_DistListConfig_Set(sDistListId, sKey, sValue ); 
		}

		public string Vm_Event(
			int iLineId,
			string sEvent,
			string sVmbId,
			string sParam1,
			string sParam2,
			string sParam3)
		{
			return vgCommandLink_Remoting.Vm_Event(iLineId, sEvent, sVmbId, sParam1, sParam2, sParam3 ); 
		}

        public string Vm_ForwardMsg(
			int iLineId,
			string sVmbId,
			string sFileName)
		{
			return vgCommandLink_Remoting.Vm_ForwardMsg(iLineId, sVmbId, sFileName); 
		}

		# region conference management methods

		/// <summary>
		/// Conference methods identify lines by string and not by int, and return an int from the
		/// server. Each new party is given as a pair of line id and party type.
		/// </summary>
		public int conf_create(
			string sLineId_New1,
			string sPartyType_New1,

			string sLineId_New2,
			string sPartyType_New2,

        	string sLineId_New3,
			string sPartyType_New3,

			string sOptions)
		{
			return vgCommandLink_Remoting.conf_create( 
					sLineId_New1, sPartyType_New1,
					sLineId_New2, sPartyType_New2,
					sLineId_New3, sPartyType_New3, 
					sOptions); 

		}

		/// <summary>
		/// sLineId_InConf names a line already in the conference; sLineId_New and sPartyType_New
		/// describe the party to add.
		/// </summary>
		public int conf_add(
			string sLineId_InConf,
			string sLineId_New,
			string sPartyType_New,
			string sOptions)
		{

			return vgCommandLink_Remoting.conf_add( sLineId_InConf, sLineId_New, sPartyType_New, sOptions  ); 
		}


		public int conf_remove(
			string sLineId_ToRemove,
			string sOptions)
		{
			return vgCommandLink_Remoting.conf_remove( sLineId_ToRemove, sOptions ); 
		}
		
		/// <summary>
		/// Changes the party type of a line already in a conference; the server decides how
		/// sOptions is used.
		/// </summary>
		public int conf_change(string sLineId_ToChange,
								string sPartyType_New,
								string sOptions)
		{

			return vgCommandLink_Remoting.conf_change( sLineId_ToChange, sPartyType_New, sOptions ); 
			 
		}

		# endregion conference management methods

		# endregion Methods for command link object

	}
}
