// The start: reads one command per line from stdin and plays the game as text. See README.md.
using System;

public static class Program
{
    public static void Main()
    {
        Game game = new Game("playerprefs.txt", 0, Console.WriteLine);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!game.Run(line)) return;
        }
        game.Run("quit");
    }
}
