/*
 * Entry point: sets up Windows Forms rendering, initializes the main workspace window in
 * Development mode before showing it, and runs the message loop until it closes.
 */
using GitElteraLibrary.Forms;
using System;
using System.Windows.Forms;

namespace GitElteraLibrary
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            var mainWindow = new ManageWorkspace();
            mainWindow.Init(ElteraApplication.Development);
            Application.Run(mainWindow);
        }
    }
}
