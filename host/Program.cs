// The start: `dotnet run --project host [Scene]` loads the game's scene (or a demo scene by name),
// runs one frame, then takes taps from standard input until quit or the end of input.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Scene.Load(args.Length > 0 ? args[0] : "Game", Environment.TickCount);
        var taps = new Taps(Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null && taps.Run(line))
        {
        }
        if (!Player.quit)
            Application.Quit();
        return 0;
    }
}
