using System;
using UnityEngine;

// The host's part: starts the game at the build's first scene, the splash, then reads a player's commands from
// standard input, one a line, and after each runs the frames until the game is idle (see Player). End of input ends
// the run. The engine's log prints as it goes.
// Usage: dotnet run --project start [-- --no-scheduler]
//   tap NAME [N]     a touch on the active object named NAME on screen, the topmost view first (the Nth of that name)
//   swipe NAME [N]   a finger drawn up from that object (a drag, no click)
//   type NAME TEXT   the active input field named NAME gets TEXT
//   back             the Android back key
//   screen           prints the open views, topmost first, with their texts and buttons
//   wait N           N more frames
//   --no-scheduler   leaves the scheduler stand-in off, to see the login's network-error path
public static class Program
{
    public static int Main(string[] args)
    {
        Player.Start(Array.IndexOf(args, "--no-scheduler") < 0);
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine("> " + line);
            Console.Write(Player.Do(line));
        }
        Player.Stop();
        Console.WriteLine("start: ran " + EngineHost.Frame + " frames");
        return 0;
    }
}
