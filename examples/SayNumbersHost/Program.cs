// Example host of the number-to-speech plug-in (vgEngine), the engine's part of it:
//   SayNumbersHost.exe "<format>" <value>    prints the sound files that speak the value
//   SayNumbersHost.exe --options             prints the supported formats as XML
using System;
using vgServicesInterfaces;

class Program : IvgLibSayNumbers_Host
{
    public void trace_vgLib_SayNumbers(string sMessage)
    {
        Console.WriteLine("trace: " + sMessage);
    }

    static void Main(string[] args)
    {
        vgEngine.vgLib_SayNumbers sayNumbers = new vgEngine.vgLib_SayNumbers();
        sayNumbers.Host = new Program();

        if (args[0] == "--options")
            Console.WriteLine(sayNumbers.OptionsSupportedGet());
        else
            Console.WriteLine(sayNumbers.Number_To_WavList(args[1], args[0]));
    }
}
