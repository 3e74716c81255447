// The start: loads the scene, prints the first screen, then takes one command a line until quit
// or the end of the input.
using System;

public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        GameHost Host = new GameHost();
        Console.WriteLine(GameHost.strHelp);
        Console.Write(Host.Print());

        string strLine;
        while ((strLine = Console.ReadLine()) != null && strLine.Trim() != "quit")
        {
            if (strLine.Trim().Length > 0)
                Console.Write(Host.Run(strLine));
        }
        Host.Quit();
    }
}
