// Stand-in for the phone: it does the host's part and no more. It sets up the platform (Xamarin.Forms.Host), points
// Setting.HostList at its arguments when any are given, creates ZalsaVel.App and runs the main thread's queue; then it
// reads `tap TEXT`, `link URL` and `back` from standard input until it ends, and after each step prints each address
// that the app handed to the phone and the screen.
using System;
using Xamarin.Forms;

Host.Init();
if (args.Length > 0)
{
    AppSetting.Setting.HostList = args;
}
new ZalsaVel.App();
int handed = 0;
for (string line = ""; line != null; line = Console.ReadLine())
{
    string[] command = line.Split(' ', 2);
    try
    {
        if (command[0] == "tap")
        {
            Host.Tap(command[1]);
        }
        else if (command[0] == "link")
        {
            Host.Link(command[1]);
        }
        else if (command[0] == "back")
        {
            Host.Back();
        }
        Host.RunMainQueue();
    }
    catch (InvalidOperationException e)
    {
        Console.WriteLine(e.Message);
    }
    for (; handed < Host.Opened.Count; handed++)
    {
        Console.WriteLine("phone: " + Host.Opened[handed]);
    }
    Console.WriteLine(Host.Screen());
}
