/*
 * Runs the main form's message loop and asks the application to exit when an exception goes
 * unhandled anywhere in the app domain.
 */
using System;
using System.Runtime;
using System.Windows.Forms;
using System.Data.SQLite;

namespace MobiNote
{
    static class Program
    {
        [MTAThread]
        static void Main()
        {
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            try
            {
				// Blocks until the form closes; any exception thrown out of the loop is caught and
				// ignored, so Main just returns.
				Application.Run(new MainForm());
			}
            catch (Exception)
            {
            }
        }
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            Application.Exit();
        }
    }
}
