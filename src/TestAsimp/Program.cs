/*
 * Enables visual styles and runs Form1 as the application's main window on an STA thread until it
 * closes.
 */
using System;
using System.Windows.Forms;

namespace TestAsimp
{
    static class Program
    {
        /// <summary>
        /// Hlavní vstupní bod aplikace.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
