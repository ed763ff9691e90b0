using System;
using System.Text;

/// <summary>
/// Starts the scene and plays it by typed commands, one a line; see Host.Help.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        Host host = new Host(args);
        Console.WriteLine(host.View());
        Console.WriteLine("Type help for the commands.");
        string line;
        while (!host.Quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(host.Do(line));
        }
        if (!host.Quit)
        {
            host.Do("quit");
        }
    }
}
