// The Device's console: starts the app's launcher activity and reads commands from a script file
// (the first argument) or from standard input, one a line, printing the screen after each.
using System;
using System.IO;

namespace Device
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
            var engine = new DeviceEngine();
            Console.WriteLine(engine.Start());
            string line;
            while ((line = input.ReadLine()) != null)
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
                    continue;
                if (line.Trim() == "quit" || line.Trim() == "exit")
                    break;
                Console.WriteLine("> " + line.Trim());
                Console.WriteLine(engine.Execute(line));
            }
            return 0;
        }
    }
}
