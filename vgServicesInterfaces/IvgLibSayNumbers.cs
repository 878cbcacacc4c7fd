using System;


namespace vgServicesInterfaces
{
    // Number-to-speech plug-in (vgEngine): what the engine calls on it.
    public interface IvgLibSayNumbers_Methods
    {
        IvgLibSayNumbers_Host Host { get; set; }

        /// <summary>
        /// Returns the comma-separated list of sound files that speaks the value in the named
        /// format.
        /// </summary>
        string Number_To_WavList(string sDigitStringIn, string sSayNumberAs);

        /// <summary>
        /// Returns the supported formats as XML.
        /// </summary>
        string OptionsSupportedGet();
    }


    // What the engine hands the number-to-speech plug-in.
    public interface IvgLibSayNumbers_Host
    {
        void trace_vgLib_SayNumbers(string sMessage);
    }


    // One supported format of the number-to-speech plug-in, as OptionsSupportedGet lists it.
    public class SayNumber_WavGenerateFn_Details
    {
        public string sName;
        public string sDescription;
        public string sInput;

        public SayNumber_WavGenerateFn_Details()
        {
        }

        public SayNumber_WavGenerateFn_Details(string sName, string sDescription, string sInput)
        {
            this.sName = sName;
            this.sDescription = sDescription;
            this.sInput = sInput;
        }
    }
}
