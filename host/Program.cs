// The start of the game: `dotnet run --project host`, with one command a line on standard input
// (click, pick, down, drag, up, swipe, wait, show, quit; see README.md).
using System;

public static class Program
{
    public static void Main()
    {
        var session = new Session();
        string line;
        while (!session.Quit && (line = Console.ReadLine()) != null)
            session.Run(line);
        if (session.Quit)
            Console.WriteLine("(the game has quit)");
    }
}
