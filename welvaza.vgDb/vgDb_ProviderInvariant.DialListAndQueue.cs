/*
 * Turns an XML-style outbound call request into a clsDialerDb_OutCallData record, runs queued
 * database jobs one at a time under a mutex, and creates the database tables from a setup script.
 * DialListParseInputXML reads each field through ExtractXmlSectionFromStr, applying defaults and
 * fallback tag names, and uses time_expression_to_date_string to turn HHMM values into time-of-day
 * dates for the per-day dial windows. DbProcessQueue_QueueForWork packs its arguments into a
 * zDialerDb_DbCmdParams value and hands it to processQueue. DbProcessQueue_DoQueuedWork takes
 * items of that same type, holds mutex_database_access while it dispatches on
 * strDbInteractionType, and releases the mutex in a finally block. Db_CreateTables runs a
 * provider-specific or default SQL script and marks the call-track table as existing when the
 * script succeeds.
 */
using System;
using System.Data.Common;
using System.Diagnostics;
using System.Reflection;

using welvaza;

using vgServicesInterfaces;

namespace welvaza.vgDb
{
  public partial class vgDb_ProviderInvariant
  {

    #region OutboundCallsData
    //////////////////////////////////////////////////////////////////////////
    //Outbound calls data
    //////////////////////////////////////////////////////////////////////////
    /// <summary>	
    /// Parse an xml formatted call initiation string and put the data into the output structure oData.
    /// </summary>

    public int DialListParseInputXML(ref string sInInclEscalation, ref clsDialerDb_OutCallData oThisOutCall)
    {
      // Return codes are 0 on success, -1 for an empty input, -2 when no PhoneNumber is found, and
      // -9 when an exception reaches the outer catch. Fields are written straight into
      // oThisOutCall as they are parsed, so after -2 or -9 it holds whatever was set before the
      // stop. Most field errors are caught by inner handlers and replaced by defaults, so they do
      // not produce -9.
      try
      {
        String sRetriesCount;
        String sRetryDelayInMin;
        String strCallOptions_In;
        String sMinutesMore;
        Int32 iPlusPos = 0;
        DateTime dateDialTime = DateTime.MinValue;
        int iCRParent = 0;
        string sDialInstructions_InclCallerAndContact;
        string sEscalation_Instructions;

        // A null input throws here, and the outer catch reports it as -9.
        if (sInInclEscalation.Length == 0) { return -1; }

        // The index is shifted by one so that 0 means the tag is absent and any hit is at least 1.
        // For "<PhoneNumber>5</PhoneNumber><Escalation>..." the tag starts at index 28, so
        // iCRParent is 29.
        iCRParent = sInInclEscalation.IndexOf("<Escalation>",0,StringComparison.OrdinalIgnoreCase) + 1;
        if(iCRParent == 0 )
        {
          sDialInstructions_InclCallerAndContact = sInInclEscalation;
          sEscalation_Instructions = "";
        }
        else
        {
          // Main dial fields are read only from the text before the escalation block, so tags
          // repeated inside <Escalation> cannot override them. Because iCRParent is one past the
          // tag start, this prefix also keeps the tag's opening '<'.
          sDialInstructions_InclCallerAndContact = sInInclEscalation.Substring(0,iCRParent);
          // The escalation section is taken by ExtractXmlSectionFromStr_NestingAware from the
          // whole input, starting at the position found above. Line breaks of every kind are then
          // removed, so the section is stored and traced as a single line.
          sEscalation_Instructions = ExtractXmlSectionFromStr_NestingAware(ref sInInclEscalation,ref iCRParent,"Escalation");
          sEscalation_Instructions = sEscalation_Instructions.Replace(Environment.NewLine,"");
          sEscalation_Instructions = sEscalation_Instructions.Replace("\r","");
          sEscalation_Instructions = sEscalation_Instructions.Replace("\n","");
          trace.Invoke(5,-1,"      DialListParseInputXML : Escalation details found:[" + sEscalation_Instructions + "]");
        }


        // Of all the fields, only an empty phone number rejects the call (-2). Every other field
        // falls back to a default or stays empty.
        oThisOutCall.strPhoneNumber = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"PhoneNumber");
        if( oThisOutCall.strPhoneNumber == "")
        { 
          trace.Invoke(5,-1,"      DialListParseInputXML no <PhoneNumber> in [" + sInInclEscalation + "]" );
          return -2;
        } 

        oThisOutCall.strPhoneNumberPrefix = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"PhoneNumberPrefix");

        // Code added to process PhoneNumber field separators, that allow the addition of caller name (contact name) in the outbound dial string

        char[] sep = new char[2];
        sep[0] = '|';
        sep[1] = ';';

        // The PhoneNumber value may carry contact details separated by '|' or ';'. At most four
        // parts are produced and empty parts are dropped. "5551234|Jane;A;B" gives number 5551234,
        // name Jane, and data A and B, while anything after a fourth separator stays inside the
        // fourth part.
        String[] nameArray = oThisOutCall.strPhoneNumber.Split(sep,4,StringSplitOptions.RemoveEmptyEntries);
        if(nameArray != null)
        {
          if(nameArray.Length >= 1)
            oThisOutCall.strPhoneNumber = nameArray[0];
          if(nameArray.Length >= 2)
            oThisOutCall.sContactName = nameArray[1];
            if(nameArray.Length >= 3)
            oThisOutCall.sContactData1 = nameArray[2];
          if(nameArray.Length >= 4)
            oThisOutCall.sContactData2 = nameArray[3];
        }

