/*
 * Starts the virtualddc executable from this launcher's startup folder, unless a process with that
 * name is already running, and reports the outcome on the console. Main checks running processes,
 * Launch checks that the file exists, and RunCommand starts it hidden and prints its process id.
 * Exceptions are caught and their messages written instead of being thrown.
 */
using System;
using System.IO;
using System.Diagnostics;

namespace LaunchVirtualDDC
{
    class Program
    {
        static string AppName
        {
            get
            {
                return "virtualddc";
            }
        }

        static string AppFullName
        {
            get
            {
                // With a startup folder of C:\Tools this yields C:\Tools/virtualddc.exe.
                return System.Windows.Forms.Application.StartupPath + "/" + AppName + ".exe";
            }
        }

        static void RunCommand(string cmd, string para)
        {
            using (Process process = new Process())
            {
                ProcessStartInfo info = new ProcessStartInfo(cmd);
                info.Arguments = para;
                info.CreateNoWindow = true;
                // CreateNoWindow only takes effect when the shell is not used.
                info.UseShellExecute = false;
                info.RedirectStandardOutput = false;
                try
                {
                    process.StartInfo = info;
                    process.Start();
                    // The id is read before Close, which releases the handle without stopping the
                    // started program.
                    int id = process.Id;
                    process.Close();
                    Console.Write("Virtual DDC has launched!(" + id.ToString() + ")");
                }
                catch (Exception ex)
                {
                    Console.Write(ex.Message);
                }
            }
        }

        static void Launch()
        {
            if (!File.Exists(AppFullName))
            {
                Console.Write("NO Virtual DDC");
                return;
            }
            RunCommand(AppFullName, "");
        }

        static void Main(string[] args)
        {
            try
            {
                // GetProcessesByName expects the name without ".exe", which is why AppName is used
                // here rather than AppFullName.
                Process[] ps = Process.GetProcessesByName(AppName);
                if (!(ps == null || ps.Length <= 0))
                {
                    Console.Write("Virtual DDC already exists!");
                    return;
                }
                Launch();
            }
            catch (Exception ex)
            {
                Console.Write(ex.Message);
            }
        }
    }
}
