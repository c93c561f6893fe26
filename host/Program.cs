using System;

/// <summary>
/// Plays a scene of the build list from input lines, printing what the screen shows after each.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        var game = new Game(args.Length > 0 ? args[0] : null);
        Console.Write(game.Shown());
        string line;
        while (!game.HasQuit && (line = Console.ReadLine()) != null)
        {
            Console.Write(game.Run(line));
        }
    }
}