        // A non-empty tag always replaces the split value. An empty tag overwrites the field only
        // when the split did not reach that position. With "555|Jane" and no <ContactName>, the
        // name stays Jane, while ContactData1 and ContactData2 take their tag values because only
        // two parts exist.
        string sTagValue = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"ContactName");
        if(!string.IsNullOrEmpty(sTagValue) || nameArray == null || nameArray.Length < 2)
          oThisOutCall.sContactName = sTagValue;
        sTagValue = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"ContactData1");
        if(!string.IsNullOrEmpty(sTagValue) || nameArray == null || nameArray.Length < 3)
          oThisOutCall.sContactData1 = sTagValue;
        sTagValue = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"ContactData2");
        if(!string.IsNullOrEmpty(sTagValue) || nameArray == null || nameArray.Length < 4)
          oThisOutCall.sContactData2 = sTagValue;
        oThisOutCall.strCallerID_Number = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"CallerId");

        // Activation defaults to the moment of parsing. It keeps that value when the time text
        // cannot be understood, because both failure paths below only log.
        dateDialTime = DateTime.Now;
        // ActivateTime is read first; CallTime is consulted only when ActivateTime is empty.
        string sTempActivationTime = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"ActivateTime");
        if(sTempActivationTime == "" )
          sTempActivationTime = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"CallTime");
        if(!string.IsNullOrEmpty(sTempActivationTime))
        {
          try
          {
            if(sTempActivationTime.StartsWith("now",StringComparison.OrdinalIgnoreCase))
            {
              trace.Invoke(5,-1,"      DialListParseInputXML : ActivateTime 'Now+' [" + sTempActivationTime + "]" );
              // "Now+N" means N minutes after the moment of parsing. For "Now+15" the '+' is at
              // index 3, so iPlusPos is 4 and "15" is added. Without a '+', as in "now" or
              // "now-5", the offset is 0.
              iPlusPos = sTempActivationTime.IndexOf("+",0)+1;
              if(iPlusPos > 0)
              {
                sMinutesMore = sTempActivationTime.Substring(iPlusPos);
                trace.Invoke(5,-1,"      DialListParseInputXML : ActivateTime 'Now+' sMinutes [" + sMinutesMore + "]" );
              }
              else
              {
                trace.Invoke(5,-1,"      DialListParseInputXML : ActivateTime 'Now+' + char not found" );
                sMinutesMore = "0";
              }
              // A non-numeric offset such as "Now+ten" throws here. The outer handler catches it,
              // and dateDialTime keeps its default.
              var iTemp = Convert.ToInt32(sMinutesMore);
              dateDialTime = DateTime.Now.AddMinutes(iTemp);
              trace.Invoke(5,-1,"      DialListParseInputXML : ActivateTime 'Now+' lMinutes=" + iTemp.ToString() + " => dateDialTime=[" + dateDialTime.ToString() + "]" );
            }
            else
            { 
              try
              {
                // Any other text is parsed as an absolute date and time by Convert.ToDateTime,
                // which follows the current culture's date format.
                dateDialTime = Convert.ToDateTime(sTempActivationTime);
                trace.Invoke(5,-1,"      DialListParseInputXML : ActivateTime [" + sTempActivationTime + "] => dateDialTime=[" + dateDialTime.ToString() + "]" );
              }
              catch(Exception ex5)
              {
                 LogExceptionError(  -1, "DialListParseInputXML ActivateTime ToDateTime", ref ex5);
              }
            }
          }
          catch(Exception ex2)
          {
            LogExceptionError(  -1, "DialListParseInputXML ActivateTime", ref ex2);
          }
        }
        oThisOutCall.datetimeActivation = dateDialTime;
 
        // sDateIn starts as "unassigned" so that the DayTimeStart and DayTimeStop error logs show
        // that text when the first conversion throws before a string is built. Later it holds the
        // last value that was built successfully.
        string sDateIn = "unassigned";

        string strTempDayTimeStart = "";
        string strTempDayTimeStop = "";
        string strDayTimeStart = "";
        string strDayTimeStop = "";
        try
        {

          // Every window bound built from a time expression is dated 0001-01-01, so only its time
          // of day carries meaning. Starts that are never set stay at DateTime.MinValue, which is
          // 00:00:00 on that date.
          oThisOutCall.datetimeDialWindow_Mon_Start = DateTime.MinValue;
          oThisOutCall.datetimeDialWindow_Tue_Start = DateTime.MinValue;
          oThisOutCall.datetimeDialWindow_Wed_Start = DateTime.MinValue;
          oThisOutCall.datetimeDialWindow_Thu_Start = DateTime.MinValue;
          oThisOutCall.datetimeDialWindow_Fri_Start = DateTime.MinValue;
          oThisOutCall.datetimeDialWindow_Sat_Start = DateTime.MinValue;
          oThisOutCall.datetimeDialWindow_Sun_Start = DateTime.MinValue;

          //
          // default start times
          strDayTimeStart = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"DayTimeStart");
          if(!string.IsNullOrWhiteSpace(strDayTimeStart))
          {
            // DayTimeStart sets one shared start for all seven days, and the per-day tags below
            // may override it. Starts use 01 seconds and 00:00 defaults, so "930" becomes
            // "0001-01-01 09:30:01".
            time_expression_to_date_string(strDayTimeStart,"00","00","01",out(sDateIn));

            oThisOutCall.datetimeDialWindow_Mon_Start = Convert.ToDateTime(sDateIn);
            oThisOutCall.datetimeDialWindow_Tue_Start = Convert.ToDateTime(sDateIn); 
            oThisOutCall.datetimeDialWindow_Wed_Start = Convert.ToDateTime(sDateIn);
            oThisOutCall.datetimeDialWindow_Thu_Start = Convert.ToDateTime(sDateIn);
            oThisOutCall.datetimeDialWindow_Fri_Start = Convert.ToDateTime(sDateIn);
            oThisOutCall.datetimeDialWindow_Sat_Start = Convert.ToDateTime(sDateIn);
            oThisOutCall.datetimeDialWindow_Sun_Start = Convert.ToDateTime(sDateIn);
          }
        } catch(Exception ex3)
          {
          // A malformed DayTimeStart such as "9a30" makes the conversion throw before any day is
          // assigned. The error is logged and all starts stay at DateTime.MinValue.
          LogExceptionError(-1, "albeRia DayTimeStart sDateIn=" + sDateIn, ref ex3);
        }

        // Stops default to 23:59:59 on 31 December, ten years after the current year. Parsed
        // stops, like starts, are dated year 1.
        try
        {

          //
          // default stop times
          oThisOutCall.datetimeDialWindow_Mon_Stop = new DateTime(DateTime.Now.Year + 10,12,31,23,59,59);
          oThisOutCall.datetimeDialWindow_Tue_Stop = new DateTime(DateTime.Now.Year + 10,12,31,23,59,59);
          oThisOutCall.datetimeDialWindow_Wed_Stop = new DateTime(DateTime.Now.Year + 10,12,31,23,59,59);
          oThisOutCall.datetimeDialWindow_Thu_Stop = new DateTime(DateTime.Now.Year + 10,12,31,23,59,59);
          oThisOutCall.datetimeDialWindow_Fri_Stop = new DateTime(DateTime.Now.Year + 10,12,31,23,59,59);
          oThisOutCall.datetimeDialWindow_Sat_Stop = new DateTime(DateTime.Now.Year + 10,12,31,23,59,59);
          oThisOutCall.datetimeDialWindow_Sun_Stop = new DateTime(DateTime.Now.Year + 10,12,31,23,59,59);

          strDayTimeStop = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"DayTimeStop");
          if(!string.IsNullOrWhiteSpace(strDayTimeStop))
          {
            // Stops use 59 seconds and 23:59 defaults. "1800" gives 18:00:59, "2500" gives
            // 23:00:59, and "12345", having the wrong length, gives 23:59:59.
            time_expression_to_date_string(strDayTimeStop,"23","59","59",out(sDateIn));

            oThisOutCall.datetimeDialWindow_Mon_Stop = Convert.ToDateTime(sDateIn);
            oThisOutCall.datetimeDialWindow_Tue_Stop = Convert.ToDateTime(sDateIn);
            oThisOutCall.datetimeDialWindow_Wed_Stop = Convert.ToDateTime(sDateIn);
            oThisOutCall.datetimeDialWindow_Thu_Stop = Convert.ToDateTime(sDateIn);
            oThisOutCall.datetimeDialWindow_Fri_Stop = Convert.ToDateTime(sDateIn);
            oThisOutCall.datetimeDialWindow_Sat_Stop = Convert.ToDateTime(sDateIn);
            oThisOutCall.datetimeDialWindow_Sun_Stop = Convert.ToDateTime(sDateIn);
          }
        } catch(Exception ex4)
          {
          LogExceptionError(-1, "albeRia DayTimeStop sDateIn=" + sDateIn, ref ex4);
        }

        //
        // specific start times overrides
        //
        try
        {
          // Each per-day tag overrides the shared start for its own day only. All seven share one
          // try block, so if a malformed DayTimeStartTue throws, Wednesday through Sunday are not
          // read and keep their shared or default starts.
          strTempDayTimeStart = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"DayTimeStartMon");
          if(!string.IsNullOrWhiteSpace(strTempDayTimeStart))
          { 
            time_expression_to_date_string(strTempDayTimeStart,"00","00","01",out(sDateIn));
            oThisOutCall.datetimeDialWindow_Mon_Start = Convert.ToDateTime(sDateIn);
          }

          strTempDayTimeStart = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"DayTimeStartTue");
          if(!string.IsNullOrWhiteSpace(strTempDayTimeStart))
          {
            time_expression_to_date_string(strTempDayTimeStart,"00","00","01",out(sDateIn));
            oThisOutCall.datetimeDialWindow_Tue_Start = Convert.ToDateTime(sDateIn);
          }

          strTempDayTimeStart = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"DayTimeStartWed");
          if(!string.IsNullOrWhiteSpace(strTempDayTimeStart))
          {
            time_expression_to_date_string(strTempDayTimeStart,"00","00","01",out(sDateIn));
            oThisOutCall.datetimeDialWindow_Wed_Start = Convert.ToDateTime(sDateIn);
          }

          strTempDayTimeStart = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"DayTimeStartThu");
          if(!string.IsNullOrWhiteSpace(strTempDayTimeStart))
          {
            time_expression_to_date_string(strTempDayTimeStart,"00","00","01",out(sDateIn));
            oThisOutCall.datetimeDialWindow_Thu_Start = Convert.ToDateTime(sDateIn);
          }

          strTempDayTimeStart = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"DayTimeStartFri");
          if(!string.IsNullOrWhiteSpace(strTempDayTimeStart))
          {
            time_expression_to_date_string(strTempDayTimeStart,"00","00","01",out(sDateIn));
            oThisOutCall.datetimeDialWindow_Fri_Start = Convert.ToDateTime(sDateIn);
          }

          strTempDayTimeStart = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"DayTimeStartSat");
          if(!string.IsNullOrWhiteSpace(strTempDayTimeStart))
          {
            time_expression_to_date_string(strTempDayTimeStart,"00","00","01",out(sDateIn));
            oThisOutCall.datetimeDialWindow_Sat_Start = Convert.ToDateTime(sDateIn);
          }

          strTempDayTimeStart = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"DayTimeStartSun");
          if(!string.IsNullOrWhiteSpace(strTempDayTimeStart))
          {
            time_expression_to_date_string(strTempDayTimeStart,"00","00","01",out(sDateIn));
            oThisOutCall.datetimeDialWindow_Sun_Start = Convert.ToDateTime(sDateIn);
          }
        } catch(Exception ex5)
          {
          LogExceptionError(-1, "albeRia DayTimeStartXXX strDayTimeStart=" + strTempDayTimeStart, ref ex5);
        }

        // The stop overrides have the same shape as the start overrides: one try block covers all
        // seven days, so a malformed stop tag ends the overrides for the days after it.
        try
        {
          //
          // specific stop time overrides
          //

          strTempDayTimeStop = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"DayTimeStopMon");
          if(!string.IsNullOrWhiteSpace(strTempDayTimeStop))
          { 
            time_expression_to_date_string(strTempDayTimeStop,"23","59","59",out(sDateIn));
            oThisOutCall.datetimeDialWindow_Mon_Stop = Convert.ToDateTime(sDateIn);
          }

          strTempDayTimeStop = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"DayTimeStopTue");
          if(!string.IsNullOrWhiteSpace(strTempDayTimeStop))
          {
            time_expression_to_date_string(strTempDayTimeStop,"23","59","59",out(sDateIn));
            oThisOutCall.datetimeDialWindow_Tue_Stop = Convert.ToDateTime(sDateIn);
          }

          strTempDayTimeStop = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"DayTimeStopWed");
          if(!string.IsNullOrWhiteSpace(strTempDayTimeStop))
          {
            time_expression_to_date_string(strTempDayTimeStop,"23","59","59",out(sDateIn));
            oThisOutCall.datetimeDialWindow_Wed_Stop = Convert.ToDateTime(sDateIn);
          }

          strTempDayTimeStop = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"DayTimeStopThu");
          if(!string.IsNullOrWhiteSpace(strTempDayTimeStop))
          {
            time_expression_to_date_string(strTempDayTimeStop,"23","59","59",out(sDateIn));
            oThisOutCall.datetimeDialWindow_Thu_Stop = Convert.ToDateTime(sDateIn);
          }

          strTempDayTimeStop = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"DayTimeStopFri");
          if(!string.IsNullOrWhiteSpace(strTempDayTimeStop))
          {
            time_expression_to_date_string(strTempDayTimeStop,"23","59","59",out(sDateIn));
            oThisOutCall.datetimeDialWindow_Fri_Stop = Convert.ToDateTime(sDateIn);
          }

          strTempDayTimeStop = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"DayTimeStopSat");
          if(!string.IsNullOrWhiteSpace(strTempDayTimeStop))
          {
            time_expression_to_date_string(strTempDayTimeStop,"23","59","59",out(sDateIn));
            oThisOutCall.datetimeDialWindow_Sat_Stop = Convert.ToDateTime(sDateIn);
          }

          strTempDayTimeStop = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"DayTimeStopSun");
          if(!string.IsNullOrWhiteSpace(strTempDayTimeStop))
          {
            time_expression_to_date_string(strTempDayTimeStop,"23","59","59",out(sDateIn));
            oThisOutCall.datetimeDialWindow_Sun_Stop = Convert.ToDateTime(sDateIn);
          }

        } catch(Exception ex6)
          {
          LogExceptionError( -1, "albeRia DayTimeStopXXX strDayTimeStop=" + strTempDayTimeStop, ref ex6);
        }

        //
        // Days calls allowed
        // 
        String strDaysCallsAllowed = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"DaysCallAllowed");
        // When DaysCallAllowed is present, each day whose two-letter code is missing gets both
        // bounds set to DateTime.MinValue. This runs after the time overrides, so it takes
        // precedence over them. The test is a case-sensitive substring match: "MoWeFr" clears
        // Tuesday, Thursday, Saturday and Sunday, and "mo" would also clear Monday. An empty value
        // leaves all days as set above.
        if(strDaysCallsAllowed.Length > 0)  
        {
          if(strDaysCallsAllowed.Contains("Mo") == false)
          { 
            oThisOutCall.datetimeDialWindow_Mon_Start = DateTime.MinValue;
            oThisOutCall.datetimeDialWindow_Mon_Stop = DateTime.MinValue;
          }
          if(strDaysCallsAllowed.Contains("Tu") == false)
          {
            oThisOutCall.datetimeDialWindow_Tue_Start = DateTime.MinValue;
            oThisOutCall.datetimeDialWindow_Tue_Stop = DateTime.MinValue;
          }
          if(strDaysCallsAllowed.Contains("We") == false)
          {
            oThisOutCall.datetimeDialWindow_Wed_Start = DateTime.MinValue;
            oThisOutCall.datetimeDialWindow_Wed_Stop = DateTime.MinValue;
          }
          if(strDaysCallsAllowed.Contains("Th") == false)
          {
            oThisOutCall.datetimeDialWindow_Thu_Start = DateTime.MinValue;
            oThisOutCall.datetimeDialWindow_Thu_Stop = DateTime.MinValue;
          }
          if(strDaysCallsAllowed.Contains("Fr") == false)
          {
            oThisOutCall.datetimeDialWindow_Fri_Start = DateTime.MinValue;
            oThisOutCall.datetimeDialWindow_Fri_Stop = DateTime.MinValue;
          }
          if(strDaysCallsAllowed.Contains("Sa") == false)
          {
            oThisOutCall.datetimeDialWindow_Sat_Start = DateTime.MinValue;
            oThisOutCall.datetimeDialWindow_Sat_Stop = DateTime.MinValue;
          }
          if(strDaysCallsAllowed.Contains("Su") == false)
          {
            oThisOutCall.datetimeDialWindow_Sun_Start = DateTime.MinValue;
            oThisOutCall.datetimeDialWindow_Sun_Stop = DateTime.MinValue;
          }
        }

        oThisOutCall.strPortSelection = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"PortSelection");
        oThisOutCall.strCampaignName  = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"CampaignName");

        // A missing, unreadable or negative Scheduler gives 0.
        String scheduler = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"Scheduler");
        try
        {
          if( scheduler == "" )
          { oThisOutCall.iScheduler = 0;
          } else {
            oThisOutCall.iScheduler = Convert.ToInt32(scheduler);
            if(oThisOutCall.iScheduler < 0)
            {
              oThisOutCall.iScheduler = 0;
            }
          }

        } catch
        {
         trace.Invoke(2,-1,"      OutDial input file: invalid Scheduler field [" + scheduler + "], setting iScheduler=0");
         oThisOutCall.iScheduler = 0;
        }

        // Priority becomes 1 when it is missing, unreadable or below 1, so "0" and "-4" both give
        // 1. There is no upper limit.
        String priority = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"Priority");
        try
        {
          if( priority == "" )
          { oThisOutCall.iCallPriority = 1; }
          else {
                oThisOutCall.iCallPriority = Convert.ToInt32(priority);
                if(oThisOutCall.iCallPriority < 1)
                {
                  oThisOutCall.iCallPriority = 1;
                }
          }

        } catch
        {
         trace.Invoke(2,-1,"      OutDial input file: invalid Priority field [" + priority + "], setting iCallPriority=1");
         oThisOutCall.iCallPriority = 1;
        }

        // OnAnswerLive falls back to the older OnAnswer tag when empty.
        oThisOutCall.strOnAnswerLive = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"OnAnswerLive");
        if(oThisOutCall.strOnAnswerLive == "") 
          oThisOutCall.strOnAnswerLive = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"OnAnswer");

        // OnAnswerMachine falls back to the live value after that value has been resolved. A
        // request with only <OnAnswer> therefore uses it for both live and machine answers, which
        // is why this step must follow the one above.
        oThisOutCall.strOnAnswerMachine = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"OnAnswerMachine");
        if(oThisOutCall.strOnAnswerMachine == "") 
           oThisOutCall.strOnAnswerMachine = oThisOutCall.strOnAnswerLive;

        // OnAnswerFax and OnNotAnswered have no fallback and are stored exactly as read.
        oThisOutCall.strOnAnswerFax = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"OnAnswerFax");
        oThisOutCall.strScriptOnNotAnswered = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"OnNotAnswered");

        // OnRetriesExhausted falls back to OnNotConnected when empty.
        oThisOutCall.strScriptOnRetriesExhausted = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"OnRetriesExhausted");
        if(oThisOutCall.strScriptOnRetriesExhausted == "") 
          oThisOutCall.strScriptOnRetriesExhausted = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"OnNotConnected");

        // strTempDayTimeStop is reused here as scratch text for AnswerTimeout. The day-window
        // parsing has already finished, so reusing it changes nothing there.
        strTempDayTimeStop = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"AnswerTimeout");
        try
        {
          if( strTempDayTimeStop == "" )
          { oThisOutCall.iAnswerTimeout = 60; } 
          else { oThisOutCall.iAnswerTimeout = Convert.ToInt32(strTempDayTimeStop); }
        } catch
        {
         trace.Invoke(2,-1,"      OutDial input file: invalid iAnswerTimeout field [" + strTempDayTimeStop + "], setting iCallPriority=60");
         oThisOutCall.iAnswerTimeout = 60;
        }
        // The zero check must run before the minimum check, so that "0" ends at 60 rather than 10.
        // After it, any value below 10, including negatives, is raised to 10: "5" and "-3" give
        // 10, "45" stays 45, and no upper limit applies.
        if(oThisOutCall.iAnswerTimeout == 0) 
        { 
          oThisOutCall.iAnswerTimeout = 60; 
        }
        if (oThisOutCall.iAnswerTimeout < 10)
        {
          oThisOutCall.iAnswerTimeout = 10;
        }

        // CallRetries is preferred over RetriesLeft. A missing value gives 2 retries, an
        // unreadable one gives 0, and negative numbers are stored unchanged.
        sRetriesCount = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"CallRetries");
        if(sRetriesCount == "") 
        { 
          sRetriesCount = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"RetriesLeft");
        }
        if(sRetriesCount == "" )
        {
          oThisOutCall.iRetriesCount = 2;
        } else {
          try
          {
            oThisOutCall.iRetriesCount = Convert.ToInt32(sRetriesCount);
          } catch
          {
            trace.Invoke(2,-1,"      OutDial input file: invalid iRetriesCount field [" + sRetriesCount + "], setting iRetriesCount=0");
            oThisOutCall.iRetriesCount = 0;
          }
        }

        // RetryDelay is preferred over RetriesDelay. Missing and unreadable values both give 5,
        // and any parsed number is stored with no range check.
        sRetryDelayInMin = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"RetryDelay");
        if(sRetryDelayInMin == "" ) 
        { 
          sRetryDelayInMin = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"RetriesDelay");
        }
        if(sRetryDelayInMin == "")
        {
          oThisOutCall.iRetriesDelay = 5;
        } else {
          try
          {
            oThisOutCall.iRetriesDelay = Convert.ToInt32(sRetryDelayInMin);
          } catch
          {
            trace.Invoke(2,-1,"      OutDial input file: invalid iRetriesDelay field [" + sRetryDelayInMin + "], setting iRetriesDelay=2");
            oThisOutCall.iRetriesDelay = 5;
          }
        }

        // RV and CallOptions are copied as raw text without any checks.
        oThisOutCall.sOutCallRVs = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"RV");

        strCallOptions_In = ExtractXmlSectionFromStr(sDialInstructions_InclCallerAndContact,"CallOptions");
        oThisOutCall.strCallOptions = strCallOptions_In;   

        // The escalation text extracted at the start is stored last. It is empty when no
        // <Escalation> tag was found.
        oThisOutCall.strEscalationCalls = sEscalation_Instructions;

      }	// end try   
      catch (Exception ex)
      {
        LogExceptionError(-1, "eh_DialListParseInputXML", ref ex);
        return -9;
      }
      return 0;
    }


    /// <summary>
    /// Turns a 3- or 4-character HMM/HHMM expression into "0001-01-01 HH:MM:SS" for
    /// Convert.ToDateTime, always taking the seconds from ss_default. "930" gives hour "09" and
    /// minute "30", "1745" gives 17 and 45, and any other length keeps both defaults. Callers pass
    /// only non-blank text. A non-numeric part throws FormatException from Convert.ToInt32, and the
    /// callers' try blocks catch it.
    /// </summary>
    private static void time_expression_to_date_string(string time_expression_in, string hh_default, string nn_default, string ss_default, out string date_string)
    {
      var iLen = time_expression_in.Length;

      var sHH = hh_default;
      var sMM = nn_default;

      if (iLen == 3)
      {
        sHH = "0" + time_expression_in.Substring(0, 1);
        sMM = time_expression_in.Substring(1, 2);
      }
      if (iLen == 4)
      {
        sHH = time_expression_in.Substring(0, 2);
        sMM = time_expression_in.Substring(2, 2);
      }

      // Hour and minute are range-checked separately, and only the part out of range is replaced
      // by its default. With start defaults, "0975" becomes 09:00 and "2575" becomes 00:00.
      var iHH_temp = Convert.ToInt32(sHH);
      if (iHH_temp < 0 || iHH_temp > 23) sHH = hh_default;

      var iMM_temp = Convert.ToInt32(sMM);
      if (iMM_temp < 0 || iMM_temp > 59) sMM = nn_default;

      // Because of the fixed year-1 date, callers only ever store a time of day from this string.
      date_string = "0001-01-01 " + sHH + ":" + sMM + ":" + ss_default;
    }


    public int ItemsInQueueCount()
    {
      return this.processQueue.ItemsInWorkQueue();
    }

    public string DbProcessQueue_QueueForWork (
      Int32 iLineId, int iPortNbr, 
      int iScheduler, 
      int iAgentId,
      string strDialogicResourceName, 
      string strDbInteractionType,    // optype,
      string sSource,                 // diallist or db connection string
      string sSQL_CoreSqlStatement,   // command,
      string sSQL_UserConfig_Prefix,    // userConfig Prefix,
      string sSQL_UserConfig_Suffix,    // userConfig Suffix,
      Int32 iDb_ID, Int32 iDb_RetriesLeft, Guid guid,
      string sCampaigns,
      string sOptions,
      clsDialerDb_OutCallData oOutCallData,
      String inputFiles_strPath_in,
      String inputFiles_strFnamePrefix_in,
      String inputFiles_strFnameSuffix_in
      )
    {

      // A null or empty prefix or suffix is replaced by the configured OutDialQue SQL prefix or
      // suffix, so callers pass "" to use the configured values.
      if(string.IsNullOrEmpty(sSQL_UserConfig_Prefix))
      {
        sSQL_UserConfig_Prefix = zConfigXml_sDialer_OutDialQue_SqlPrefix;
      }

      if(string.IsNullOrEmpty(sSQL_UserConfig_Suffix))
      {
        sSQL_UserConfig_Suffix = zConfigXml_sDialer_OutDialQue_SqlSuffix;
      }

      // workParams is a struct declared without new, so C# requires every field to be assigned
      // before it is passed to QueueForWork. A field added to zDialerDb_DbCmdParams needs an
      // assignment here, or that call becomes a definite-assignment error.
      zDialerDb_DbCmdParams workParams;
      workParams.iScheduler = iScheduler;
      workParams.iAgentId   = iAgentId;
      workParams.sCampaigns = sCampaigns;
      workParams.sOptions   = sOptions;

      //Process params
      workParams.iLineId = iLineId;
      workParams.iPortNbr = iPortNbr;
      workParams.strDialogicResourceName = strDialogicResourceName;
      workParams.strDbInteractionType = strDbInteractionType;
      workParams.sDatabaseSource = sSource;
      workParams.sSQL_CoreSqlStatement = sSQL_CoreSqlStatement;
      workParams.sSQL_UserConfig_Prefix = sSQL_UserConfig_Prefix;
      workParams.sSQL_UserConfig_Suffix = sSQL_UserConfig_Suffix;
      workParams.iDb_ID = iDb_ID;
      workParams.iDb_RetriesLeft = iDb_RetriesLeft;
			// The format gives hours, minutes, seconds and milliseconds, so 14:03:07.250 becomes
			// "140307.250". This value and datetimeTaskTimestamp come from two separate clock
			// reads and can differ slightly.
			workParams.sTaskTimestamp = DateTime.Now.ToString("HHmmss.fff");
      workParams.datetimeTaskTimestamp = DateTime.Now;
      workParams.guid = guid;
      workParams.oOutCallData = oOutCallData;
      workParams.inputFiles_strPath = inputFiles_strPath_in;
      workParams.inputFiles_strFnamePrefix = inputFiles_strFnamePrefix_in;
      workParams.inputFiles_strFnameSuffix = inputFiles_strFnameSuffix_in;

      // The item is only enqueued here; this method does no database work itself and always
      // returns an empty string.
      processQueue.QueueForWork( workParams );

      return "";
    }



    /// <summary>	
    /// Process database operations waiting in the processQueue.
    /// </summary>

    int DbProcessQueue_DoQueuedWork(object sender, ProcessingQueueEventArgs<zDialerDb_DbCmdParams> args)
    {
      //
      // DO NOT allow this or any caller methods to throw exceptions !!!
      //
      var stopWatch = new Stopwatch();
      // The finally block uses this flag to decide whether to call ReleaseMutex, so it must become
      // true only once the mutex is actually owned.
      bool bMutexWasAcquired = false;
      // Return values are 0 after any dispatched operation, -10 when the mutex is not obtained
      // within mtx_database_access_WaitOne_Timeout, and -1 when an exception is caught. Handler
      // exceptions are logged here and not rethrown.
      try
      {
        trace.Invoke(15, args.Work.iLineId, "      db    api_start DoQueuedWork " + args.Work.strDbInteractionType );

        try
        {
          // WaitOne with a timeout returns false when the wait runs out. In that case no release
          // is attempted later.
          bMutexWasAcquired = mutex_database_access.WaitOne(mtx_database_access_WaitOne_Timeout);
        }
        catch (System.Threading.AbandonedMutexException)
        {
          // An AbandonedMutexException means a previous owner ended without releasing the mutex.
          // The waiting thread still gains ownership, so the code treats it as acquired and
          // releases it in the finally block.
          trace.Invoke(8, 0, "      db    api_proceeding DoQueuedWork mtx_database_access AbandonedMutexException - treat as acquired");
          trace.Invoke(8, 0, "WARN  db    api_proceeding mtx_database_access AbandonedMutexException - treat as acquired");
          bMutexWasAcquired = true;
        }

        if (!bMutexWasAcquired)
        {
          trace.Invoke(8, 0, "      db    api_proceeding DoQueuedWork mtx_database_access could not be acquired");
          // The finally block still runs on this path. It logs an elapsed time of 0, because the
          // stopwatch was never started, and skips the release.
          return -10;
        }

        trace.Invoke(15,args.Work.iLineId,"      db    api_proceeding DoQueuedWork  : " + args.Work.strDbInteractionType );

        // Timing starts only once the mutex is held, so the logged elapsed time leaves out the
        // wait for the mutex.
        stopWatch.Start();

        // The checks run in this order and the first match wins. Most are prefix tests, but
        // cdrlog, calltrack_update and stats_save need an exact match, and callretriesinc matches
        // anywhere in the text. So "calldelete_callretriesinc" is handled as a retries update, not
        // a delete.
        if (args.Work.strDbInteractionType.StartsWith("callget"))
        {
          DbProcessQueue_DoQueuedWork_FindCall(sender, args);
          return 0;
        }


        if (args.Work.strDbInteractionType.StartsWith("callinsert"))
        {
          trace.Invoke(7, 0, "      db    jobque callinsert (tel=" + args.Work.oOutCallData.strPhoneNumber + ")");
          Db_Insert_SingleEntry(args.Work.oOutCallData);
          return 0;
        }

        if (args.Work.strDbInteractionType.StartsWith("loadfiles"))
        {
          trace.Invoke(11,0,"      db    jobque loadfiles path=" + args.Work.inputFiles_strPath + " prefix=" + args.Work.inputFiles_strFnamePrefix + " suffix=" + args.Work.inputFiles_strFnameSuffix);
          DbInsert_InputFiles(args.Work.inputFiles_strPath,args.Work.inputFiles_strFnamePrefix,args.Work.inputFiles_strFnameSuffix);
          return 0;
        }

        // cdrlog and the acd_agent and acd_call types are all passed to
        // DbProcessQueue_DoQueuedWork_RunCoreSql.
        if (args.Work.strDbInteractionType.Equals("cdrlog") || args.Work.strDbInteractionType.StartsWith("acd_agent") || args.Work.strDbInteractionType.StartsWith("acd_call"))
        {
          DbProcessQueue_DoQueuedWork_RunCoreSql(sender, args);
          return 0;
        }

        if (args.Work.strDbInteractionType.Equals("calltrack_update"))
        {
          Db_UpdateCallTrack(args.Work.sSQL_CoreSqlStatement, args.Work.guid);
          return 0;
        }

        if (args.Work.strDbInteractionType.Contains("callretriesinc"))
        {
          // The retries update is stamped with DateTime.Now at processing time, not with the time
          // the item was queued.
          Db_UpdateActivationTimeAndRetries(args.Work.iDb_ID, args.Work.guid, DateTime.Now, args.Work.iDb_RetriesLeft, args.Work.iPortNbr);
          return 0;
        }

        if (args.Work.strDbInteractionType.StartsWith("calldelete"))
        {
          Db_Delete_Entry(args.Work.iDb_ID, args.Work.guid);
          return 0;
        }

        if(args.Work.strDbInteractionType.Equals("stats_save"))
        {
        DbProcessQueue_DoQueuedWork_RunCoreSql(sender,args);
        return 0;
        }

        // Unknown types are not rejected. They are traced and sent to the core SQL handler like
        // stats_save, so a misspelled type still has its sSQL_CoreSqlStatement handled there.
        trace.Invoke(15,args.Work.iLineId,"      dial  DbProcessQueue_DoQueuedWork unhandled strDbInteractionType=[" + args.Work.strDbInteractionType + "]. Running CoreSQL");
        DbProcessQueue_DoQueuedWork_RunCoreSql(sender,args);
        return 0;
      }
      catch (Exception ex)
      {
        LogExceptionError(0, "DbProcessQueue_DoQueuedWork", ref ex);
      }
      finally
      {
        // The elapsed time is traced at level 11 above 100 ms, level 13 above 20 ms, and level 15
        // otherwise.
        stopWatch.Stop();
        if (stopWatch.ElapsedMilliseconds > 100)
          trace.Invoke(11, args.Work.iLineId, "      db    api_completed DoQueuedWork  : " + args.Work.strDbInteractionType + " elapsed: " + stopWatch.ElapsedMilliseconds + " STOPWATCH_100");
        else
          if (stopWatch.ElapsedMilliseconds > 20)
          trace.Invoke(13, args.Work.iLineId, "      db    api_completed DoQueuedWork  : " + args.Work.strDbInteractionType + " elapsed: " + stopWatch.ElapsedMilliseconds + " STOPWATCH_20");
        else
          trace.Invoke(15, args.Work.iLineId, "      db    api_completed DoQueuedWork  : " + args.Work.strDbInteractionType + " elapsed: " + stopWatch.ElapsedMilliseconds);
        try
        {
          // ReleaseMutex has to run on the thread that acquired the mutex, which this finally
          // block does. A failure to release is logged rather than thrown.
          if (bMutexWasAcquired) mutex_database_access.ReleaseMutex();
        }
        catch (Exception ex2)
        {
          LogExceptionError(-1, "DbProcessQueue_DoQueuedWork-ReleaseMutex", ref ex2);
        }
      }
      // Reached only after the catch block has logged an exception, because every other path
      // returns earlier.
      return (-1);
    }


    /// <summary>
    /// Logs an exception that the processing queue reports, through the same LogExceptionError call
    /// used elsewhere in this class.
    /// </summary>
    private void DbProcessQueue_Callback_OnWorkException(object sender, ProcessingQueueExceptionEventArgs args)
    {
      Exception ex = args.Exception;
      LogExceptionError(0,"procQueCallback ",ref ex);
    }

    #endregion
    #region database setup - create / alter / manage


    private string Db_CreateTables(DbConnection conn, string sProviderInvariantName)
    {
      // Returns "" on success and a string starting with "ERROR" when the script is missing,
      // unreadable or fails to run. An exception outside those inner blocks is logged and also
      // returns "".
      try
      {
        trace.Invoke(5,0,"      Db_CreateTables start. Database=["+ conn.Database + "]" );

        var sCreateDbCommand = "";

        // The script is looked up under system\setup beside the entry assembly, with the path
        // joined using backslashes. Db_Create_<provider>.sql is used when it exists, otherwise
        // Db_Create.sql. For the provider name "System.Data.SqlClient", the preferred file is
        // Db_Create_System.Data.SqlClient.sql.
        var sCreateDbFileNamePath_Default = System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location)
                                            + "\\system\\setup\\Db_Create.sql";

        var sCreateDbFileNamePath_Preferred = System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location)
                                            + "\\system\\setup\\Db_Create_" + sProviderInvariantName + ".sql";
        var createTablesFileNamePath = System.IO.File.Exists ( sCreateDbFileNamePath_Preferred ) ? sCreateDbFileNamePath_Preferred : sCreateDbFileNamePath_Default;

        var dtTimeStart = DateTime.Now;
        // The command is created before the file checks. As a using declaration, it is disposed on
        // every return from this method, early ones included.
        using var sqlCreateTableStructureCommand = conn.CreateCommand();

        try
        {
          if (!System.IO.File.Exists(createTablesFileNamePath))
          {
            var sRetVal = "ERROR could not read from [" + createTablesFileNamePath + "]";
            trace.Invoke(5, 0, sRetVal);
            return sRetVal;
          }

          trace.Invoke(5, 0, "      sql create database command read from [" + createTablesFileNamePath + "]");

          // The whole file becomes one command text, so all its statements run in a single
          // ExecuteNonQuery call.
          sCreateDbCommand = System.IO.File.ReadAllText(createTablesFileNamePath);

        }
        catch (Exception ex5)
        {
          LogExceptionError(0, "Db_CreateTables_A", ref ex5);
          var sRetVal = "ERROR:" + ex5.Message;
          return sRetVal;
        }

        try
        {
          sqlCreateTableStructureCommand.CommandText = sCreateDbCommand;
          trace.Invoke(5,-1,"      dial  CreateTableStructureSqlCommand:" + Environment.NewLine + sqlCreateTableStructureCommand.CommandText);
          sqlCreateTableStructureCommand.ExecuteNonQuery();

          var dtTimeStop = DateTime.Now;
          // The elapsed time is measured from before the file was read and printed with three
          // decimals, so 1,500 ms shows as 1.500.
          double dDbUpdateTimeSpentInSeconds = TimeSpan.FromTicks(dtTimeStop.Ticks - dtTimeStart.Ticks).TotalSeconds;

          trace.Invoke(5,0,string.Format("      dial  DbOutDialQue_CreateDb completed in {0:0.000} seconds", dDbUpdateTimeSpentInSeconds));
          // bCallTrack_Table_Exists is set only after the script has run without an exception.
          bCallTrack_Table_Exists = true;
        }
        catch (Exception ex)
        {
          LogExceptionError(0, "Db_CreateTables_ExecuteNonQuery", ref ex);
          var sRetVal = "ERROR:" + ex.Message;
          return sRetVal;
        }
      }
      catch (Exception ex)
      {
        LogExceptionError(-1, "Db_CreateTables_CatchAll", ref ex);
      }

      return "";
    }

    #endregion

  }
}
