/*
 * Prepares the reusable database commands on the main connection for a call-queue dialer. It
 * covers updating a queued call's activation time and retries, the staged lookup of the next call,
 * call-track inserts and history selects, and call deletion. SQL text and parameter lists differ
 * by backend (is_Oracle / not_Oracle) and by the configured port-to-use link field: a "GUID"
 * prefix links porttouse rows by CallGUID, a "Dis" prefix touches callque only, and anything else
 * links by CallID. Parameters are registered with placeholder values. The method returns an empty
 * string on success or exception text from an early failure.
 */
using welvaza;
using System;
using System.Data;
using System.Data.Common;

namespace welvaza.vgDb
{
	public partial class vgDb_ProviderInvariant
	{

		/// <summary>
		/// Returns "" or the text of the first exception from the command-creation, update and
		/// stage-2 GUID steps. The FindNextCall, CallTrack and DELETE sections log their own
		/// exceptions and fall through, so a partly built command set still returns "". The
		/// Oracle-specific update and delete commands are created here but receive no text.
		/// </summary>
		private string DbCommandsParametersInit()
		{
			// Only this first CreateCommand is guarded, so a failing connection returns before any
			// other command exists. The four CreateCommand calls that follow are unguarded and
			// would throw to the caller.
			try { cmd_PortSelectList_Insert = conn_Main.CreateCommand(); }
			catch (Exception e1) { LogExceptionError(0, "      DbCommandsParametersInitCreateCommand", ref e1); return e1.ToString(); }

			cmd_UpdateDateAndRetries = conn_Main.CreateCommand();
			cmd_UpdateDateRetries_Oracle_1 = conn_Main.CreateCommand();
			cmd_UpdateDateRetries_Oracle_2 = conn_Main.CreateCommand();
			cmd_UpdateDateRetries_Oracle_Commit = conn_Main.CreateCommand();
			string strCmd;
			try
			{
				// On Oracle a single callque UPDATE with no trailing semicolon is used. Other
				// backends get a semicolon-separated batch whose porttouse UPDATE reuses
				// @dateActivateTimeNew, so both tables receive the same time.
				if (is_Oracle)
				{
					strCmd = "UPDATE callque SET ActivateTime=@dateActivateTimeNew, " + "RetriesLeft=@iDialoutRetriesLeft " + "WHERE ID=@iDbIdx";
				}
				else
				{
					strCmd = "UPDATE callque SET ActivateTime=@dateActivateTimeNew, " + "RetriesLeft=@iDialoutRetriesLeft " + "WHERE ID=@iDbIdx;";

					// Prefix checks ignore case. A value starting "dis" adds nothing, "guid"
					// matches on CallGUID, and any other value matches porttouse.CallID against
					// the queue row id @iDbIdx.
					if (zConfigXml_sDialer_OutDialQue_PortToUse_LinkField.StartsWith("GUID", StringComparison.OrdinalIgnoreCase))
					{
						strCmd += "UPDATE porttouse SET ActivateTime=@dateActivateTimeNew " + "WHERE CallGUID=@guid;";
					}
					else if (!zConfigXml_sDialer_OutDialQue_PortToUse_LinkField.StartsWith("Dis", StringComparison.OrdinalIgnoreCase))
					{ //CallID
						strCmd += "UPDATE porttouse SET ActivateTime=@dateActivateTimeNew " + "WHERE CallID=@iDbIdx;";
					}
				}
			}
			catch (Exception e2) { LogExceptionError(0, "      DbCommandsParametersInit cmd_UpdateDateAndRetries", ref e2); return e2.ToString(); }

			try { cmd_UpdateDateAndRetries.CommandText = strCmd; }
			catch (Exception e3) { LogExceptionError(0, "      DbCommandsParametersInit cmd_UpdateDateAndRetries.CommandText", ref e3); return e3.ToString(); }
			try
			{
				// On Oracle the date parameter is not added. The retries and index parameters are
				// added for both backends.
				if (!is_Oracle)
					AddInputParamToCmd(ref cmd_UpdateDateAndRetries, "@dateActivateTimeNew", DateTime.MinValue, DbType.DateTime);
				AddInputParamToCmd(ref cmd_UpdateDateAndRetries, "@iDialoutRetriesLeft", -1, DbType.Int32);
				AddInputParamToCmd(ref cmd_UpdateDateAndRetries, "@iDbIdx", -1, DbType.Int32);
			}
			catch (Exception e5) { LogExceptionError(0, "      cmd_UpdateDateAndRetries Parameters.Add(datetime/int)", ref e5); return e5.ToString(); }
			try
			{
				// For any non-Oracle backend @guid is added even when the SQL holds no @guid
				// (CallID or "Dis" modes). Its value is then Guid.Empty, while GUID mode seeds a
				// fresh random Guid.
				Guid guidRandom = Guid.Empty;
				if (zConfigXml_sDialer_OutDialQue_PortToUse_LinkField.StartsWith("GUID", StringComparison.OrdinalIgnoreCase))
					guidRandom = Guid.NewGuid();
				if (not_Oracle)
					AddInputParamToCmd(ref cmd_UpdateDateAndRetries, "@guid", guidRandom, DbType.Guid);
			}
			catch (Exception e6) { LogExceptionError(0, "      cmd_UpdateDateAndRetries Parameters.Add(guid)", ref e6); return e6.ToString(); }

			trace(8, -1, "      dial  cmd_UpdateDateAndRetries init ok");

			/*              2_________________________________________________
			 *              2_________________________________________________  CMD FindNextCall
			 *              2_________________________________________________
			 */
			try
			{
				// The stage-1 commands receive parameters but no CommandText in this method.
				// Parameters.Clear() on a new command just ensures the list starts empty.
				cmd_FindNextCall_Stage1_AnyPort = conn_Main.CreateCommand();
				cmd_FindNextCall_Stage1_AnyPort.Parameters.Clear();
				if (not_Oracle)
				{
					AddInputParamToCmd(ref cmd_FindNextCall_Stage1_AnyPort, "@iScheduler", 0, DbType.Int32);
					AddInputParamToCmd(ref cmd_FindNextCall_Stage1_AnyPort, "@dateNow", DateTime.MinValue, DbType.DateTime);
					AddInputParamToCmd(ref cmd_FindNextCall_Stage1_AnyPort, "@time4charNow", 1200, DbType.Int32);
				}

				cmd_FindNextCall_Stage1_SpecificPort = conn_Main.CreateCommand();
				cmd_FindNextCall_Stage1_SpecificPort.Parameters.Clear();
				if (not_Oracle)
				{
					AddInputParamToCmd(ref cmd_FindNextCall_Stage1_SpecificPort, "@iScheduler", 0, DbType.Int32);
					AddInputParamToCmd(ref cmd_FindNextCall_Stage1_SpecificPort, "@dateNow", DateTime.MinValue, DbType.DateTime);
					AddInputParamToCmd(ref cmd_FindNextCall_Stage1_SpecificPort, "@portNumber", -1, DbType.Int32);
					AddInputParamToCmd(ref cmd_FindNextCall_Stage1_SpecificPort, "@portNumberAllPorts", -1, DbType.Int32);
					AddInputParamToCmd(ref cmd_FindNextCall_Stage1_SpecificPort, "@time4charNow", 1200, DbType.Int32);
				}

				//stage 2
				cmd_FindNextCall_Stage2_ID = conn_Main.CreateCommand();
				cmd_FindNextCall_Stage2_ID.Parameters.Clear();
				// Unlike stage 1 and the activation check, both stage-2 commands take their SQL
				// from the BuildSQL_FindNextCall_Stage2_* builders.
				cmd_FindNextCall_Stage2_ID.CommandText = BuildSQL_FindNextCall_Stage2_ID();
				if (not_Oracle)
				{
					AddInputParamToCmd(ref cmd_FindNextCall_Stage2_ID, "@ID", -1, DbType.Int32);
				}

				cmd_FindNextCall_Stage2_GUID = conn_Main.CreateCommand();
				cmd_FindNextCall_Stage2_GUID.Parameters.Clear();
				cmd_FindNextCall_Stage2_GUID.CommandText = BuildSQL_FindNextCall_Stage2_GUID();
				// This inner catch returns the exception text. Any other failure in the
				// FindNextCall section reaches the outer catch, which only logs it and lets the
				// CallTrack section run.
				try
				{
					if (not_Oracle)
					{
						AddInputParamToCmd(ref cmd_FindNextCall_Stage2_GUID, "@guid", Guid.NewGuid(), DbType.Guid);
					}
				}
				catch (Exception e8) { LogExceptionError(0, "      DbCommandsParametersInit AddOutputParamToCmd(ref cmd_FindNextCall_Stage2_GUID)", ref e8); return e8.ToString(); }

				cmd_FindNextCall_Stage2_StandardActivationCheck = conn_Main.CreateCommand();
				cmd_FindNextCall_Stage2_StandardActivationCheck.Parameters.Clear();
				if (not_Oracle)
				{
					AddInputParamToCmd(ref cmd_FindNextCall_Stage2_StandardActivationCheck, "@iScheduler", 0, DbType.Int32);
					AddInputParamToCmd(ref cmd_FindNextCall_Stage2_StandardActivationCheck, "@dateNow", DateTime.MinValue, DbType.DateTime);
				}

				trace(8, -1, "      dial  cmd_FindNextCall init ok");
			}
			catch (Exception e9) { LogExceptionError(0, "DbCommandsInit cmdFindNextCall", ref e9); }

			/*              3_________________________________________________
			 *              3_________________________________________________  CMD CallTrack
			 *              3_________________________________________________
			 */
			try
			{
				// cmd_CallTrack_Update is created but gets no text or parameters in this method.
				cmd_CallTrack_Insert = conn_Main.CreateCommand();
				cmd_CallTrack_Update = conn_Main.CreateCommand();
				cmd_CallTrack_GetHistory_BasedOnID = conn_Main.CreateCommand();
				cmd_CallTrack_GetHistory_BasedOnGUID = conn_Main.CreateCommand();
				//insert automatic empty
				strCmd = "INSERT INTO calltrack";
				strCmd += " (QueID, QueGUID, ContactNumber, ContactName, ContactData1, ContactData2, CampaignName, TimeLoaded, TimeScheduled, RetriesLeft, RetriesDelay, InReport) ";
				strCmd += "VALUES";
				strCmd += " (@QueID, @QueGUID, @ContactNumber, @ContactName, @ContactData1, @ContactData2, @CampaignName, @TimeLoaded, @TimeScheduled, @RetriesLeft, @RetriesDelay, @InReport) ";
				// As everywhere in this method, the trailing ";" is appended only for non-Oracle
				// backends.
				if (not_Oracle)
				{
					strCmd += ";";
				}
				cmd_CallTrack_Insert.Parameters.Clear();
				cmd_CallTrack_Insert.CommandText = strCmd;
				// The full INSERT text is traced at level 15, while the section success messages
				// use level 8.
				trace(15, -1, "      dial  cmdCallTrack : " + strCmd);
				// These parameters are added for both backends, unlike most others in this method.
				// @QueID and @QueGUID carry "" as their placeholder value while declaring Int32
				// and Guid types.
				AddInputParamToCmd(ref cmd_CallTrack_Insert, "@QueID", "", DbType.Int32);
				AddInputParamToCmd(ref cmd_CallTrack_Insert, "@QueGUID", "", DbType.Guid);
				AddInputParamToCmd(ref cmd_CallTrack_Insert, "@ContactNumber", "", DbType.String);
				AddInputParamToCmd(ref cmd_CallTrack_Insert, "@ContactName", "", DbType.String);
				AddInputParamToCmd(ref cmd_CallTrack_Insert, "@ContactData1", "", DbType.String);
				AddInputParamToCmd(ref cmd_CallTrack_Insert, "@ContactData2", "", DbType.String);
				AddInputParamToCmd(ref cmd_CallTrack_Insert, "@CampaignName", "", DbType.String);
				// DateTime.Now is read once, here at initialization, so these placeholders hold
				// the init time.
				AddInputParamToCmd(ref cmd_CallTrack_Insert, "@TimeLoaded", DateTime.Now, DbType.DateTime);
				AddInputParamToCmd(ref cmd_CallTrack_Insert, "@TimeScheduled", DateTime.Now, DbType.DateTime);
				AddInputParamToCmd(ref cmd_CallTrack_Insert, "@RetriesLeft", 1, DbType.Int32);
				AddInputParamToCmd(ref cmd_CallTrack_Insert, "@RetriesDelay", 1, DbType.Int32);
				AddInputParamToCmd(ref cmd_CallTrack_Insert, "@InReport", 1, DbType.Int32);
				//select history
				strCmd = "SELECT ID, QueID, ContactNumber, ContactName, ContactData1, ContactData2, CampaignName, History FROM calltrack WHERE QueID=@QueID";
				if (not_Oracle)
					strCmd += ";";
				cmd_CallTrack_GetHistory_BasedOnID.Parameters.Clear();
				cmd_CallTrack_GetHistory_BasedOnID.CommandText = strCmd;
				AddInputParamToCmd(ref cmd_CallTrack_GetHistory_BasedOnID, "@QueID", "", DbType.Int32);
				strCmd = "SELECT ID, QueID, ContactNumber, ContactName, ContactData1, ContactData2, CampaignName, History FROM calltrack WHERE QueGUID=@QueGUID";
				if (not_Oracle)
					strCmd += ";";
				cmd_CallTrack_GetHistory_BasedOnGUID.Parameters.Clear();
				cmd_CallTrack_GetHistory_BasedOnGUID.CommandText = strCmd;
				AddInputParamToCmd(ref cmd_CallTrack_GetHistory_BasedOnGUID, "@QueGUID", "", DbType.Guid);
				trace(8, -1, "      dial  cmd_CallTrack_Seelcdt for QueID/QueGUID init ok");
			}
			catch (Exception e10) { LogExceptionError(0, "DbCommandsInit CallTrack", ref e10); }

			/*              4_________________________________________________
			 *              4_________________________________________________  CMD DELETE
			 *              4_________________________________________________
			 */
			try
			{
				strCmd = "not_set";
				// A new random guidRandomAtInit is generated and traced on every call of this
				// method. It is not used by any command built here.
				guidRandomAtInit = Guid.NewGuid();
				trace(8, -1, "      dial  guidRandomAtInit=" + guidRandomAtInit);
				cmd_DeleteAll_Queue = conn_Main.CreateCommand();
				cmd_DeleteAll_CallTrack = conn_Main.CreateCommand();
				cmd_DeleteOneCall = conn_Main.CreateCommand();
				cmd_Delete_Commit = conn_Main.CreateCommand();
				cmd_DeleteOneCall_Oracle_1 = conn_Main.CreateCommand();
				cmd_DeleteOneCall_Oracle_2 = conn_Main.CreateCommand();
				// On Oracle only the commit text is set. strCmd still holds "not_set" from above,
				// and cmd_DeleteOneCall receives that text.
				if (is_Oracle)
				{
					cmd_Delete_Commit.CommandText = "commit";
				}
				else
				{
					// "Dis" is tested before "GUID". GUID mode deletes the callque row by ID, then
					// the porttouse rows by CallGUID, then callque rows whose GUID matches. CallID
					// mode deletes the callque row and the porttouse rows sharing that id.
					if (zConfigXml_sDialer_OutDialQue_PortToUse_LinkField.StartsWith("Dis", StringComparison.OrdinalIgnoreCase))
					{
						strCmd = "DELETE FROM callque WHERE ID=@iID;";
						AddInputParamToCmd(ref cmd_DeleteOneCall, "@iID", -1, DbType.Int32);
					}
					else if (zConfigXml_sDialer_OutDialQue_PortToUse_LinkField.StartsWith("GUID", StringComparison.OrdinalIgnoreCase))
					{
						strCmd = "DELETE FROM callque WHERE ID=@iID; DELETE FROM porttouse WHERE CallGUID=@guid; DELETE FROM callque WHERE GUID=@guid;";
						AddInputParamToCmd(ref cmd_DeleteOneCall, "@guid", Guid.NewGuid(), DbType.Guid);
						AddInputParamToCmd(ref cmd_DeleteOneCall, "@iID", -1, DbType.Int32);
					}
					else
					{ //CallID
						strCmd = "DELETE FROM callque WHERE ID=@iID; DELETE FROM porttouse WHERE CallID=@iID;";
						AddInputParamToCmd(ref cmd_DeleteOneCall, "@iID", -1, DbType.Int32);
					}
					// The non-Oracle commit text keeps a trailing semicolon, matching the other
					// non-Oracle statements.
					cmd_Delete_Commit.CommandText = "commit;";
				}
				cmd_DeleteOneCall.CommandText = strCmd;
				trace(8, -1, "      dial  cmd_DeleteOneCall/cmd_Delete_Commit init ok");
			}
			catch (Exception e11) { LogExceptionError(0, "OpenDb cmd_DeleteOneCall", ref e11); }

			// An empty string means success, even when the FindNextCall, CallTrack or DELETE
			// section logged an exception.
			return "";
		}
	}
}
