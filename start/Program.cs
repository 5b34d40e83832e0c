using System;
using System.Threading;
using UnityEngine;

// The host's part: builds what the "Login" scene holds, then runs the engine stand-in's frames at 30 a second.
// Usage: dotnet run --project start [-- --frames N] [--until TYPE] [--no-scheduler]
//   --frames N       stop after N frames (900, 30 seconds, by default)
//   --until TYPE     stop as soon as a component of the game's class TYPE exists, e.g. Login_Main_LanguageChoose_UIView
//   --no-scheduler   leave the scheduler stand-in off, to see the login's network-error path
//   --language CODE  a language chosen on an earlier run (eLanguageCode: zhtw, enus, ...), as the device would remember it
public static class Program
{
    public static int Main(string[] args)
    {
        int frames = 900;
        int at = Array.IndexOf(args, "--frames");
        if (at >= 0 && at + 1 < args.Length) frames = int.Parse(args[at + 1]);
        Type until = null;
        at = Array.IndexOf(args, "--until");
        if (at >= 0 && at + 1 < args.Length) until = typeof(DataModuleManager).Assembly.GetType(args[at + 1], true);

        // GAME_HOST points the code's fixed addresses at this machine: the sockets at its host, where the scheduler
        // stand-in answers, and the HTTP downloads at its origin, where the CDN stand-in serves its files.
        Environment.SetEnvironmentVariable("GAME_HOST", "http://127.0.0.1:18080");
        SchedulerStandIn scheduler = new SchedulerStandIn();
        if (Array.IndexOf(args, "--no-scheduler") < 0) scheduler.Start(RPS_ProjectSettings.FirstConnect_SchedulerServer_PORT);
        CdnStandIn cdn = new CdnStandIn();
        cdn.Start(18080);
        new WebLoginStandIn().Start(18080); // the sign-in service's pages, on the CDN's origin

        at = Array.IndexOf(args, "--language");
        if (at >= 0 && at + 1 < args.Length) LanguageModule.CurrentLanguageCodeEnum = (eLanguageCode)Enum.Parse(typeof(eLanguageCode), args[at + 1]);

        LoginScene.Build();
        int ran = EngineHost.Run(frames, () =>
        {
            Thread.Sleep(1000 / 30);
            return until != null && UnityEngine.Object.FindObjectOfType(until) != null;
        });
        scheduler.Stop();
        cdn.Stop();
        Console.WriteLine("start: ran " + ran + " frames" + (until != null && ran < frames ? ", reached " + until.Name : ""));
        return 0;
    }
}
