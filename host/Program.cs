using System;

namespace Host
{
    /// <summary>
    /// Plays the Unity player's part: starts the game, then runs one command a line from standard
    /// input until the input ends or the game quits.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Player.Start();
            string line;
            while (!Player.HasQuit && (line = Console.ReadLine()) != null)
            {
                Player.Execute(line);
            }
        }
    }
}
