/*
 * Entry point that only turns on visual styles and GDI-based default text rendering, then returns
 * without opening a form.
 */
using System;
using System.Windows.Forms;

namespace EhastaksharCommon
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}
