/*
 * Enables visual styles and runs MakeLang as the main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace Language
{
    static class Program
    {
        /// <summary>
        /// 應用程式的主要進入點。
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Application.Run(new MakeLang());
        }
    }
}
