// Example caller of the two command-link clients (vgServices and VoiceGuide.Activity.Client);
// start the engine first.
using System;

class Program
{
    static void Main()
    {
        // Created with no arguments, each client reaches the running engine over its own default
        // link.
        vgServices.vgServices_CommandLink comLink = new vgServices.vgServices_CommandLink();
        Console.WriteLine("vgServices Version: " + comLink.Version());
        Console.WriteLine("vgServices Test_AddNumbers(2, 3): " + comLink.Test_AddNumbers(2, 3));
        comLink.RvSet(1, "Greeting", "hello");
        Console.WriteLine("vgServices RvGet(1, Greeting): " + comLink.RvGet(1, "Greeting"));
        // The answer is printed in brackets, so an empty answer still shows as [].
        Console.WriteLine("vgServices Play_Start: [" + comLink.Play_Start(1, "hello.wav") + "]");

        VoiceGuide.Activity.Client.CommandLink netLink = new VoiceGuide.Activity.Client.CommandLink();
        Console.WriteLine("VoiceGuide.Activity.Client Version: " + netLink.Version());
        Console.WriteLine("VoiceGuide.Activity.Client Test_AddNumbers(4, 5): " + netLink.Test_AddNumbers(4, 5));
        netLink.RvSet_RvList(2, "[Name]{Ann}[Age]{33}");
        Console.WriteLine("VoiceGuide.Activity.Client RvGet_All(2): " + netLink.RvGet_All(2));
        Console.WriteLine("VoiceGuide.Activity.Client RvGet(1, Greeting): " + netLink.RvGet(1, "Greeting"));
    }
}
