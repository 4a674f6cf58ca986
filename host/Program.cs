using System;
using System.IO;

namespace Host
{
    public static class Program
    {
        /// <summary>dotnet run --project host -- [SCRIPT]: starts Main, then runs SCRIPT's lines (or standard input's).</summary>
        public static int Main(string[] args)
        {
            TextReader script = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
            using (GameHost host = new GameHost())
            {
                host.Start();
                string line;
                while ((line = script.ReadLine()) != null)
                {
                    try
                    {
                        if (!host.Run(line)) Console.Error.WriteLine("unknown line: " + line);
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine(line + ": " + e.Message);
                    }
                }
                // the server stand-in prints what the client sent last before it stops
                while (host.server.WaitForLines(host.server.lines.Length + 1, 100)) { }
            }
            return 0;
        }
    }
}
