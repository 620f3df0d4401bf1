using System;

/// <summary>
/// The player: starts the game on Home, then reads commands from stdin until quit or end of input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        player_host.start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0) continue;
            Console.WriteLine("> " + line);
            string result = player_host.run(line);
            if (result.Length > 0) Console.WriteLine(result);
            if (line == "quit") break;
        }
    }
}
