/*
 * Turns a digit string, or a date, time or money text, into a comma-separated list of wav clip
 * names to be played in order, choosing the reading by an option name. Number_To_WavList matches
 * the option against the names below and calls one formatter. The formatters reuse each other:
 * date and time readers reduce their text to four-character MMDD and HHNN strings for DateMMDD and
 * TimeHHNN, and number readers build on hundreds2wav, tens2wav and digit2wav. OptionsSupportedGet
 * serializes the option table to XML so that callers can list the names. Most methods trace
 * through the host, so Host must be set before either public method is called.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System;
using vgServicesInterfaces;
 
namespace vgEngine
{
    /// <summary>
    /// Implements IvgLibSayNumbers_Methods. Apart from the host reference, its fields are constant
    /// option names and the option table, so a result depends only on the input text and the option
    /// name.
    /// </summary>
    public class vgLib_SayNumbers : IvgLibSayNumbers_Methods
    {

        /// <summary>
        /// Receives the trace lines that most methods write as they start and as they compute
        /// values; it is set through Host.
        /// </summary>
        private IvgLibSayNumbers_Host myHost;

        // The option names are matched exactly, with case and spacing, by the switch in
        // Number_To_WavList, and zSayNumberFunctionsInformation lists them for callers.
        private const string Function_Digits = "Digits";
        private const string Function_Number = "Number";
        private const string Function_Place = "Place";
        private const string Function_NumberCommaDecimal = "Number - comma as decimal";
        private const string Function_AmountDollars = "Amount - Dollars";
        private const string Function_AmountDollarsAndCents = "Amount - Dollars And Cents";
        private const string Function_AmountCents = "Amount - Cents";
        private const string Function_Date_MMDD = "Date - MMDD";
        private const string Function_Date_MMDD_DM = "Date - MMDD - DM";
        private const string Function_Date_DDMM = "Date - DDMM";
        private const string Function_Date_DDMM_MD = "Date - DDMM - MD";
        private const string Function_Date_MMDDYYYY = "Date - MMDDYYYY";
        private const string Function_Date_MMDDYYYY_DMY = "Date - MMDDYYYY - DMY";
        private const string Function_Date_DDMMYYYY = "Date - DDMMYYYY";
        private const string Function_Date_DDMMYYYY_MDY = "Date - DDMMYYYY - MDY";
        private const string Function_Time_ampm_HHNN = "Time am/pm - HHNN";
        private const string Function_Time_24hour_HHNN = "Time 24 hour - HHNN";
        private const string Function_Date_Time_MMDDHHNN = "Date & Time - MMDDHHNN";
        private const string Function_Date_Time_DDMMHHNN = "Date & Time - DDMMHHNN";
        private const string Function_Date_Time_MSSQL = "Date & Time - MSSQL format";
        private const string Function_Date_Time_ISO8601 = "Date & Time - international format (ISO 8601)";
        private const string Function_Date_Time_SQLLongDateTime = "Date & Time - SQL Long Date & Time";
        private const string Function_Date_Time_MidDateLongTime = "Date & Time - Mid Date, Long Time";
        private const string Function_Date_Time_LongTime = "Date & Time - Long Time";
        private const string Function_Time_HH_NN_SS_AMPM = "Time - HH:NN:SS AM/PM";

        /// <summary>
        /// These six names are further options that Number_To_WavList accepts. They pick month, day
        /// or time out of free-form date-time text whose shape the name describes, rather than out
        /// of packed digits.
        /// </summary>
        const string tag_say_MMMDDYYYY_from_MxDxYYYY = "mmmddyyyy from M/D/YYYY TTTT";
        const string tag_say_DDMMMYYYY_from_DxMxYYYY = "ddmmmyyyy from D/M/YYYY TTTT";
        const string tag_say_MMMDD_from_MxDxYYYY = "mmmdd from M/D/YYYY TTTT";
        const string tag_say_DDMMM_from_DxMxYYYY = "ddmmm from D/M/YYYY TTTT";
        const string tag_say_HHNNAMPM_from_hhmmAM = "hhnn AM/PM from DDDD hh:mm[ss:mmm]AMPM";
        const string tag_say_HHNN24_from_hhmm24 = "hhnn 24hour from DDDD hh:mm[ss:mmm] (24h)";

        // IvgLibSayNumbers_Methods Interface implementation -------------------------
        public IvgLibSayNumbers_Host Host
        {
            get { return myHost; }
            set { myHost = value; }
        }

        /// <summary>
        /// Returns the clip list for sDigitStringIn read as sSayNumberAs. The option must match a
        /// name exactly, and an unknown name is traced and read digit by digit. An exception thrown
        /// by a formatter, for example from Convert.ToInt32 on non-digits or from Substring or an
        /// index on text too short for its format, is traced and gives an empty string. So an empty
        /// result can mean too-short input or a failed parse.
        /// </summary>
        public string Number_To_WavList(string sDigitStringIn, string sSayNumberAs)
        {
            try
            {
                switch (sSayNumberAs)
                {
                    case Function_Digits:
                        return Digits(sDigitStringIn);
                    case Function_Number:
                        return Number(sDigitStringIn);
                    case Function_Place:
                        return Place(sDigitStringIn);
                    case Function_NumberCommaDecimal:
                        return Number_CommaAsDecimal(sDigitStringIn);
                    case Function_AmountDollars:
                        return AmountDollars(sDigitStringIn);
                    case Function_AmountDollarsAndCents:
                        return AmountDollarsAndCents(sDigitStringIn);
                    case Function_AmountCents:
                        return AmountCents(sDigitStringIn);
                    case Function_Date_MMDD:
                        return DateMMDD(sDigitStringIn);
                    case Function_Date_MMDD_DM:
                        return DateMMDD_DM(sDigitStringIn);
                    case Function_Date_DDMM:
                        return DateDDMM(sDigitStringIn);
                    case Function_Date_DDMM_MD:
                        return DateDDMM_MD(sDigitStringIn);
                    case Function_Date_MMDDYYYY:
                        return DateMMDDYYYY(sDigitStringIn);
                    case Function_Date_MMDDYYYY_DMY:
                        return DateMMDDYYYY_DMY(sDigitStringIn);
                    case Function_Date_DDMMYYYY:
                        return DateDDMMYYYY(sDigitStringIn);
                    case Function_Date_DDMMYYYY_MDY:
                        return DateDDMMYYYY_MDY(sDigitStringIn);
                    case Function_Time_ampm_HHNN:
                        return TimeHHNN(sDigitStringIn);
                    case Function_Time_24hour_HHNN:
                        return TimeHHNN24(sDigitStringIn);
                    case Function_Date_Time_MMDDHHNN:
                        return DateTimeMMDDHHNN(sDigitStringIn);
                    case Function_Date_Time_DDMMHHNN:
                        return DateTimeDDMMHHNN(sDigitStringIn);
                    case Function_Date_Time_MSSQL:
                        return DateTimeMSSQL(sDigitStringIn);
                    // ISO 8601 text is parsed by the same reader as the MSSQL form. That reader
                    // uses only the pieces between dashes and the two characters before the first
                    // colon, so a 'T' between date and time does no harm: "2024-03-05T09:30:00"
                    // reads like the MSSQL form.
                    case Function_Date_Time_ISO8601:
                        return DateTimeMSSQL(sDigitStringIn);
                    case tag_say_MMMDDYYYY_from_MxDxYYYY:
                        return say_MMMDDYYYY_from_MxDxYYYY(sDigitStringIn);
                    case tag_say_DDMMMYYYY_from_DxMxYYYY:
                        return say_DDMMMYYYY_from_DxMxYYYY(sDigitStringIn);
                    case tag_say_MMMDD_from_MxDxYYYY:
                        return say_MMMDD_from_MxDxYYYY(sDigitStringIn);
                    case tag_say_DDMMM_from_DxMxYYYY:
                        return say_DDMMM_from_DxMxYYYY(sDigitStringIn);
                    case tag_say_HHNNAMPM_from_hhmmAM:
                        return say_HHNNAMPM_from_hhmmAM(sDigitStringIn);
                    case tag_say_HHNN24_from_hhmm24:
                        return say_HHNN24_from_hhmm24(sDigitStringIn);
                    case Function_Date_Time_SQLLongDateTime:
                        return DateTimeSQLLongDateTime(sDigitStringIn);
                    case Function_Date_Time_MidDateLongTime:
                        return DateTimeMidDateLongTime(sDigitStringIn);
                    // Both long-time names fall through to one reader, which uses only the hour,
                    // the minutes and the AM/PM suffix.
                    case Function_Date_Time_LongTime:
                    case Function_Time_HH_NN_SS_AMPM:
                        return DateTimeLongTime(sDigitStringIn);
                    // Unknown names land here, including names that differ only in case or
                    // spacing.
                    default:
                        myHost.trace_vgLib_SayNumbers("no function matched: [" + sSayNumberAs + "], default option taken");
                        return Digits(sDigitStringIn);
                }

            }
            catch (Exception ex)
            {
                // Only the message is traced here, while the catch in Number traces the full
                // exception text.
                Host.trace_vgLib_SayNumbers("Exception:" + ex.Message);
            }
            // Reached only through the catch, since every switch branch returns.
            return "";

        }


        /// <summary>
        /// Serializes the whole option table with XmlSerializer into an in-memory UTF-8 XML
        /// document and returns it as a string, with the entries in table order.
        /// </summary>
        public string OptionsSupportedGet()
        {
            MemoryStream memStr = new MemoryStream();
            XmlSerializer xs = new XmlSerializer(typeof(SayNumber_WavGenerateFn_Details[]));

            XmlTextWriter xmlSw = new XmlTextWriter(memStr, Encoding.UTF8);

            myHost.trace_vgLib_SayNumbers("OptionsSupportedGet: xs.Serialize call");
            xs.Serialize(xmlSw, zSayNumberFunctionsInformation);

            Host.trace_vgLib_SayNumbers("OptionsSupportedGet: memStr = BaseStream call");
            // BaseStream returns the MemoryStream given to the writer, so memStr still refers to
            // the buffer the serializer wrote into.
            memStr = (MemoryStream)xmlSw.BaseStream;

            myHost.trace_vgLib_SayNumbers("OptionsSupportedGet: UTF8ByteArrayToString call");
            // ToArray copies the stream's contents whatever its current position, and the bytes
            // are decoded back from UTF-8.
            return UTF8ByteArrayToString(memStr.ToArray());
        }
        //------------------------------------
        private string UTF8ByteArrayToString(byte[] characters)
        {
            // This encoder is created without error detection, so invalid byte sequences decode to
            // replacement characters instead of throwing.
            UTF8Encoding encoding = new UTF8Encoding();
            return encoding.GetString(characters);

        }
        private byte[] StringToUTF8ByteArray(string pXmlString)
        {
            // The reverse of UTF8ByteArrayToString. GetBytes writes only the encoded characters,
            // with no byte order mark.
            UTF8Encoding encoding = new UTF8Encoding();
            return encoding.GetBytes(pXmlString);
        }



        /// <summary>
        /// This list is what OptionsSupportedGet serializes for callers, and each first argument
        /// must equal a case label in Number_To_WavList or that option falls through to Digits.
        /// </summary>
        private SayNumber_WavGenerateFn_Details[] zSayNumberFunctionsInformation = new SayNumber_WavGenerateFn_Details[]
        {
            new SayNumber_WavGenerateFn_Details(Function_Digits, "Say the digits in the number", "Digits to be spoken"),
            new SayNumber_WavGenerateFn_Details(Function_Number, "Say the number", "Number to be spoken"),
            new SayNumber_WavGenerateFn_Details(Function_Place, "Say the place number", "Place number to be spoken"),
            new SayNumber_WavGenerateFn_Details(Function_NumberCommaDecimal, "Say the number", "Number to be spoken"),
            new SayNumber_WavGenerateFn_Details(Function_AmountDollars, "Say the amount in dollars only", "Amount"),
            new SayNumber_WavGenerateFn_Details(Function_AmountDollarsAndCents, "Say the amount in dollars and cents", "Amount"),
            new SayNumber_WavGenerateFn_Details(Function_AmountCents, "Amount to say is given in cents", "Amount in cents"),
            new SayNumber_WavGenerateFn_Details(Function_Date_MMDD, "Say month and day of month", "MMDD or MM/DD"),
            new SayNumber_WavGenerateFn_Details(Function_Date_MMDD_DM, "Say day of month and month", "MMDD or MM/DD"),
            new SayNumber_WavGenerateFn_Details(Function_Date_DDMM, "Say day of month and month", "DDMM or DD/MM:"),
            new SayNumber_WavGenerateFn_Details(Function_Date_DDMM_MD, "Say month and day of month", "DDMM or DD/MM"),
            new SayNumber_WavGenerateFn_Details(Function_Date_MMDDYYYY, "Say month, day, year", "MMDDYYYY or MM/DD/YYYY"),
            new SayNumber_WavGenerateFn_Details(Function_Date_MMDDYYYY_DMY, "Say day, month, year", "MMDDYYYY or MM/DD/YYYY"),
            new SayNumber_WavGenerateFn_Details(Function_Date_DDMMYYYY, "Say day, month, year", "DDMMYYYY or DD/MM/YYYY"),
            new SayNumber_WavGenerateFn_Details(Function_Date_DDMMYYYY_MDY, "Say month, day, year", "DDMMYYYY or DD/MM/YYYY"),
            new SayNumber_WavGenerateFn_Details(Function_Time_ampm_HHNN, "Say the hour and minute in am/pm format", "Time in format HHNN or HH:NN"),
            new SayNumber_WavGenerateFn_Details(Function_Time_24hour_HHNN, "Say the hour and minute in 24 hour format", "HHNN or HH:NN"),
            new SayNumber_WavGenerateFn_Details(Function_Date_Time_MMDDHHNN, "Say the month, day then hour and minute AM/PM", "MMDDHHNN or MM/DD, HH:NN"),
            new SayNumber_WavGenerateFn_Details(Function_Date_Time_DDMMHHNN, "Say the month, day then hour and minute AM/PM", "DDMMHHNN or DD/MM, HH:NN"),
            new SayNumber_WavGenerateFn_Details(Function_Date_Time_MSSQL, "Say the month, day then hour and minute AM/PM", "YYYY-M-D HH:NN:SS"),
            new SayNumber_WavGenerateFn_Details(Function_Date_Time_ISO8601, "Say the month, day then hour and minute AM/PM", "YYYY-M-D HH:NN:SS"),
            new SayNumber_WavGenerateFn_Details(Function_Date_Time_SQLLongDateTime, "Say the month, day then hour and minute AM/PM", "M/D/YYYY H:NN:SS AM/PM"),
            new SayNumber_WavGenerateFn_Details(tag_say_MMMDDYYYY_from_MxDxYYYY, "Say the month, day, year", "M/D/YYYY H:NN:SS AM/PM"),
            new SayNumber_WavGenerateFn_Details(tag_say_DDMMMYYYY_from_DxMxYYYY, "Say the day, month, year", "D/M/YYYY H:NN:SS AM/PM"),
            new SayNumber_WavGenerateFn_Details(tag_say_MMMDD_from_MxDxYYYY, "Say the month, day", "M/D/YYYY H:NN:SS AM/PM"),
            new SayNumber_WavGenerateFn_Details(tag_say_DDMMM_from_DxMxYYYY, "Say the day, month", "M/D/YYYY H:NN:SS AM/PM"),
            new SayNumber_WavGenerateFn_Details(tag_say_HHNNAMPM_from_hhmmAM, "Say the hour and minute in am/pm format", "M/D/YYYY H:NN:SS AM/PM"),
            new SayNumber_WavGenerateFn_Details(tag_say_HHNN24_from_hhmm24, "Say the hour and minute in 24 hour format", "M/D/YYYY H:NN:SS AM/PM"),
            new SayNumber_WavGenerateFn_Details(Function_Date_Time_MidDateLongTime, "Say the month, day then hour and minute AM/PM", "D-MMM-YY HH:NN:SS AM/PM"),
            new SayNumber_WavGenerateFn_Details(Function_Date_Time_LongTime, "Say the hour and minute AM/PM", "HH:NN:SS AM/PM"),
            new SayNumber_WavGenerateFn_Details(Function_Time_HH_NN_SS_AMPM, "Say hour and minute AM/PM", "HH:NN:SS AM/PM")
        };

        /// <summary>
        /// Reads the trimmed text one character at a time. '-' maps to minus.wav and any other
        /// character c maps to "c.wav", so "12-3" gives "1.wav,2.wav,minus.wav,3.wav". Characters
        /// are not checked, so the clip names assume digits, and empty or all-blank text gives "".
        /// The number readers use this for the digits after the decimal point, and it is also the
        /// fallback for unknown option names.
        /// </summary>
        private string Digits(string sDigitStringIn)
        {
            myHost.trace_vgLib_SayNumbers("Digits begin");

            string wav = "";
            string wavlist = "";
            string digit = "";

            string sDigits = sDigitStringIn.Trim();
            // i runs from 1 to the length, so the character read is at i - 1.
            for (int i = 1; i <= sDigits.Length; i++)
            {
                digit = sDigits.Substring(i - 1, 1);

                if (digit == "-")
                    wav = "minus.wav";
                else
                    wav = digit + ".wav";

                if (wavlist == "")
                    wavlist = wav;
                else
                    wavlist = wavlist + "," + wav;

            }

            return wavlist;
        }
        /// <summary>
        /// Speaks a whole number in groups of three digits with scale words, plus an optional
        /// fraction read digit by digit. Commas are dropped as thousands separators, and the first
        /// '.' splits off the fraction. For "1,234.5" the fraction gives "5.wav", group "234" gives
        /// "2.wav,hundred.wav,30.wav,4.wav" and group "1" gives "1.wav,thousand.wav". The result is
        /// "1.wav,thousand.wav,2.wav,hundred.wav,30.wav,4.wav,point.wav,5.wav". An exception inside
        /// is traced and yields an empty string.
        /// </summary>
        private string Number(string sDigitStringIn)
        {
            string wav = "";
            string wavlist = "";
            string sHunds = "";
            string sAfterDecimalPoint = "";
            try
            {
                myHost.trace_vgLib_SayNumbers("Number begin: " + sDigitStringIn);

                string sNumber = sDigitStringIn.Trim().Replace(",", "");

                int nSignNumber = 0;
                int iDecimalPlacePos = 0;
                string[] saSimpleNumIdent = new string[10];

                // Scale words are indexed by group number, counted from the right: 2 is thousand,
                // 3 million, 4 billion and 5 trillion. Group 1, the last three digits, gets no
                // word.
                saSimpleNumIdent[2] = "thousand.wav";
                saSimpleNumIdent[3] = "million.wav";
                saSimpleNumIdent[4] = "billion.wav";
                saSimpleNumIdent[5] = "trillion.wav";
                //remember and deal with any text after the decimal point

                iDecimalPlacePos = sNumber.IndexOf(".", 0) + 1;
                myHost.trace_vgLib_SayNumbers("iDecimalPlacePos=" + iDecimalPlacePos);
                // IndexOf plus one gives a 1-based position, with 0 meaning no point. For "12.5"
                // the position is 3, the fraction is Substring(3) = "5" and the integer part is
                // Substring(0, 2) = "12".
                if (iDecimalPlacePos > 0)
                {
                    string sDigitsAfterDecimalPoint = sNumber.Substring(iDecimalPlacePos);
                    myHost.trace_vgLib_SayNumbers("sDigitsAfterDecimalPoint=" + sDigitsAfterDecimalPoint);
                    // The fraction is read digit by digit, so "3.14" ends with
                    // "point.wav,1.wav,4.wav" rather than a spoken number.
                    sAfterDecimalPoint = Digits(sDigitsAfterDecimalPoint);
                    myHost.trace_vgLib_SayNumbers("sAfterDecimalPoint_WavList=" + sAfterDecimalPoint);
                    sNumber = sNumber.Substring(0, iDecimalPlacePos - 1);
                    myHost.trace_vgLib_SayNumbers("sNumber()defofr decimal point=" + sNumber);
                }

                // This runs after the decimal split, so ".5" or an empty input leaves an empty
                // integer part, which has no sign and is spoken as "0.wav" below.
                if (sNumber.StartsWith("-"))
                {
                    nSignNumber = 1;
                    sNumber = sNumber.Substring(1, sNumber.Length - 1);
                }
                else
                    nSignNumber = 0;

                // Group counter: 1 for the rightmost three digits, raised by one on each pass,
                // used to pick the scale word.
                int nNumbreaker = 1;

                // Consumes the integer part from the right, three characters per pass. Each group
                // is put in front of the list, so the highest group ends up first.
                while (sNumber != "")
                {
                    myHost.trace_vgLib_SayNumbers("Number: loop, sNumber=[" + sNumber + "]");
                    //take max characters from right
                    string sToCut;
                    if (sNumber.Length >= 3)
                        sToCut = sNumber.Substring(sNumber.Length - 3);
                    else
                        sToCut = sNumber;

                    // A group "000" gives an empty string and is skipped along with its scale
                    // word, so "1000000" reads "1.wav,million.wav" with no thousand. A non-digit
                    // in a three-character group makes Convert.ToInt32 throw into the catch below.
                    sHunds = hundreds2wav(sToCut);
                    if (sHunds != "")
                    {
                        if (nNumbreaker > 1)
                            sHunds = sHunds + "," + saSimpleNumIdent[nNumbreaker];

                        if (wavlist == "")
                            wavlist = sHunds;
                        else
                            wavlist = sHunds + "," + wavlist;
                    }
                    myHost.trace_vgLib_SayNumbers("Number: before dropping last 3 digits, sNumber=[" + sNumber + "]");

                    //get rid of max characters from right  
                    if (sNumber.Length > 3)
                        sNumber = sNumber.Substring(0, sNumber.Length - 3);
                    else
                        sNumber = "";

                    nNumbreaker++;
                }

                wav = wavlist;

                // An empty list means the integer part was empty or zero, as with "0", ".5" or
                // "000", and zero is then spoken explicitly.
                if (wav == "")
                    wav = "0.wav";

                //add back decimal point and decimal digits if any
                if (sAfterDecimalPoint != "")
                    wav = wav + ",point.wav," + sAfterDecimalPoint;

                // The sign clip goes in front of everything, after the fraction has been added, so
                // "-2.5" gives "minus.wav,2.wav,point.wav,5.wav".
                if (nSignNumber == 1)
                    wav = "minus.wav," + wav;



            }
            catch (Exception ex)
            {
                // wav is assigned only after the loop, so a failure inside it leaves wav empty and
                // the method returns "".
                myHost.trace_vgLib_SayNumbers(ex.ToString());
            }
            return wav;
        }
        private string Place(string sDigitStringIn)
        {
            // Input must parse as an integer, or Convert throws; values from 0 to 31 use a
            // dedicated ordinal clip, others fall back to the cardinal number.
            int iPlaceValue = Convert.ToInt32(sDigitStringIn);
            if (iPlaceValue >= 0 && iPlaceValue <= 9)
            {
                // Single-digit values are zero-padded to match the two-digit clip names used by
                // the date formatters, such as "place05.wav" for input "5" or "05". A negative
                // value goes to Number.
                return "place0" + iPlaceValue + ".wav";
            }
            else if (iPlaceValue > 9 && iPlaceValue <= 31)
            {
                // Values 10 to 31 already have two digits, so 23 gives "place23.wav". The range
                // covers every day of a month.
                return "place" + iPlaceValue + ".wav";
            }

            // Values above 31 are read from the original text as a cardinal, so "32" gives
            // "30.wav,2.wav".
            return Number(sDigitStringIn);

        }

        /// <summary>
        /// Reads a number the way Number does, but for text that uses '.' as the thousands
        /// separator and ',' as the decimal point. All dots are removed first, then the first comma
        /// splits off the fraction, so "1.234,5" reads like "1,234.5" in Number. It has no catch of
        /// its own, so a non-digit group throws on to Number_To_WavList, which then returns an
        /// empty string.
        /// </summary>
        private string Number_CommaAsDecimal(string sDigitStringIn)
        {
            myHost.trace_vgLib_SayNumbers("Number_CommaAsDecimal begin");
            // Say number with comma as the decimal point
            // returns list of wav files (comma list delimited)

            string wav = "";
            string sDeczWav = "";
            string wavlist = "";

            string sNumber = sDigitStringIn.Trim().Replace(".", "");
            int nSignNumber = 0;
            int iDecimalPlacePos = 0;
            string[] saSimpleNumIdent = new string[10];

            saSimpleNumIdent[2] = "thousand.wav";
            saSimpleNumIdent[3] = "million.wav";
            saSimpleNumIdent[4] = "billion.wav";
            saSimpleNumIdent[5] = "trillion.wav";
            //remember and deal with any text after the decimal point

            iDecimalPlacePos = sNumber.IndexOf(",", 0) + 1;
            if (iDecimalPlacePos > 0)
            {
                sDeczWav = Digits(sNumber.Substring(iDecimalPlacePos));
                sNumber = sNumber.Substring(0, iDecimalPlacePos - 1);
            }

            if (sNumber.StartsWith("-"))
            {
                nSignNumber = 1;
                sNumber = sNumber.Substring(1);
            }
            else
                nSignNumber = 0;

            int nNumbreaker = 1;

            while (sNumber != "")
            {
                //take max 3 characters from right
                string sToCut = sNumber.Length >= 3 ? sNumber.Substring(sNumber.Length - 3) : sNumber;
                string sHunds = hundreds2wav(sToCut);
                if (sHunds != "")
                {
                    if (nNumbreaker > 1)
                        sHunds = sHunds + "," + saSimpleNumIdent[nNumbreaker];

                    if (wavlist == "")
                        wavlist = sHunds;
                    else
                        wavlist = sHunds + "," + wavlist;
                }
                //get rid of 3 characters from right  
                if (sNumber.Length > 3)
                    sNumber = sNumber.Substring(0, sNumber.Length - 3);
                else
                    sNumber = "";

                nNumbreaker++;
            }

            if (wavlist == "")
                wav = "0.wav";
            else
                wav = wavlist;

            if (sDeczWav != "")
                wav = wav + ",point.wav," + sDeczWav;

            if (nSignNumber == 1)
                wav = "minus.wav," + wav;

            return wav;
        }
        /// <summary>
        /// Reads the whole-dollar part of an amount. The text is cut at the first '.', or at the
        /// first ',' when there is no dot, so "12.99" and "12,99" both give "12.wav,dollars.wav".
        /// Cents are dropped, not rounded.
        /// </summary>
        private string AmountDollars(string sDigitStringIn)
        {
            myHost.trace_vgLib_SayNumbers("AmountDollars begin: " + sDigitStringIn);

            string sDollars = sDigitStringIn.Trim();
            int nDotPos = sDollars.IndexOf(".", 0) + 1;

            if (nDotPos == 0)
                nDotPos = sDollars.IndexOf(",", 0) + 1;

            if (nDotPos > 0)
                sDollars = sDollars.Substring(0, nDotPos - 1);

            string wav = Number(sDollars);
            switch (wav)
            {
                // Number returns an empty string only after catching an exception, because
                // otherwise it falls back to "0.wav". This case then reads zero dollars.
                case "":
                    wav = "0.wav,dollars.wav";
                    break;
                default:
                    wav = wav + ",dollars.wav";
                    break;
            }
            return wav;
        }
        /// <summary>
        /// Reads dollars and cents joined by "and.wav". The cents are the first two characters
        /// after the first '.' or ',', padded on the right with zeros: "12.5" gives cents "50",
        /// "12.509" gives "50", and "12.05" gives tens2wav("05") = "5.wav". So "12.5" returns
        /// "12.wav,dollars.wav,and.wav,50.wav,cents.wav". With no separator the cents read
        /// "0.wav,cents.wav".
        /// </summary>
        private string AmountDollarsAndCents(string sDigitStringIn)
        {
            myHost.trace_vgLib_SayNumbers("AmountDollarsAndCents begin: " + sDigitStringIn);

            int nDotPos = 0;
            string sAmount = sDigitStringIn.Trim();
            string sDollarsWav;
            string sCentsWav = "";

            nDotPos = sAmount.IndexOf(".", 0) + 1;

            if (nDotPos == 0)
                nDotPos = sAmount.IndexOf(",", 0) + 1;

            if (nDotPos > 0)
            {
                // Appending "00" before taking two characters keeps Substring in range even when
                // nothing follows the separator. "12." gives "00", which tens2wav reads as
                // "0.wav".
                sCentsWav = tens2wav((sAmount.Substring(nDotPos) + "00").Substring(0, 2));
                // The text is cut before the separator here, so AmountDollars receives only the
                // whole part.
                sAmount = sAmount.Substring(0, nDotPos - 1).Trim(' ');
            }
            // The result always contains both a dollars part and a cents part joined by "and.wav".
            sDollarsWav = AmountDollars(sAmount);
            switch (sCentsWav)
            {
                case "":
                    sCentsWav = "0.wav,cents.wav";
                    break;
                default:
                    sCentsWav = sCentsWav + ",cents.wav";
                    break;
            }
            return sDollarsWav + ",and.wav," + sCentsWav;
        }
        /// <summary>
        /// Treats the input as a whole number of cents. The last two characters become the cents
        /// and the rest the dollars, by rewriting the text with a '.' and passing it to
        /// AmountDollarsAndCents. "1234" becomes "12.34", giving
        /// "12.wav,dollars.wav,and.wav,30.wav,4.wav,cents.wav". "5" becomes "0.05" and "" becomes
        /// "0.00". The text is not trimmed, so spaces count toward the length.
        /// </summary>
        private string AmountCents(string sDigitStringIn)
        {

            myHost.trace_vgLib_SayNumbers("AmountCents begin: " + sDigitStringIn);

            string sReturn = "";
            int nDotPos = sDigitStringIn.IndexOf(".", 0) + 1;

            if (nDotPos == 0)
                nDotPos = sDigitStringIn.IndexOf(",", 0) + 1;

            if (nDotPos > 0)
            {
                sReturn = AmountDollarsAndCents(sDigitStringIn);
            }

            // The final result depends only on the length of the text. Shorter inputs are padded
            // on the left so that the cents always have two digits.
            switch (sDigitStringIn.Length)
            {
                case 0:
                    sReturn = AmountDollarsAndCents("0.00");
                    break;
                case 1:
                    sReturn = AmountDollarsAndCents("0.0" + sDigitStringIn);
                    break;
                case 2:
                    sReturn = AmountDollarsAndCents("0." + sDigitStringIn);
                    break;
                default:
                    sReturn = AmountDollarsAndCents(sDigitStringIn.Substring(0, sDigitStringIn.Length - 2) +
                        "." + sDigitStringIn.Substring(sDigitStringIn.Length - 2));
                    break;
            }

            return sReturn;
        }
        /// <summary>
        /// Reads packed month-day text, with slashes removed, as "monthMM.wav,placeDD.wav". The
        /// month is the first two characters and the day the last two, so "03/15" gives
        /// "month03.wav,place15.wav". Both fields must be zero-padded: "3/15" shrinks to three
        /// characters and returns "". The combined date-time readers pass their normalized MMDD
        /// string here.
        /// </summary>
        private string DateMMDD(string sDigitStringIn)
        {
            string sDateTime = sDigitStringIn.Replace("/", "");

            myHost.trace_vgLib_SayNumbers("DateMMDD begin");

            if (sDateTime.Length < 4)
            {
                return "";
            }
            return "month" + sDateTime.Substring(0, 2) + ".wav,place" +
                sDateTime.Substring(sDateTime.Length - 2) + ".wav";
        }
        /// <summary>
        /// Same fields as DateMMDD, spoken day first: "03/15" gives "place15.wav,month03.wav".
        /// </summary>
        private string DateMMDD_DM(string sDigitStringIn)
        {
            string sDateTime = sDigitStringIn.Replace("/", "");

            myHost.trace_vgLib_SayNumbers("DateMMDD_DM begin");

            if (sDateTime.Length < 4)
            {
                return "";
            }
            return "place" + sDateTime.Substring(sDateTime.Length - 2) +
                ".wav,month" + sDateTime.Substring(0, 2) + ".wav";
        }
        /// <summary>
        /// The day is the first two characters and the month the last two, so "15/03" gives
        /// "place15.wav,month03.wav".
        /// </summary>
        private string DateDDMM(string sDigitStringIn)
        {
            string sDateTime = sDigitStringIn.Replace("/", "");

            myHost.trace_vgLib_SayNumbers("DateDDMM begin");

            if (sDateTime.Length < 4)
            {
                return "";
            }
            return "place" + sDateTime.Substring(0, 2) +
                ".wav,month" + sDateTime.Substring(sDateTime.Length - 2) + ".wav";
        }
        /// <summary>
        /// Same fields as DateDDMM, spoken month first: "15/03" gives "month03.wav,place15.wav".
        /// </summary>
        private string DateDDMM_MD(string sDigitStringIn)
        {
            string sDateTime = sDigitStringIn.Replace("/", "");

            myHost.trace_vgLib_SayNumbers("DateDDMM_MD begin");

            if (sDateTime.Length < 4)
            {
                return "";
            }
            return "month" + sDateTime.Substring(sDateTime.Length - 2) +
                ".wav,place" + sDateTime.Substring(0, 2) + ".wav";
        }
        /// <summary>
        /// Needs at least eight characters after slashes are removed. The month is characters 0-1,
        /// the day 2-3 and the year the last four, read by Number. "03/15/2024" gives
        /// "month03.wav,place15.wav,2.wav,thousand.wav,20.wav,4.wav".
        /// </summary>
        private string DateMMDDYYYY(string sDigitStringIn)
        {
            string sDateTime = sDigitStringIn.Replace("/", "");

            myHost.trace_vgLib_SayNumbers("DateMMDDYYYY begin");

            if (sDateTime.Length < 8)
            {
                return "";
            }
            return "month" + sDateTime.Substring(0, 2) + ".wav,place" +
                 sDateTime.Substring(2, 2) + ".wav," + Number(sDateTime.Substring(sDateTime.Length - 4));
        }
        /// <summary>
        /// Same fields as DateMMDDYYYY, spoken day, month, year.
        /// </summary>
        private string DateMMDDYYYY_DMY(string sDigitStringIn)
        {
            string sDateTime = sDigitStringIn.Replace("/", "");

            myHost.trace_vgLib_SayNumbers("DateMMDDYYYY_DMY begin");

            if (sDateTime.Length < 8)
            {
                return "";
            }
            return "place" + sDateTime.Substring(2, 2) + ".wav,month" + sDateTime.Substring(0, 2) + ".wav," + Number(sDateTime.Substring(sDateTime.Length - 4));

        }
        /// <summary>
        /// The day is characters 0-1 and the month 2-3, so "15/03/2024" gives
        /// "place15.wav,month03.wav," followed by the year read by Number.
        /// </summary>
        private string DateDDMMYYYY(string sDigitStringIn)
        {
            string sDateTime = sDigitStringIn.Replace("/", "");

            myHost.trace_vgLib_SayNumbers("DateDDMMYYYY begin");

            if (sDateTime.Length < 8)
            {
                return "";
            }
            return "place" + sDateTime.Substring(0, 2) + ".wav,month" + sDateTime.Substring(2, 2) + ".wav," + Number(sDateTime.Substring(sDateTime.Length - 4));
        }
        /// <summary>
        /// Same fields as DateDDMMYYYY, spoken month, day, year.
        /// </summary>
        private string DateDDMMYYYY_MDY(string sDigitStringIn)
        {
            string sDateTime = sDigitStringIn.Replace("/", "");


            myHost.trace_vgLib_SayNumbers("DateDDMMYYYY_MDY begin");

            if (sDateTime.Length < 8)
            {
                return "";
            }
            return "month" + sDateTime.Substring(2, 2) + ".wav,place" + sDateTime.Substring(0, 2) + ".wav," + Number(sDateTime.Substring(sDateTime.Length - 4));
        }
        /// <summary>
        /// Speaks a 24-hour HHNN time in 12-hour form. Colons are removed, the hour is the first
        /// two characters and the minutes the last two. "1405" gives "2.wav,0.wav,5.wav,pm.wav",
        /// "1430" gives "2.wav,30.wav,pm.wav", "1400" leaves out the minutes as "2.wav,pm.wav", and
        /// "0000" gives "12.wav,am.wav". Non-digits make Convert.ToInt32 throw.
        /// DateTimeMidDateLongTime, DateTimeSQLLongDateTime and DateTimeLongTime turn AM/PM text
        /// into 24-hour digits before calling this.
        /// </summary>
        private string TimeHHNN(string sDigitStringIn)
        {

            myHost.trace_vgLib_SayNumbers("TimeHHNN begin: " + sDigitStringIn);
            string wavlist = "";

            string sTime = sDigitStringIn.Replace(":", "");
            if (sTime.Length < 4)
            {
                return "";
            }
            string sHH = sTime.Substring(0, 2);
            string sNN = sTime.Substring(sTime.Length - 2);
            string sHHwav;
            string sNNwav;


            string sAM_PM;

            // The modulo wraps hours of 24 and above, so "2530" reads "1.wav,30.wav,am.wav".
            int nHR = Convert.ToInt32(sHH) % 24;

            sHH = nHR.ToString();

            // Hours 12 to 23 become 12 and 1 to 11 with pm; hour 0 becomes 12 am in the other
            // branch.
            if (nHR >= 12)
            {
                nHR = nHR - 12;
                if (nHR == 0)
                    nHR = 12;
                sHH = nHR.ToString();
                sAM_PM = "pm.wav";
            }
            else
            {
                if (nHR == 0)
                {
                    nHR = 12;
                    sHH = "12";
                }

                sAM_PM = "am.wav";
            }

            // sHH is rebuilt from nHR and has no leading zero, so this picks one digit clip for
            // hours 1 to 9. Hours 10, 11 and 12 go through tens2wav as "10.wav", "11.wav" and
            // "12.wav".
            if (sHH.Substring(0, 1) == "0" | nHR < 10)
            {
                sHHwav = sHH.Substring(sHH.Length - 1) + ".wav";
            }
            else
            {
                sHHwav = tens2wav(sHH);
            }

            int numNN = Convert.ToInt32(sNN);

            // Minutes 01 to 09 are spoken with a zero clip in front, as "0.wav,5.wav" for "05".
            // "00" gives no minute clips, so a full hour is just the hour plus am or pm.
            if (sNN.Substring(0, 1) == "0" | numNN < 10)
            {
                if (sNN.Substring(sNN.Length - 1) == "0")
                {
                    sNNwav = "";
                }
                else
                {
                    sNNwav = "0.wav," + sNN.Substring(sNN.Length - 1) + ".wav";
                }
            }
            else
            {
                sNNwav = tens2wav(sNN);
            }


            if (sNNwav != "")
            {
                wavlist = sHHwav + "," + sNNwav + "," + sAM_PM;
            }
            else
            {
                wavlist = sHHwav + "," + sAM_PM;
            }
            return wavlist;

        }
        /// <summary>
        /// Speaks HHNN as a 24-hour time, with no am/pm and no wrap. An hour with a leading zero is
        /// one digit clip and other hours go through tens2wav. Minutes with a leading zero always
        /// take two clips. "0905" gives "9.wav,0.wav,5.wav", "1430" gives "14.wav,30.wav" and
        /// "1400" gives "14.wav,0.wav,0.wav".
        /// </summary>
        private string TimeHHNN24(string sDigitStringIn)
        {
            myHost.trace_vgLib_SayNumbers("TimeHHNN24 begin");
            string sTime = sDigitStringIn.Replace(":", "");
            if (sTime.Length < 4)
            {
                return "";
            }
            string sHH = sTime.Substring(0, 2);
            string sNN = sTime.Substring(sTime.Length - 2);

            string sHHwav;
            string sNNwav;

            if (sHH.Substring(0, 1) == "0")
            {
                sHHwav = sHH.Substring(sHH.Length - 1) + ".wav";
            }
            else
            {
                sHHwav = tens2wav(sHH);
            }

            if (sNN.Substring(0, 1) == "0")
            {
                sNNwav = "0.wav," + sNN.Substring(sNN.Length - 1) + ".wav";
            }
            else
            {
                sNNwav = tens2wav(sNN);
            }

            return sHHwav + "," + sNNwav;

        }
        /// <summary>
        /// Removes '/', ':', ',' and spaces and needs eight characters. It then reads the first
        /// four as MMDD and the last four as HHNN in 12-hour form, so "03/15, 14:05" gives
        /// "month03.wav,place15.wav,2.wav,0.wav,5.wav,pm.wav". Characters between those two ends
        /// are ignored.
        /// </summary>
        private string DateTimeMMDDHHNN(string sDigitStringIn)
        {


            myHost.trace_vgLib_SayNumbers("DateTimeMMDDHHNN begin");
            string dateTime = "";
            string timeOnly = "";
            sDigitStringIn = sDigitStringIn.Replace("/", "");
            sDigitStringIn = sDigitStringIn.Replace(":", "");
            sDigitStringIn = sDigitStringIn.Replace(",", "");
            sDigitStringIn = sDigitStringIn.Replace(" ", "");
            if (sDigitStringIn.Length < 8)
            {
                return "";
            }
            dateTime = sDigitStringIn.Substring(0, 4);
            timeOnly = sDigitStringIn.Substring(sDigitStringIn.Length - 4);
            return DateMMDD(dateTime) + "," + TimeHHNN(timeOnly);
        }
        /// <summary>
        /// Works like DateTimeMMDDHHNN, but reads the first four characters day first through
        /// DateDDMM.
        /// </summary>
        private string DateTimeDDMMHHNN(string sDigitStringIn)
        {
            myHost.trace_vgLib_SayNumbers("DateTimeDDMMHHNN begin");
            string dateTime = "";
            string timeOnly = "";
            sDigitStringIn = sDigitStringIn.Replace("/", "");
            sDigitStringIn = sDigitStringIn.Replace(":", "");
            sDigitStringIn = sDigitStringIn.Replace(",", "");
            sDigitStringIn = sDigitStringIn.Replace(" ", "");
            if (sDigitStringIn.Length < 8)
            {
                return "";
            }
            dateTime = sDigitStringIn.Substring(0, 4);
            timeOnly = sDigitStringIn.Substring(sDigitStringIn.Length - 4);
            return DateDDMM(dateTime) + "," + TimeHHNN(timeOnly);

        }

        /// <summary>
        /// Reads text shaped "YYYY-M-D HH:NN:SS" and speaks month, day and 12-hour time; the year
        /// and seconds are not spoken. The month is the piece after the first '-', the hour the two
        /// characters before the first ':', and the minutes the text between the first and second
        /// ':'. "2024-3-5 09:30:00" becomes "0305" and "0930", giving
        /// "month03.wav,place05.wav,9.wav,30.wav,am.wav". Text under 15 characters returns "".
        /// </summary>
        private string DateTimeMSSQL(string sDigitStringIn)
        {
            myHost.trace_vgLib_SayNumbers("DateTimeMSSQL begin");
            string MM;
            string DD;
            string HH;
            string NN;


            string sDateTemp;

            if (sDigitStringIn.Length < 15)
            {
                return "";
            }


            string[] sA = sDigitStringIn.Split('-');
            MM = sA[1];
            if (MM.Length == 1)
            {
                MM = "0" + MM;
            }
            // The day is taken as two characters after the second '-', less a trailing space, and
            // padded like the month, so "2024-3-5 09:30" gives "place05.wav".
            DD = sA[2].Substring(0, 2).Trim();
            if (DD.Length == 1)
            {
                DD = "0" + DD;
            }


            // Splitting on ':' leaves date and hour together in the first piece, so its last two
            // characters are the hour whatever separates the date from the time.
            sA = sDigitStringIn.Split(':');
            HH = sA[0].Substring(sA[0].Length - 2);
            if (HH.Length == 1)
            {
                HH = "0" + HH;
            }
            NN = sA[1];
            if (NN.Length == 1)
            {
                NN = "0" + NN;
            }


            sDateTemp = MM + DD;
            string sTimeTemp = HH + NN;
            return DateMMDD(sDateTemp) + "," + TimeHHNN(sTimeTemp);

        }

        /// <summary>
        /// Reads text shaped like "D-MMM-YY H:NN:SS AM/PM" and speaks month, day and 12-hour time;
        /// the year is ignored. "5-Mar-24 2:30:00 PM" gives day "05", month "03", hour " 2" moved
        /// to 14, and minutes "30". DateMMDD("0305") and TimeHHNN("1430") then produce
        /// "month03.wav,place05.wav,2.wav,30.wav,pm.wav".
        /// </summary>
        private string DateTimeMidDateLongTime(string sDigitStringIn)
        {


            myHost.trace_vgLib_SayNumbers("DateTimeMidDateLongTime begin");
            string MM;
            string DD;
            string HH;
            string NN;

            string sDateTemp;

            if (sDigitStringIn.Length < 15)
            {
                return "";
            }

            string[] sA = sDigitStringIn.Split('-');

            // The second dash-separated piece decides the field order. A name of three or more
            // letters there means day-month order; otherwise the month comes first, as in "3-5-24
            // ...". A month name in either position is converted by MMM_to_MM below.
            if (sA[1].Length >= 3)
            {
                DD = sA[0];
                MM = sA[1];
            }
            else
            {
                MM = sA[0];
                DD = sA[1];
            }

            if (DD.Length == 1)
            {
                DD = "0" + DD;
            }
            if (MM.Length == 1)
            {
                MM = "0" + MM;
            }

            if (MM.Length >= 3)
            {
                MM = MMM_to_MM(MM);
            }

            sA = sDigitStringIn.Split(':');
            HH = sA[0].Substring(sA[0].Length - 2);
            NN = sA[1];

            // The comparison is case-sensitive, so only an uppercase "PM" suffix moves the hour to
            // 24-hour form, which TimeHHNN then converts back with its own am/pm; 12 AM becomes 00.
            if (0 == string.Compare(sDigitStringIn.Substring(sDigitStringIn.Length - 2), "PM", false))
            {
                int iHH;
                if (int.TryParse(HH, out iHH) && iHH < 12)
                    HH = (iHH + 12).ToString();
            }
            else if (HH == "12" && 0 == string.Compare(sDigitStringIn.Substring(sDigitStringIn.Length - 2), "AM", false))
                HH = "00";

            // The hour piece can keep the space that separated it from the date, as in " 2".
            // Trimming and then padding turns an AM hour like that into "02".
            HH = HH.Trim(' ');

            if (HH.Length == 1)
            {
                HH = "0" + HH;
            }


            sDateTemp = MM + DD;
            string sTimeTemp = HH + NN;
            return DateMMDD(sDateTemp) + "," + TimeHHNN(sTimeTemp);

        }


        /// <summary>
        /// Reads "M/D/YYYY H:NN:SS AM/PM" text and speaks month, day and 12-hour time, ignoring the
        /// year and seconds. "3/5/2024 2:30:00 PM" gives month "03", day "05", hour "02" moved to
        /// 14 by the suffix, and minutes "30", producing
        /// "month03.wav,place05.wav,2.wav,30.wav,pm.wav". As in DateTimeMidDateLongTime, only an
        /// uppercase suffix counts, and 12 AM becomes hour 00.
        /// </summary>
        private string DateTimeSQLLongDateTime(string sDigitStringIn)
        {
            myHost.trace_vgLib_SayNumbers("DateTimeSQLLongDateTime begin");
            string MM;
            string DD;
            string HH;
            string NN;


            string sDateTemp;

            if (sDigitStringIn.Length < 15)
            {
                return "";
            }
            string[] sA = sDigitStringIn.Split('/');
            if (sA[1].Length == 1)
            {
                DD = "0" + sA[1];
            }
            else
            {
                DD = sA[1];
            }
            if (sA[0].Length == 1)
            {
                MM = "0" + sA[0];
            }
            else
            {
                MM = sA[0];
            }

            sA = sDigitStringIn.Split(':');
            // The hour is the last two characters before the first colon, trimmed of the
            // separating space and padded, so " 2" becomes "02".
            HH = sA[0].Substring(sA[0].Length - 2).Trim();
            if (HH.Length == 1)
            {
                HH = "0" + HH;
            }
            NN = sA[1];

            if (0 == string.Compare(sDigitStringIn.Substring(sDigitStringIn.Length - 2), "PM", false))
            {
                int iHH;
                if (int.TryParse(HH, out iHH) && iHH < 12)
                    HH = (iHH + 12).ToString();
            }
            else if (HH == "12" && 0 == string.Compare(sDigitStringIn.Substring(sDigitStringIn.Length - 2), "AM", false))
                HH = "00";

            HH = HH.Trim(' ');

            sDateTemp = MM + DD;
            string sTimeTemp = HH + NN;
            return DateMMDD(sDateTemp) + "," + TimeHHNN(sTimeTemp);

        }


        /// <summary>
        /// Reads a month-first date whose separators may be '-', '.', '\' or a space, and drops
        /// commas, so "Mar 5, 2024" and "3/5/2024 2:30:00 PM" both split into month, day and year
        /// pieces. Any time that follows is ignored. A one-character month or day is zero-padded, a
        /// month of three or more characters goes through MMM_to_MM, and other pieces are cut to
        /// two characters. "3/5/2024" gives
        /// "month03.wav,place05.wav,2.wav,thousand.wav,20.wav,4.wav".
        /// </summary>
        private string say_MMMDDYYYY_from_MxDxYYYY(string sDigitStringIn)
        {

            myHost.trace_vgLib_SayNumbers("say_MMMDDYYYY_from_MxDxYYYY begin");

            sDigitStringIn = sDigitStringIn.Replace("-", "/");
            sDigitStringIn = sDigitStringIn.Replace(".", "/");
            sDigitStringIn = sDigitStringIn.Replace(@"\", "/");
            sDigitStringIn = sDigitStringIn.Replace(" ", "/");
            sDigitStringIn = sDigitStringIn.Replace(",", "");

            string MM;
            string DD;
            string YYYY;

            string[] sA = sDigitStringIn.Split('/');
            if (sA[0].Length == 1)
            {
                MM = "0" + sA[0];
            }
            else if (sA[0].Length >= 3)
                MM = MMM_to_MM(sA[0]);
            else
                MM = sA[0].Substring(0, 2);


            if (sA[1].Length == 1)
            {
                DD = "0" + sA[1];
            }
            else
            {
                DD = sA[1].Substring(0, 2);
            }

            // A two-character year is read as 20YY, so "24" is spoken as 2024. Otherwise the first
            // four characters are used.
            if (sA[2].Length == 2)
            {
                YYYY = "20" + sA[2];
            }
            else
            {
                YYYY = sA[2].Substring(0, 4);
            }

            return "month" + MM + ".wav,place" + DD + ".wav," + Number(YYYY);

        }

        /// <summary>
        /// Parses like say_MMMDDYYYY_from_MxDxYYYY with the day and month positions swapped: "5 Mar
        /// 2024" gives "place05.wav,month03.wav," followed by the year.
        /// </summary>
        private string say_DDMMMYYYY_from_DxMxYYYY(string sDigitStringIn)
        {
            myHost.trace_vgLib_SayNumbers("say_DDMMMYYYY_from_DxMxYYYY begin");
            sDigitStringIn = sDigitStringIn.Replace("-", "/");
            sDigitStringIn = sDigitStringIn.Replace(".", "/");
            sDigitStringIn = sDigitStringIn.Replace(@"\", "/");
            sDigitStringIn = sDigitStringIn.Replace(" ", "/");
            sDigitStringIn = sDigitStringIn.Replace(",", "");

            string MM;
            string DD;
            string YYYY;

            string[] sA = sDigitStringIn.Split('/');
            if (sA[0].Length == 1)
            {
                DD = "0" + sA[0];
            }
            else
            {
                DD = sA[0].Substring(0, 2);
            }


            if (sA[1].Length == 1)
            {
                MM = "0" + sA[1];

            }
            else if (sA[1].Length >= 3)
                MM = MMM_to_MM(sA[1]);
            else
                MM = sA[1].Substring(0, 2);



            if (sA[2].Length == 2)
            {
                YYYY = "20" + sA[2];
            }
            else
            {
                YYYY = sA[2].Substring(0, 4);
            }

            return "place" + DD + ".wav,month" + MM + ".wav," + Number(YYYY);

        }

        /// <summary>
        /// Month and day only, parsed as in say_MMMDDYYYY_from_MxDxYYYY. No third piece is needed,
        /// so "Mar 5" works.
        /// </summary>
        private string say_MMMDD_from_MxDxYYYY(string sDigitStringIn)
        {
            myHost.trace_vgLib_SayNumbers("say_MMMDD_from_MxDxYYYY begin");
            sDigitStringIn = sDigitStringIn.Replace("-", "/");
            sDigitStringIn = sDigitStringIn.Replace(".", "/");
            sDigitStringIn = sDigitStringIn.Replace(@"\", "/");
            sDigitStringIn = sDigitStringIn.Replace(" ", "/");
            sDigitStringIn = sDigitStringIn.Replace(",", "");

            string MM;
            string DD;

            string[] sA = sDigitStringIn.Split('/');
            if (sA[0].Length == 1)
            {
                MM = "0" + sA[0];
            }
            else if (sA[0].Length >= 3)
                MM = MMM_to_MM(sA[0]);
            else
                MM = sA[0].Substring(0, 2);


            if (sA[1].Length == 1)
            {
                DD = "0" + sA[1];
            }
            else
            {
                DD = sA[1].Substring(0, 2);
            }

            return "month" + MM + ".wav,place" + DD + ".wav";

        }

        /// <summary>
        /// Day and month only, day first: "5/3/2024" gives "place05.wav,month03.wav".
        /// </summary>
        private string say_DDMMM_from_DxMxYYYY(string sDigitStringIn)
        {
            myHost.trace_vgLib_SayNumbers("say_DDMMM_from_DxMxYYYY begin");
            sDigitStringIn = sDigitStringIn.Replace("-", "/");
            sDigitStringIn = sDigitStringIn.Replace(".", "/");
            sDigitStringIn = sDigitStringIn.Replace(@"\", "/");
            sDigitStringIn = sDigitStringIn.Replace(" ", "/");
            sDigitStringIn = sDigitStringIn.Replace(",", "");

            string MM;
            string DD;

            string[] sA = sDigitStringIn.Split('/');
            if (sA[0].Length == 1)
            {
                DD = "0" + sA[0];
            }
            else
            {
                DD = sA[0].Substring(0, 2);
            }


            if (sA[1].Length == 1)
            {
                MM = "0" + sA[1];

            }
            else if (sA[1].Length >= 3)
                MM = MMM_to_MM(sA[1]);
            else
                MM = sA[1].Substring(0, 2);


            return "place" + DD + ".wav,month" + MM + ".wav";

        }

        /// <summary>
        /// Speaks the hour and minutes around the first colon, followed by am or pm. Unlike
        /// TimeHHNN, it reads both numbers with Number and does not convert the hour. "3/5/2024
        /// 2:05:00 PM" gives hour "2" and minutes "05", producing "2.wav,5.wav,pm.wav", and minutes
        /// "00" give "0.wav". At least two characters must come before the first colon, so a bare
        /// "2:05 PM" throws and Number_To_WavList returns "".
        /// </summary>
        private string say_HHNNAMPM_from_hhmmAM(string sDigitStringIn)
        {
            myHost.trace_vgLib_SayNumbers("say_HHNNAMPM_from_hhmmAM begin");

            string sHH;
            string sNN;
            string sAMPM;

            string[] sA = sDigitStringIn.Split(':');

            sHH = sA[0].Substring(sA[0].Length - 2).Trim();
            sNN = sA[1].Substring(0, 2);
            myHost.trace_vgLib_SayNumbers("sHH=" + sHH + ", sNN=" + sNN);

            // "PM" anywhere in the text, in any case, selects pm; otherwise am is spoken.
            if (sDigitStringIn.ToUpper().Contains("PM"))
            {
                sAMPM = "pm.wav";
            }
            else
            {
                sAMPM = "am.wav";
            }

            return Number(sHH) + "," + Number(sNN) + "," + sAMPM;


        }
        /// <summary>
        /// Takes hour and minutes the same way as say_HHNNAMPM_from_hhmmAM and reads them with
        /// Number, with no am/pm: "3/5/2024 14:30:00" gives "14.wav,30.wav".
        /// </summary>
        private string say_HHNN24_from_hhmm24(string sDigitStringIn)
        {
            myHost.trace_vgLib_SayNumbers("say_HHNN24_from_hhmm24 begin");

            string sHH;
            string sNN;

            string[] sA = sDigitStringIn.Split(':');

            sHH = sA[0].Substring(sA[0].Length - 2).Trim();
            sNN = sA[1].Substring(0, 2);

            return Number(sHH) + "," + Number(sNN);


        }

        /// <summary>
        /// Reads "HH:NN:SS AM/PM" text and speaks it through TimeHHNN after turning it into a
        /// 24-hour HHNN string. "02:30:00 PM" gives hour 14 and "1430", so the result is
        /// "2.wav,30.wav,pm.wav". "12:15:00 AM" becomes "0015" and reads "12.wav,15.wav,am.wav".
        /// Text under 11 characters returns "".
        /// </summary>
        private string DateTimeLongTime(string sDigitStringIn)
        {
            myHost.trace_vgLib_SayNumbers("DateTimeLongTime begin");
            string HH = "";
            string NN = "";
            string sTimeTemp = "";

            if (sDigitStringIn.Length < 11)
            {
                return "";
            }

            string[] sA = sDigitStringIn.Split(':');
            // The hour is the last two characters before the first colon, so a date in front of
            // the time is skipped. Convert.ToInt32 accepts a leading space, as in " 2".
            HH = sA[0].Substring(sA[0].Length - 2);
            NN = sA[1];

            int iHH = Convert.ToInt32(HH);

            // Only the last two characters are checked, case-insensitively, for "pm" or "am"; the
            // hour is converted to 24-hour form because TimeHHNN derives am/pm itself.
            if (sDigitStringIn.Substring(sDigitStringIn.Length - 2).ToLowerInvariant().Contains("pm") && iHH < 12)
                iHH += 12;
            else if (sDigitStringIn.Substring(sDigitStringIn.Length - 2).ToLowerInvariant().Contains("am") && iHH == 12)
                iHH = 0;

            // The "00" format restores the two-digit hour that TimeHHNN expects, so 9 becomes
            // "09".
            HH = iHH.ToString("00");

            sTimeTemp = HH + NN;
            return TimeHHNN(sTimeTemp);


        }
        /// <summary>
        /// Speaks one group of up to three digits for Number. A three-character group is read as
        /// hundreds plus tens: "305" gives "3.wav,hundred.wav,5.wav", "300" gives
        /// "3.wav,hundred.wav", "045" gives "40.wav,5.wav", and "000" gives "" so the caller drops
        /// the group. Two characters go to tens2wav and one goes to digit2wav, which returns "" for
        /// "0".
        /// </summary>
        private string hundreds2wav(string sHundredsText)
        {
            string hundredsDigitPart = "";
            string tensDigitsPart = "";

            myHost.trace_vgLib_SayNumbers("hundreds2wav begin: " + sHundredsText);
            if (sHundredsText.Length == 3)
            {
                // Convert.ToInt32 both detects the all-zero group and throws on any non-digit,
                // which sends bad input into the catch in Number.
                if (Convert.ToInt32(sHundredsText) == 0)
                {
                    return "";
                }
                if (sHundredsText.Substring(0, 1) != "0")
                {
                    hundredsDigitPart = digit2wav(sHundredsText.Substring(0, 1)) + ",hundred.wav";
                }
                if (sHundredsText.Substring(1, 1) != "0")
                {
                    tensDigitsPart = tens2wav(sHundredsText.Substring(1, 2));
                }
                else tensDigitsPart = digit2wav(sHundredsText.Substring(2, 1));


                if (hundredsDigitPart.Length == 0)
                {
                    return tensDigitsPart;
                }
                else if (tensDigitsPart.Length == 0)
                {
                    return hundredsDigitPart;
                }
                else
                {
                    return hundredsDigitPart + "," + tensDigitsPart;
                }
            }
            else if (sHundredsText.Length == 2)
            {
                return tens2wav(sHundredsText);
            }
            else if (sHundredsText.Length == 1)
            {
                return digit2wav(sHundredsText);
            }
            else return (sHundredsText + ".wav");
        }
        /// <summary>
        /// Speaks a two-digit value. A leading '1' uses one clip from "10.wav" to "19.wav". Other
        /// values use a tens clip followed by the unit clip, so "47" gives "40.wav,7.wav" and "40"
        /// gives "40.wav". A leading zero drops the tens clip, so "07" gives "7.wav" and "00" gives
        /// "0.wav". A single character goes to digit2wav.
        /// </summary>
        private string tens2wav(string sTensText)
        {
            myHost.trace_vgLib_SayNumbers("tens2wav begin: " + sTensText);
            if (sTensText.Length == 2)
            {
                if (sTensText.Substring(0, 1) == "1")
                {
                    return sTensText + ".wav";
                }
                else
                {
                    string tensdigit = sTensText.Substring(0, 1);
                    string units = digit2wav(sTensText.Substring(1, 1));
                    if (units.Length > 0)
                    {

                        if (tensdigit == "0")
                        {
                            return units;
                        }
                        else
                            return sTensText.Substring(0, 1) + "0.wav," + units;
                    }
                    else
                    {
                        if (tensdigit == "0")
                            return "0.wav";
                        else
                            return tensdigit + "0.wav";
                    }
                }
            }
            else if (sTensText.Length == 1)
            {
                return digit2wav(sTensText);
            }
            else return (sTensText + ".wav");

        }

        /// <summary>
        /// Returns the clip for one digit, or an empty string for "0". Callers can then leave out a
        /// silent zero, such as the units of "40" or the tens of "305".
        /// </summary>
        private string digit2wav(string sDigit)
        {
            myHost.trace_vgLib_SayNumbers("digit2wav begin: " + sDigit);
            if (sDigit == "0")
            {
                return "";
            }
            return sDigit + ".wav";


        }
        /// <summary>
        /// Maps a month name to the two-digit text used in "monthMM.wav" names. Only the first
        /// three letters count, in any case, so "March" and "MAR" both give "03". Callers pass only
        /// text of three or more characters, and an unrecognized name gives "01".
        /// </summary>
        private string MMM_to_MM(string sMMM)
        {
            switch (sMMM.ToLower().Substring(0, 3))
            {
                case "jan":
                    return "01";
                case "feb":
                    return "02";
                case "mar":
                    return "03";
                case "apr":
                    return "04";
                case "may":
                    return "05";
                case "jun":
                    return "06";
                case "jul":
                    return "07";
                case "aug":
                    return "08";
                case "sep":
                    return "09";
                case "oct":
                    return "10";
                case "nov":
                    return "11";
                case "dec":
                    return "12";
                default:
                    return "01";
            }

        }

    }
}
