/*
 * Waits for the process whose id is the first argument to exit, polling every 100 ms, then starts
 * CHTEditor.exe from this executable's directory.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.IO;

namespace CHTRestart
{
    class Program
    {
        static void Main(string[] args)
        {
            // Without a process id, nothing is launched.
            if (args.Length == 0)
            {
                return;
            }

            // The separator is added below so the file name can be appended directly.
            string path = new FileInfo(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName).DirectoryName;
            if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                path += Path.DirectorySeparatorChar;
            }

            try
            {
                // GetProcessById throws ArgumentException when no process has that id, for example
                // because it has already exited, and the catch lets the launch go ahead.
                Process parent = Process.GetProcessById(int.Parse(args[0]));
                // WaitForExit returns at once under Mono for a process that is not our child.
                while (!parent.HasExited) System.Threading.Thread.Sleep(100);
            }
            catch (ArgumentException)
            {
            }

            ProcessStartInfo p = new ProcessStartInfo();
            p.FileName = path + "CHTEditor.exe";
            Process.Start(p);
        }
    }
}
