using System;

/// <summary>
/// The start: boots the game at its title and runs one input command a line from standard input
/// until quit, the game quitting, or the end of the input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Host.Boot(null);
        string line;
        while ((line = Console.ReadLine()) != null && Host.Do(line))
        {
        }
    }
}
