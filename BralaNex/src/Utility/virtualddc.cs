/*
 * Manages a virtualddc executable kept in a virtualddc folder beside the application: it checks
 * that the file exists and whether a process of that name is running, reads the port from ddc.ini,
 * kills running copies and starts a new one. Launch kills first and then starts the exe with no
 * window on a separate thread. Errors from these steps are stored in the shared message field,
 * which Launch returns; an empty result means no error was recorded by then.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
namespace BralaNex.Utility
{
    public static class virtualddc
    {
        static ProcessStartInfo pInfo;
        private static string myAppName { get { return "virtualddc";} }
        private static string AppFullName { get { return Application.StartupPath+ "/virtualddc/" + myAppName +".exe"; } }
        static string message = "";

        public static bool fileExist {
            get {
                        return File.Exists(AppFullName);
                 } }
        public static bool appExist {
            get {
                Process[]  pList = Process.GetProcessesByName(myAppName);
                  return ((pList != null) && (pList.Length > 0));

            } }
        /// <summary>
        /// Scans ddc.ini for the first line starting with PORT= whose remainder parses as a ushort.
        /// For example, PORT=1502 gives 1502, while PORT=abc or PORT=70000 fail to parse and the
        /// scan goes on. Without the file or such a line the result is 502.
        /// </summary>
        public static ushort Port { get {
                ushort  defaultPort = 502;
                string path = Application.StartupPath + "/virtualddc/ddc.ini";
                if(File.Exists(path))
                {
                    string[] lines = File.ReadAllLines(path);
                    for(int i = 0; i< lines.Length; i++)
                    {
                        if(lines[i].StartsWith("PORT="))
                        {
                            ushort parsed;
                            if(ushort.TryParse(lines[i].Substring("PORT=".Length), out parsed))
                            return parsed;
                        }
                    }
                }
                return defaultPort; } }

        public static void Kill()
        {
            try
            {
                Process[] pList = Process.GetProcessesByName(myAppName);
                if(pList != null)
                {
                    // Kills every process with that name; an exception stops the loop and its text
                    // goes into message.
                    for (int i = pList.Length - 1; i >= 0; i--) pList[i].Kill();
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
        }
        private static Process run = null;
        private static void RunThread()
        {
            try
            {
                run.StartInfo = pInfo;
                run.Start();
                // Close releases this Process object's resources; the started program keeps
                // running.
                run.Close();
            }
            catch (Exception e)
            {
                message = e.Message;
            }
        }
        private static void RunCommand(string cmd, string para)
        {
            run = new Process();
            pInfo = new ProcessStartInfo(cmd);
            pInfo.Arguments = para;
            pInfo.CreateNoWindow = true;
            pInfo.UseShellExecute = false;
            pInfo.RedirectStandardOutput = false;
            if (para != "")
            {
                pInfo.Arguments = para;
            }
            // The start happens on another thread, so Launch returns without waiting for RunThread
            // to finish.
            System.Threading.Thread thread = new System.Threading.Thread(RunThread);
            thread.Start();
        }
        public static string Launch()
        {
            message = "";
            Kill();
            // A non-empty message here means Kill failed, so no new copy is started.
            if (message != "") return message;
           
            if (!fileExist) return "NO Virtual DDC";

            RunCommand( AppFullName ,"");
            return message;
        }
    }
}
