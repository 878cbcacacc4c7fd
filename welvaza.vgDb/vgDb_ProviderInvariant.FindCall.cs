/*
 * Finds the next outbound call to dial for one queued work item and reports the result through
 * FindCallCompleted. The request fields are copied into a clsDialerDb_OutCallData record, and
 * conn_Main is checked first; if it is missing or unusable, it is reopened and the round ends
 * without a search. Otherwise either a single activation query runs, or a two-stage lookup: stage
 * 1 picks a queue entry's ID or GUID, and stage 2 loads that entry's call details. A fully loaded
 * entry gets its next activation time and remaining retries written back, plus optional call-track
 * history, while empty or malformed stage 2 results delete the entry and report an empty call.
 * Errors are logged and placed in sError, and one shared event-args object carries the record to
 * each FindCallCompleted raise.
 */
using System;
using System.Data;
using System.Data.Common;
using vgServicesInterfaces;

namespace welvaza.vgDb
{
	public partial class vgDb_ProviderInvariant
	{
		/// <summary>
		/// Handles one FindCall item taken from the processing queue. It shares conn_Main and the
		/// prebuilt cmd_FindNextCall_* and cmd_CallTrack_* command objects with the rest of the
		/// class, so their CommandText and parameter values are overwritten here on every call.
		/// Each return raises FindCallCompleted with the record built below.
		/// </summary>
		private void DbProcessQueue_DoQueuedWork_FindCall(object sender, ProcessingQueueEventArgs<zDialerDb_DbCmdParams> args)
		{
			clsDialerDb_OutCallData oOutCallData = new clsDialerDb_OutCallData();
			// The starting values mean nothing has been searched yet. The early exits below return
			// with iID still -1; once stage 1 has run, iID is reset to 0.
			oOutCallData.iID = -1;
			oOutCallData.guid = Guid.Empty;
			oOutCallData.iPortNbr = args.Work.iPortNbr;
			oOutCallData.strDBSource = args.Work.sDatabaseSource;
			oOutCallData.sSQL_UserConfig_Prefix = args.Work.sSQL_UserConfig_Prefix;
			oOutCallData.sSQL_UserConfig_Suffix = args.Work.sSQL_UserConfig_Suffix;
			oOutCallData.sTaskTimestamp = args.Work.sTaskTimestamp;
			oOutCallData.datetimeTaskTimestamp = args.Work.datetimeTaskTimestamp;
			oOutCallData.datetimeWorkOnTaskStarted = DateTime.Now;
			oOutCallData.iScheduler = args.Work.iScheduler;
			// Keeps the whole request on the record so that FindCallCompleted handlers can see
			// what was asked for, including the agent and line.
			oOutCallData.zFindCallArgsIn = args.Work;
			int iLineId = args.Work.iLineId;
			if (oOutCallData.zFindCallArgsIn.iAgentId > 0)
			{
				trace(8, -1, "      dial  " + args.Work.iPortNbr + " args.Work.iAgentId=" + args.Work.iAgentId + ", oOutCallData.zFindCallArgsIn.iAgentId=" + oOutCallData.zFindCallArgsIn.iAgentId);
			}
			EventArgsNextOutboundCall eventArgsNextOutboundCall = new EventArgsNextOutboundCall();
			// The event args hold a reference to the same record, so later writes through either
			// oOutCallData or eventArgsNextOutboundCall.oOutCallData change the single object that
			// is reported.
			eventArgsNextOutboundCall.oOutCallData = oOutCallData;
			DbDataReader dbDataReader_Stage1 = null;
			DbDataReader dbDataReader_Stage2 = null;
			Guid guidStage1 = Guid.Empty;
			try
			{
				// A missing, Broken or Closed connection is not retried in this round. Db_Open's
				// return string becomes sError, and the caller is told at once, so the search only
				// happens on a later work item.
				bool bCallDbOpen = false;
				if (conn_Main == null)
				{
					trace(5, args.Work.iLineId, "      dial  " + "calling DB_Open as conn_Main=null");
					bCallDbOpen = true;
				}
				else if (conn_Main.State == ConnectionState.Broken || conn_Main.State == ConnectionState.Closed)
				{
					trace(5, args.Work.iLineId, "      dial  " + "calling DB_Open as conn_Main.State=" + conn_Main.State);
					bCallDbOpen = true;
				}
				if (bCallDbOpen)
				{
					trace(5, args.Work.iLineId, "      dial  " + "DoQueuedWork_FindCall Db_Open call as bCallDbOpen=true");
					oOutCallData.sError = Db_Open();
					trace(5, args.Work.iLineId, "      dial  " + "DoQueuedWork_FindCall Db_Open returned, calling FindCallCompleted");
					FindCallCompleted(this, eventArgsNextOutboundCall);
					return;
				}
			}
			catch (Exception ex)
			{
				// Any failure while checking or reopening the connection, including a throw from
				// Db_Open, is reported as an error result instead of escaping the queue handler.
				LogExceptionError(0, "DoQueuedWork_FindCall_testConnction", ref ex);
				oOutCallData.sError = "ERROR DoQueuedWork_FindCall_testConnction " + ex.Message;
				FindCallCompleted(this, eventArgsNextOutboundCall);
				return;
			}
			try
			{
				// When the link-field setting starts with "Dis" (case-insensitive), stage 1 is
				// skipped and the standard activation query fills dbDataReader_Stage2 directly.
				// That reader is consumed by the field-reading block further down, whatever the
				// port number.
				if (zConfigXml_sDialer_OutDialQue_PortToUse_LinkField.StartsWith("Dis", StringComparison.OrdinalIgnoreCase))
				{
					trace(15, args.Work.iLineId, "      dial  findcall link field disabled");
					cmd_FindNextCall_Stage2_StandardActivationCheck.CommandText = BuildSQL_FindNextCall_Stage2_incallque_StandardActivationTest(args.Work.sSQL_UserConfig_Prefix, args.Work.sSQL_UserConfig_Suffix, args.Work.iScheduler);
					// With a non-Oracle provider, @dateNow and @iScheduler are bound here.
					// Otherwise only the built SQL text supplies those values, since the
					// parameters are not set in this branch.
					if (not_Oracle)
					{
						cmd_FindNextCall_Stage2_StandardActivationCheck.Parameters["@dateNow"].Value = DateTime.Now;
						cmd_FindNextCall_Stage2_StandardActivationCheck.Parameters["@iScheduler"].Value = oOutCallData.iScheduler;
					}
					trace(15, args.Work.iLineId, "      dial  " + "cmd_FindNextCall_Stage2_StandardActivationCheck ExecuteReader call SQL=[" + cmd_FindNextCall_Stage2_StandardActivationCheck.CommandText + "]");
					dbDataReader_Stage2 = cmd_FindNextCall_Stage2_StandardActivationCheck.ExecuteReader(CommandBehavior.SingleRow);
					// A null reader is treated as a failed query. The method reports an error and
					// returns before any stage 2 reading is attempted.
					if (dbDataReader_Stage2 == null)
					{
						trace(1, args.Work.iLineId, "ERROR dial  " + "cmd_FindNextCall_Stage2_StandardActivationCheck ExecuteReader returned dr_findcall_stage2=null");
						oOutCallData.sError = "ERROR cmd_FindNextCall_Stage2_StandardActivationCheck dr_findcall_stage2 = null";
						FindCallCompleted(this, eventArgsNextOutboundCall);
						return;
					}
					trace(15, args.Work.iLineId, "      dial  " + "cmd_FindNextCall_Stage2_StandardActivationCheck ExecuteReader returned HasRows=" + dbDataReader_Stage2.HasRows);
				}
				else
				{
					// Current 24-hour time as an integer hhmm. At 14:05, "1405" becomes 1405; at
					// 09:07, "0907" becomes 907. It is bound to @time4charNow in both stage 1
					// variants.
					int iTimeNow = int.Parse(DateTime.Now.ToString("HHmm"));
					// A port number of 0 or below searches entries for any port, and a positive
					// port searches that port. Only the positive case goes on to stage 2 further
					// down.
					if (args.Work.iPortNbr <= 0)
					{
						cmd_FindNextCall_Stage1_AnyPort.CommandText = BuildSQL_FindNextCall_Stage1_inporttouse(-1, args.Work.sSQL_UserConfig_Prefix, args.Work.sSQL_UserConfig_Suffix);
						if (not_Oracle)
						{
							cmd_FindNextCall_Stage1_AnyPort.Parameters["@dateNow"].Value = DateTime.Now;
						}
						// Unlike @dateNow, @iScheduler and @time4charNow are bound for every
						// provider, Oracle included.
						cmd_FindNextCall_Stage1_AnyPort.Parameters["@iScheduler"].Value = oOutCallData.iScheduler;
						cmd_FindNextCall_Stage1_AnyPort.Parameters["@time4charNow"].Value = iTimeNow;
						trace(15, args.Work.iLineId, "      dial  " + "cmd_FindNextCall_Stage1_AnyPort ExecuteReader call. time4charNow=" + iTimeNow + ", iScheduler=" + oOutCallData.iScheduler + ", dateNow=" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
						try
						{
							oOutCallData.datetimeWorkOnStage1Started = DateTime.Now;
							dbDataReader_Stage1 = cmd_FindNextCall_Stage1_AnyPort.ExecuteReader(CommandBehavior.SingleRow);
						}
						catch (Exception ex)
						{
							// If the failure came from a dead connection, conn_Main is closed,
							// disposed and set to null. The connection check at the top of the
							// next FindCall then sees null and calls Db_Open. If Close or Dispose
							// throws, conn_Main is still nulled.
							if (conn_Main.State == ConnectionState.Broken || ex.Message.StartsWith("The Connection is broken"))
							{
								trace(1, args.Work.iLineId, "ERROR dial  " + "ex Stage1_AnyPort_ExecuteReader returned error: The Connection is Broken");
								try
								{
									conn_Main.Close();
									conn_Main.Dispose();
									conn_Main = null;
									trace(4, args.Work.iLineId, "      dial  " + "ex conn_Main.Close ok (state conn_Main.State == ConnectionState.Broken)");
								}
								catch (Exception)
								{
									trace(1, args.Work.iLineId, "ERROR dial  " + "ex2 conn_Main.Close fail in Stage1_AnyPort.ExecuteReader exception handler - case ConnectionState.Broken");
									conn_Main = null;
								}
							}
							else if (conn_Main.State == ConnectionState.Closed)
							{
								trace(1, args.Work.iLineId, "ERROR  dial  " + "ex Stage1_AnyPort_ExecuteReader returned error: The Connection is Closed");
								try
								{
									conn_Main.Close();
									conn_Main.Dispose();
									conn_Main = null;
									trace(4, args.Work.iLineId, "      dial  " + "ex conn_Main.Close ok (state conn_Main.State == ConnectionState.Closed)");
								}
								catch (Exception)
								{
									trace(1, args.Work.iLineId, "ERROR dial  " + "ex2 conn_Main.Close fail in Stage1_AnyPort.ExecuteReader exception handler - case ConnectionState.Closed");
									conn_Main = null;
								}
							}
							else
							{
								trace(1, args.Work.iLineId, "ERROR  dial  " + "ex Stage1_AnyPort_ExecuteReader returned error: The Connection is Other");
							}
							LogExceptionError(0, "DoWorkFindCall Stage1_AnyPort.ExecuteReader", ref ex);
							oOutCallData.sError = "ERROR DoWorkFindCall Stage1_AnyPort.ExecuteReader " + ex.Message;
							FindCallCompleted(this, eventArgsNextOutboundCall);
							trace(5, args.Work.iLineId, "      dial  " + "ex Stage1_AnyPort_ExecuteReader complete, returning without any data.");
							// ExecuteReader threw, so this reader was normally never assigned. The
							// check only guards the close.
							if (dbDataReader_Stage1 != null)
							{
								trace(8, iLineId, "      dr_findcall_stage1 delete start");
								dbDataReader_Stage1.Close();
								dbDataReader_Stage1.Dispose();
								dbDataReader_Stage1 = null;
								trace(8, iLineId, "      dr_findcall_stage1 delete completed");
							}
							return;
						}
						trace(12, args.Work.iLineId, "      dial  " + "cmd_FindNextCall_Stage1_AnyPort_ExecuteReader returned HasRows=" + dbDataReader_Stage1.HasRows);
					}
					else
					{
						// Same query builder as the any-port path, but with the real port.
						// @portNumberAllPorts is bound to -1, the value the any-port build is
						// given.
						cmd_FindNextCall_Stage1_SpecificPort.CommandText = BuildSQL_FindNextCall_Stage1_inporttouse(args.Work.iPortNbr, args.Work.sSQL_UserConfig_Prefix, args.Work.sSQL_UserConfig_Suffix);
						if (not_Oracle)
						{
							cmd_FindNextCall_Stage1_SpecificPort.Parameters["@dateNow"].Value = DateTime.Now;
						}
						cmd_FindNextCall_Stage1_SpecificPort.Parameters["@iScheduler"].Value = oOutCallData.iScheduler;
						cmd_FindNextCall_Stage1_SpecificPort.Parameters["@time4charNow"].Value = iTimeNow;
						cmd_FindNextCall_Stage1_SpecificPort.Parameters["@portNumber"].Value = args.Work.iPortNbr;
						cmd_FindNextCall_Stage1_SpecificPort.Parameters["@portNumberAllPorts"].Value = -1;
						trace(15, args.Work.iLineId, "      dial  " + "cmd_FindNextCall_Stage1_SpecificPort_ExecuteReader call (port=" + args.Work.iPortNbr + ", iTimeNow=" + iTimeNow + ")");
						oOutCallData.datetimeWorkOnStage1Started = DateTime.Now;
						dbDataReader_Stage1 = cmd_FindNextCall_Stage1_SpecificPort.ExecuteReader(CommandBehavior.SingleRow);
						trace(15, args.Work.iLineId, "      dial  " + "cmd_FindNextCall_Stage1_SpecificPort ExecuteReader returned");
					}
					// Only the first row is read, and the reader was opened with SingleRow. Column
					// 0 is the entry ID and, in GUID link mode, column 1 is its GUID.
					bool bWeHaveDataToRead = dbDataReader_Stage1.Read();
					oOutCallData.datetimeWorkOnStage1Completed = DateTime.Now;
					// From here on, iID 0 together with Guid.Empty means that stage 1 found no
					// entry.
					oOutCallData.iID = 0;
					oOutCallData.guid = Guid.Empty;
					if (bWeHaveDataToRead)
					{
						try
						{
							// The value goes through ToString and Convert.ToInt32. A DBNull
							// becomes an empty string, which throws a FormatException; that is
							// logged and leaves iID at 0.
							oOutCallData.iID = Convert.ToInt32(dbDataReader_Stage1.GetValue(0).ToString());
						}
						catch (Exception ex)
						{
							LogExceptionError(0, "DoWorkFindCall ID read", ref ex);
						}
						// The GUID column is read only when the link field starts with "GUID". In
						// other modes, stage 2 can only be driven by the ID.
						if (zConfigXml_sDialer_OutDialQue_PortToUse_LinkField.StartsWith("GUID", StringComparison.OrdinalIgnoreCase))
						{
							try
							{
								// A null or non-GUID value throws here. It is traced, and guid
								// stays empty, so the ID alone decides stage 2.
								guidStage1 = dbDataReader_Stage1.GetGuid(1);
								oOutCallData.guid = guidStage1;
							}
							catch (Exception)
							{
								trace(8, args.Work.iLineId, "      dial  objDbDataReader_Stage1.GetGuid(1) err (probably null)");
							}
						}
						trace(7, args.Work.iLineId, "      dial  " + "cmd_FindNextCall_Stage1 port=" + args.Work.iPortNbr + " found oOutCallData.iID=" + oOutCallData.iID + " oOutCallData.guid=" + oOutCallData.guid);
					}
					else
					{
						trace(15, args.Work.iLineId, "      dial  cmd_FindNextCall_Stage1_AnyPort bWeHaveDataToRead = false");
					}
					try
					{
						// The stage 1 reader is closed before stage 2 runs on the same connection.
						// Failing to close it is logged but does not stop the search.
						dbDataReader_Stage1.Close();
						dbDataReader_Stage1.Dispose();
						dbDataReader_Stage1 = null;
						trace(15, args.Work.iLineId, "      dial  " + " dr_findcall_stage1 delete complete");
					}
					catch (Exception ex)
					{
						LogExceptionError(0, "DoWorkFindCall_dr_findcall_stage1_deleting", ref ex);
					}
					// Stage 2 runs only for a positive port and only when stage 1 produced an ID
					// or a GUID. In the any-port case, dbDataReader_Stage2 stays null, the detail
					// block below is skipped, and only the stage 1 ID and GUID are reported.
					if (args.Work.iPortNbr > 0 && (oOutCallData.iID > 0 || oOutCallData.guid != Guid.Empty))
					{
						trace(15, args.Work.iLineId, "      dial  findcall ID=" + oOutCallData.iID + ", guid=" + oOutCallData.guid);
						oOutCallData.datetimeWorkOnStage2Started = DateTime.Now;
						bool bStage2Run = false;
						// A positive ID takes precedence. The GUID query runs only when the ID is
						// 0 or unreadable but a GUID was read.
						if (oOutCallData.iID > 0)
						{
							bStage2Run = true;
							cmd_FindNextCall_Stage2_ID.Parameters["@ID"].Value = oOutCallData.iID;
							trace(8, args.Work.iLineId, "      dial  cmd_FindNextCall_Stage2_ID ExecuteReader call SQL=[" + cmd_FindNextCall_Stage2_ID.CommandText + "]");
							dbDataReader_Stage2 = cmd_FindNextCall_Stage2_ID.ExecuteReader(CommandBehavior.SingleRow);
							trace(8, args.Work.iLineId, "      dial  cmd_FindNextCall_Stage2_ID ExecuteReader returned");
						}
						if (!bStage2Run && guidStage1 != Guid.Empty)
						{
							bStage2Run = true;
							cmd_FindNextCall_Stage2_GUID.Parameters["@guid"].Value = guidStage1;
							trace(8, args.Work.iLineId, "      dial  cmd_FindNextCall_Stage2_GUID ExecuteReader call SQL=[" + cmd_FindNextCall_Stage2_GUID.CommandText + "]");
							dbDataReader_Stage2 = cmd_FindNextCall_Stage2_GUID.ExecuteReader(CommandBehavior.SingleRow);
							trace(8, args.Work.iLineId, "      dial  cmd_FindNextCall_Stage2_GUID ExecuteReader returned");
						}
						// This point is unreachable with both the ID and the GUID empty, because
						// of the entry condition. It is traced for the case where the only thing
						// found was a GUID equal to empty.
						if (!bStage2Run)
						{
							trace(1, args.Work.iLineId, "ERROR dial  " + "cmd_FindNextCall_Stage2 did not run. iID=" + oOutCallData.iID + ", guid=" + oOutCallData.guid);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure during either query stage ends the round with an error result. Both
				// readers are closed in separate try blocks, so a failure closing one does not
				// leave the other open.
				LogExceptionError(0, "DoWorkFindCall_stage1", ref ex);
				trace(3, args.Work.iLineId, "      dial  " + "timerStartDueDials set to 10 sec");
				oOutCallData.sError = "ERROR DoWorkFindCall stage1 " + ex.Message;
				FindCallCompleted(this, eventArgsNextOutboundCall);
				trace(3, args.Work.iLineId, "      dial  " + "ex stage1 complete");
				try
				{
					if (dbDataReader_Stage1 != null)
					{
						dbDataReader_Stage1.Close();
						dbDataReader_Stage1.Dispose();
						dbDataReader_Stage1 = null;
					}
				}
				catch (Exception ex2)
				{
					LogExceptionError(0, "DoWorkFindCall_Stage1Ex_dr_stage1_delete", ref ex2);
				}
				try
				{
					if (dbDataReader_Stage2 != null)
					{
						dbDataReader_Stage2.Close();
						dbDataReader_Stage2.Dispose();
						dbDataReader_Stage2 = null;
					}
				}
				catch (Exception ex3)
				{
					LogExceptionError(0, "DoWorkFindCall_Stage1Ex_dr_stage2_delete", ref ex3);
				}
				return;
			}
			try
			{
				// A null stage 2 reader means there is nothing to load, as in the any-port case or
				// when no entry was found. The record is reported as it stands.
				if (dbDataReader_Stage2 != null)
				{
					// An empty stage 2 result means the entry picked in stage 1 has no usable
					// details. That entry is deleted by ID and GUID, and the record is cleared to
					// ID 0, Guid.Empty and an empty phone number, so callers see no call.
					if (!dbDataReader_Stage2.HasRows)
					{
						dbDataReader_Stage2.Close();
						dbDataReader_Stage2.Dispose();
						dbDataReader_Stage2 = null;
						if (oOutCallData.iID > 0 || oOutCallData.guid != Guid.Empty)
						{
							trace(2, -1, "WARN  dial  " + "db    findcall objDbDataReader_Stage2_HasRows returned False. Delete the porttouse entry just found. ID=" + oOutCallData.iID + ", guid=" + oOutCallData.guid);
							Db_Delete_Entry(oOutCallData.iID, oOutCallData.guid);
						}
						eventArgsNextOutboundCall.oOutCallData.iID = 0;
						eventArgsNextOutboundCall.oOutCallData.guid = Guid.Empty;
						eventArgsNextOutboundCall.oOutCallData.strPhoneNumber = "";
					}
					else if (!dbDataReader_Stage2.Read())
					{
						trace(2, -1, "WARN  dial  " + "db    findcall Stage2_HasRows=true, but Stage2_Read returned False. Delete the porttouse entry just found. ID=" + oOutCallData.iID + ", guid=" + oOutCallData.guid);
						dbDataReader_Stage2.Close();
						dbDataReader_Stage2.Dispose();
						dbDataReader_Stage2 = null;
						Db_Delete_Entry(oOutCallData.iID, oOutCallData.guid);
						eventArgsNextOutboundCall.oOutCallData.iID = 0;
						eventArgsNextOutboundCall.oOutCallData.guid = Guid.Empty;
						eventArgsNextOutboundCall.oOutCallData.strPhoneNumber = "";
					}
					else
					{
						try
						{
							int iFieldIdx = 0;
							int fieldCount = dbDataReader_Stage2.FieldCount;
							oOutCallData.datetimeWorkOnStage2Completed = DateTime.Now;
							trace(9, -1, "      dial  " + "db    findcall objDbDataReader_Stage2_iFieldCount=" + fieldCount + ", query_time=" + DateTime.Now.Subtract(oOutCallData.datetimeTaskTimestamp));
							// Fewer than 17 columns is treated as a malformed row. Every column is
							// traced, iID is taken from a column named "ID" if there is one, and
							// then the entry is deleted and an empty call reported. For instance,
							// with 5 columns where column 2 is ID=42, entry 42 is deleted.
							if (fieldCount < 17)
							{
								trace(9, -1, "ERROR dial  " + "db    findcall iFieldCount<17, list debug data");
								for (int i = 0; i < fieldCount; i++)
								{
									trace(9, -1, "      dial  " + "db    findcall idx" + i + " : " + dbDataReader_Stage2.GetName(i) + " : " + dbDataReader_Stage2.GetValue(i));
									if (dbDataReader_Stage2.GetName(i).Equals("ID", StringComparison.CurrentCultureIgnoreCase))
									{
										oOutCallData.iID = Convert.ToInt32(dbDataReader_Stage2.GetValue(i).ToString());
									}
								}
								dbDataReader_Stage2.Close();
								dbDataReader_Stage2.Dispose();
								dbDataReader_Stage2 = null;
								Db_Delete_Entry(oOutCallData.iID, oOutCallData.guid);
								eventArgsNextOutboundCall.oOutCallData.iID = 0;
								eventArgsNextOutboundCall.oOutCallData.guid = Guid.Empty;
								eventArgsNextOutboundCall.oOutCallData.strPhoneNumber = "";
							}
							else
							{
								// Column 0 is the ID. A blank or unparsable value leaves iID at 0
								// rather than failing the whole row.
								oOutCallData.iID = 0;
								try
								{
									string sIdValue = dbDataReader_Stage2.GetValue(0).ToString();
									if (string.IsNullOrWhiteSpace(sIdValue))
									{
										oOutCallData.iID = 0;
									}
									else
									{
										oOutCallData.iID = Convert.ToInt32(sIdValue);
									}
								}
								catch (Exception)
								{
									trace(8, args.Work.iLineId, "      dial  " + "objDbDataReader_Stage2.ID read err");
								}
								try
								{
									// iFieldIdx becomes 1 here, so the GUID comes from column 1.
									// The later increments only count, and every other field is
									// read by column name.
									iFieldIdx++;
									oOutCallData.guid = Guid.Empty;
									// With Oracle, the GUID column is read as text and parsed. A
									// null or malformed value throws, is traced, and leaves guid
									// as Guid.Empty.
									if (is_Oracle)
									{
										string sGuidValue = dbDataReader_Stage2.GetValue(1).ToString();
										oOutCallData.guid = Guid.Parse(sGuidValue);
									}
									else
									{
										oOutCallData.guid = dbDataReader_Stage2.GetGuid(iFieldIdx);
									}
									trace(9, -1, "      dial  " + "db    findcall oOutCallData.guid=" + oOutCallData.guid);
								}
								catch (Exception)
								{
									trace(8, args.Work.iLineId, "      dial  " + "objDbDataReader_Stage2.GetGuid() err (probably null)");
								}
								// A negative port reaches this point only through the "Dis"
								// branch, because the stage 1 path needs a positive port for stage
								// 2. In that case only ActivateTime is loaded, and no retry update
								// or call-track lookup happens. A port of 0 takes the full path
								// below.
								if (args.Work.iPortNbr < 0)
								{
									try
									{
										iFieldIdx++;
										// The column is turned into text and parsed back with
										// Convert.ToDateTime, which uses the current culture. A
										// failure is logged and leaves datetimeActivation
										// unchanged.
										string sDateTimeValue = dbDataReader_Stage2["ActivateTime"].ToString();
										oOutCallData.datetimeActivation = Convert.ToDateTime(sDateTimeValue);
										trace(9, -1, "      dial  " + "db    findcall (any port) sDateTimeValue=" + sDateTimeValue + " => " + oOutCallData.datetimeActivation);
									}
									catch (Exception ex)
									{
										LogExceptionError(0, "db    findcall getting param datetimeActivation .GetDateTime (any port query)", ref ex);
									}
								}
								else
								{
									try
									{
										iFieldIdx++;
										// Each field has its own try block, so a missing or null
										// column loses only that field. Required fields are logged
										// as errors, and optional ones (campaign, fax, scripts,
										// RV, options, escalation) are only traced.
										oOutCallData.strPhoneNumber = dbDataReader_Stage2["PhoneNumber"].ToString().Trim();
									}
									catch (Exception ex)
									{
										LogExceptionError(0, "db    findcall getting param strPhoneNumber", ref ex);
									}
									trace(15, args.Work.iLineId, "      dial " + "oOutCallData.strPhoneNumber= " + oOutCallData.strPhoneNumber);
									try
									{
										iFieldIdx++;
										oOutCallData.strPhoneNumberPrefix = dbDataReader_Stage2["PhoneNumberPrefix"].ToString().Trim();
									}
									catch (Exception ex)
									{
										LogExceptionError(0, "db    findcall getting param strPhoneNumberPrefix", ref ex);
									}
									try
									{
										iFieldIdx++;
										string sDateTimeValue = dbDataReader_Stage2["ActivateTime"].ToString();
										oOutCallData.datetimeActivation = Convert.ToDateTime(sDateTimeValue);
										trace(9, args.Work.iLineId, "      dial  " + "db    findcall (specific port) sDateTimeValue=" + sDateTimeValue + " => " + oOutCallData.datetimeActivation);
									}
									catch (Exception ex)
									{
										LogExceptionError(0, "db    findcall getting param datetimeActivation .GetDateTime", ref ex);
									}
									try
									{
										iFieldIdx++;
										oOutCallData.strCampaignName = dbDataReader_Stage2["CampaignName"].ToString().Trim();
									}
									catch (Exception)
									{
										trace(9, args.Work.iLineId, "      dial  " + "db    findcall exception retrieveing strCampaignName. (probably set to null string)");
									}
									try
									{
										iFieldIdx++;
										// Priority, AnswerTimeout, RetriesLeft and RetriesDelay go
										// through ToString and Convert.ToInt32. A null value
										// throws and keeps whatever value the record already held.
										oOutCallData.iCallPriority = Convert.ToInt32(dbDataReader_Stage2["Priority"].ToString());
									}
									catch (Exception ex)
									{
										LogExceptionError(0, "db    findcall getting param iCallPriority", ref ex);
									}
									try
									{
										iFieldIdx++;
										oOutCallData.strOnAnswerLive = dbDataReader_Stage2["OnAnswerLive"].ToString();
									}
									catch (Exception ex)
									{
										LogExceptionError(0, "db    findcall getting param strOnAnswerLive", ref ex);
									}
									trace(15, args.Work.iLineId, "      dial " + "oOutCallData.strOnAnswerLive= " + oOutCallData.strOnAnswerLive);
									try
									{
										iFieldIdx++;
										oOutCallData.strOnAnswerMachine = dbDataReader_Stage2["OnAnswerMachine"].ToString();
									}
									catch (Exception ex)
									{
										LogExceptionError(0, "db    findcall getting param strOnAnswerMachine", ref ex);
									}
									try
									{
										iFieldIdx++;
										oOutCallData.strOnAnswerFax = dbDataReader_Stage2["OnAnswerFax"].ToString();
									}
									catch (Exception)
									{
										trace(9, -1, "      dial  " + "db    findcall exception retrieveing strOnAnswerFax. (probably set to null string)");
									}
									try
									{
										iFieldIdx++;
										oOutCallData.strScriptOnNotAnswered = dbDataReader_Stage2["OnNotAnswered"].ToString();
									}
									catch (Exception)
									{
										trace(9, -1, "      dial  " + "db    findcall exception retrieveing strScriptOnNotAnswered. (probably set to null string)");
									}
									try
									{
										iFieldIdx++;
										oOutCallData.strScriptOnRetriesExhausted = dbDataReader_Stage2["OnRetriesExhausted"].ToString();
									}
									catch (Exception)
									{
										trace(9, -1, "      dial  " + "db    findcall exception retrieveing strScriptOnRetriesExhausted. (probably set to null string)");
									}
									try
									{
										iFieldIdx++;
										oOutCallData.iAnswerTimeout = Convert.ToInt32(dbDataReader_Stage2["AnswerTimeout"].ToString());
									}
									catch (Exception ex)
									{
										LogExceptionError(0, "db    findcall getting param iAnswerTimeout", ref ex);
									}
									try
									{
										iFieldIdx++;
										oOutCallData.iRetriesCount = Convert.ToInt32(dbDataReader_Stage2["RetriesLeft"].ToString());
									}
									catch (Exception ex)
									{
										LogExceptionError(0, "db    findcall getting param iRetriesCount", ref ex);
									}
									try
									{
										iFieldIdx++;
										oOutCallData.iRetriesDelay = Convert.ToInt32(dbDataReader_Stage2["RetriesDelay"].ToString());
									}
									catch (Exception ex)
									{
										LogExceptionError(0, "db    findcall getting param iRetriesDelay", ref ex);
									}
									try
									{
										iFieldIdx++;
										oOutCallData.sOutCallRVs = dbDataReader_Stage2["RV"].ToString();
									}
									catch (Exception)
									{
										trace(9, -1, "      dial  " + "db    findcall exception retrieveing strRVs. (probably set to null string)");
									}
									try
									{
										iFieldIdx++;
										oOutCallData.strCallOptions = dbDataReader_Stage2["CallOptions"].ToString();
									}
									catch (Exception)
									{
										trace(9, -1, "      dial  " + "db    findcall exception retrieveing strCallOptions. (probably set to null string)");
									}
									try
									{
										iFieldIdx++;
										oOutCallData.strEscalationCalls = dbDataReader_Stage2["EscalationCalls"].ToString();
									}
									catch (Exception)
									{
										trace(9, -1, "      dial  " + "db    findcall exception retrieveing strEscalationCalls. (probably set to null string)");
									}
									// A single comma-separated summary of every loaded field,
									// written to the trace.
									string message = "" + oOutCallData.iID + "," + oOutCallData.strPhoneNumberPrefix + "," + oOutCallData.strPhoneNumber + "," + oOutCallData.datetimeActivation + "," + oOutCallData.strCampaignName + ",priority=" + oOutCallData.iCallPriority + ",live=" + oOutCallData.strOnAnswerLive + ",am=" + oOutCallData.strOnAnswerMachine + ",fax=" + oOutCallData.strOnAnswerFax + ",na=" + oOutCallData.strScriptOnNotAnswered + ",exhausted=" + oOutCallData.strScriptOnRetriesExhausted + "," + oOutCallData.iAnswerTimeout + ",count=" + oOutCallData.iRetriesCount + ",delay=" + oOutCallData.iRetriesDelay + "," + oOutCallData.sOutCallRVs + "," + oOutCallData.strCallOptions + "," + oOutCallData.strEscalationCalls;
									trace(7, args.Work.iLineId, "      dial  " + message);
									// The reader is closed before
									// Db_UpdateActivationTimeAndRetries runs on the same
									// connection.
									dbDataReader_Stage2.Close();
									dbDataReader_Stage2.Dispose();
									dbDataReader_Stage2 = null;
									// RetriesDelay is in minutes. The delay is at least 60
									// seconds, at least AnswerTimeout plus 60, and at least 3600
									// when a scheduler is set. For example, a delay of 2 with a
									// timeout of 30 gives 120; a delay of 0 with a timeout of 45
									// gives 60, then 105; with a scheduler set, that becomes 3600.
									int iRetryDelaySeconds = oOutCallData.iRetriesDelay * 60;
									if (iRetryDelaySeconds <= 60)
									{
										iRetryDelaySeconds = 60;
									}
									if (iRetryDelaySeconds < oOutCallData.iAnswerTimeout + 60)
									{
										iRetryDelaySeconds = oOutCallData.iAnswerTimeout + 60;
									}
									if (oOutCallData.iScheduler != 0 && iRetryDelaySeconds <= 3600)
									{
										iRetryDelaySeconds = 3600;
									}
									// With no retries left, the entry is parked at midnight on
									// January 1 of the year five years ahead, so it is not picked
									// again soon. Otherwise it becomes due again once the delay
									// above has passed.
									DateTime datetimeNextActivation = new DateTime(DateTime.Now.Year + 5, 1, 1, 0, 0, 0);
									if (oOutCallData.iRetriesCount <= 0)
									{
										datetimeNextActivation = new DateTime(DateTime.Now.Year + 5, 1, 1, 0, 0, 0);
									}
									else
									{
										datetimeNextActivation = DateTime.Now.AddSeconds(iRetryDelaySeconds);
									}
									oOutCallData.datetimeWorkOnUpdateActivationTimeAndRetriesStarted = DateTime.Now;
									// The stored retry count is one less than the count read. For
									// example, RetriesLeft 3 becomes 2 with activation set to now
									// plus the delay, and RetriesLeft 0 becomes -1 with the
									// far-future date.
									Db_UpdateActivationTimeAndRetries(oOutCallData.iID, oOutCallData.guid, datetimeNextActivation, oOutCallData.iRetriesCount - 1, args.Work.iPortNbr);
									oOutCallData.datetimeWorkOnUpdateActivationTimeAndRetriesCompleted = DateTime.Now;
									try
									{
										// Normally already null, because the reader was closed
										// before the update.
										if (dbDataReader_Stage2 != null)
										{
											dbDataReader_Stage2.Close();
											dbDataReader_Stage2.Dispose();
											dbDataReader_Stage2 = null;
										}
									}
									catch (Exception ex)
									{
										LogExceptionError(0, "DoWorkFindCall_objDbDataReader_Stage2.Dispose", ref ex);
									}
									DbDataReader dbDataReader_CallTrack = null;
									try
									{
										// Call-track history is optional. It is looked up only
										// when the table is flagged as existing, by GUID in GUID
										// link mode and by ID otherwise. An empty key skips the
										// query, so the reader stays null.
										if (bCallTrack_Table_Exists)
										{
											if (zConfigXml_sDialer_OutDialQue_PortToUse_LinkField.StartsWith("GUID", StringComparison.OrdinalIgnoreCase))
											{
												if (oOutCallData.guid == Guid.Empty)
												{
													trace(1, iLineId, "ERROR CallTrack_BasedOnGUID read with guid=" + Guid.Empty);
												}
												else
												{
													trace(8, iLineId, "      calltrack datareader parameter QueGUID=" + oOutCallData.guid);
													cmd_CallTrack_GetHistory_BasedOnGUID.Parameters["@QueGUID"].Value = oOutCallData.guid;
													dbDataReader_CallTrack = cmd_CallTrack_GetHistory_BasedOnGUID.ExecuteReader(CommandBehavior.SingleRow);
												}
											}
											else if (oOutCallData.iID <= 0)
											{
												trace(1, iLineId, "ERROR CallTrack_BasedOnID read with id=" + oOutCallData.iID);
											}
											else
											{
												trace(8, iLineId, "      calltrack datareader parameter QueID=" + oOutCallData.iID);
												cmd_CallTrack_GetHistory_BasedOnID.Parameters["@QueID"].Value = oOutCallData.iID;
												dbDataReader_CallTrack = cmd_CallTrack_GetHistory_BasedOnID.ExecuteReader(CommandBehavior.SingleRow);
											}
											// A null reader, an empty result or a failed Read only
											// leaves the ocd_CallTrack_* fields unset. The call is
											// still reported.
											if (dbDataReader_CallTrack == null)
											{
												trace(1, iLineId, "ERROR calltrack ExecuteReader datareader not set id/guid " + oOutCallData.iID + " " + oOutCallData.guid);
											}
											else if (!dbDataReader_CallTrack.HasRows)
											{
												trace(3, iLineId, "NOTE  calltrack ExecuteReader returned .HasRows=false id/guid " + oOutCallData.iID + " " + oOutCallData.guid);
											}
											else if (!dbDataReader_CallTrack.Read())
											{
												trace(3, iLineId, "WARN  calltrack ExecuteReader returned .Read=false id/guid " + oOutCallData.iID + " " + oOutCallData.guid);
											}
											else
											{
												trace(13, iLineId, "      calltrack datareader read entriess");
												oOutCallData.ocd_CallTrack_ContactName = dbDataReader_CallTrack["ContactName"].ToString();
												oOutCallData.ocd_CallTrack_ContactNumber = dbDataReader_CallTrack["ContactNumber"].ToString();
												oOutCallData.ocd_CallTrack_ContactData1 = dbDataReader_CallTrack["ContactData1"].ToString();
												oOutCallData.ocd_CallTrack_ContactData2 = dbDataReader_CallTrack["ContactData2"].ToString();
												oOutCallData.ocd_CallTrack_CampaignName = dbDataReader_CallTrack["CampaignName"].ToString();
												try
												{
													// Convert.ToInt32 on a DBNull column throws. It is
													// logged and leaves the ID field unchanged, while
													// the text fields above have already been set.
													oOutCallData.ocd_CallTrack_ID = Convert.ToInt32(dbDataReader_CallTrack["ID"]);
												}
												catch (Exception ex) 
												{ 
													LogExceptionError(0, "FindCall_calltrack_datareader_ID", ref ex); 
												}
												try
												{
													oOutCallData.ocd_CallQue_ID = Convert.ToInt32(dbDataReader_CallTrack["QueID"]);
												}
												catch (Exception ex) 
												{ 
													LogExceptionError(0, "FindCall_calltrack_datareader_ID", ref ex); 
												}
												oOutCallData.ocd_CallTrack_History = dbDataReader_CallTrack["History"].ToString();
											}
										}
									}
									catch (Exception ex)
									{
										// A call-track failure is logged and does not affect the
										// call that was found.
										LogExceptionError(0, "FindCall_calltrack_ExecuteReader", ref ex);
									}
									try
									{
										if (dbDataReader_CallTrack != null)
										{
											trace(13, iLineId, "      datareader_calltrack delete start");
											dbDataReader_CallTrack.Close();
											dbDataReader_CallTrack.Dispose();
											dbDataReader_CallTrack = null;
											trace(13, iLineId, "      datareader_calltrack delete completed");
										}
									}
									catch (Exception ex) 
									{ 
										LogExceptionError(0, "datareader_calltrack_delete", ref ex); 
									}
								}
								try
								{
									if (dbDataReader_Stage1 != null)
									{
										dbDataReader_Stage1.Close();
										dbDataReader_Stage1.Dispose();
										dbDataReader_Stage1 = null;
									}
								}
								catch (Exception ex) 
								{ 
									LogExceptionError(0, "DoWorkFindCall_objDbDataReader_Stage1.Dispose", ref ex); 
								}
								try
								{
									if (dbDataReader_Stage2 != null)
									{
										dbDataReader_Stage2.Close();
										dbDataReader_Stage2.Dispose();
										dbDataReader_Stage2 = null;
									}
								}
								catch (Exception ex2)
								{
									LogExceptionError(0, "DoWorkFindCall_objDbDataReader_Stage2.Dispose", ref ex2);
								}
							}
						}
						catch (Exception ex)
						{
							LogExceptionError(0, "FindCall_objDbDataReader_GetFields", ref ex);
						}
					}
				}
				// Final cleanup for paths that leave the stage 2 reader open, such as an exception
				// thrown part-way through field reading.
				try
				{
					if (dbDataReader_Stage2 != null)
					{
						trace(13, iLineId, "      dr_findcall_stage2 delete start");
						dbDataReader_Stage2.Close();
						dbDataReader_Stage2.Dispose();
						dbDataReader_Stage2 = null;
						trace(13, iLineId, "      dr_findcall_stage2 delete completed");
					}
				}
				catch (Exception ex4)
				{
					LogExceptionError(0, "objDbDataReader_Stage2.Dispose", ref ex4);
				}
			}
			catch (Exception ex)
			{
				// An unexpected failure here is logged, but sError is not set. The record is still
				// reported below with whatever fields were filled in.
				LogExceptionError(0, "DoWorkFindCall oOutCallData assign", ref ex);
			}
			trace(15, args.Work.iLineId, "      dial  " + "FindCallCompleted call");
			// The normal completion. It reports either the loaded call, an empty result (ID 0,
			// Guid.Empty), or the stage 1 ID and GUID alone.
			FindCallCompleted(this, eventArgsNextOutboundCall);
		}
	}
}
