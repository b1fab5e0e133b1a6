// The host example: plays Android's part for a person at a console. It starts the Android stand-in,
// launches the app's launcher activity, then prints the screen and hands each typed command to the device.
using System;
using Android.Host;

var device = Device.Start(typeof(Callera.Droid.Setup).Assembly);
while (!device.Finished)
{
    Console.WriteLine(device.Screen());
    Console.Write("> ");
    var line = Console.ReadLine();
    if (line == null)
        break;
    try
    {
        if (!device.Run(line))
            break;
    }
    catch (Exception ex)
    {
        Console.WriteLine(ex.Message);
    }
}
device.Stop();
