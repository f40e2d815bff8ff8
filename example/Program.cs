// Starts the game: the example does Unity's part; the player's commands come one a line from standard input.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Game game = new Game();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "" || line.StartsWith("#")) continue;
            try
            {
                string output = game.Do(line);
                if (output != "") Console.WriteLine(output);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("cannot do \"" + line + "\": " + e.Message);
            }
        }
    }
}
