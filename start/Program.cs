using System;
using UnityEngine;

// The host's part: builds what the "Login" scene holds, then runs the engine stand-in's frames.
// Usage: dotnet run --project start [-- --frames N] [--no-scheduler]
//   --frames N       stop after N frames (600 by default; a frame is 1/30 s of game time)
//   --no-scheduler   leave the scheduler stand-in off, to see the login's network-error path
public static class Program
{
    public static int Main(string[] args)
    {
        int frames = 600;
        int at = Array.IndexOf(args, "--frames");
        if (at >= 0 && at + 1 < args.Length) frames = int.Parse(args[at + 1]);

        // GAME_HOST points the code's fixed addresses at this machine; the scheduler stand-in answers there.
        Environment.SetEnvironmentVariable("GAME_HOST", "127.0.0.1");
        SchedulerStandIn scheduler = new SchedulerStandIn();
        if (Array.IndexOf(args, "--no-scheduler") < 0) scheduler.Start(RPS_ProjectSettings.FirstConnect_SchedulerServer_PORT);

        LoginScene.Build();
        int ran = EngineHost.Run(frames);
        scheduler.Stop();
        Console.WriteLine("start: ran " + ran + " frames");
        return 0;
    }
}
