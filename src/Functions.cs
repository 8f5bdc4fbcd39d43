/*
 * Extension methods on Process that read and set its main window title through user32 calls and
 * read its command line through a WMI query on Win32_Process. SetProcessTitle calls GetText after
 * each attempt to check whether the new title is in place.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace GitElteraLibrary
{
    public static class Functions
    {
        [DllImport("user32.dll")]
        static extern int SetWindowText(IntPtr hWnd, string text);

        [DllImport("user32.dll")]
        static extern int GetWindowText(IntPtr hwnd, StringBuilder buffer, int len);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern int GetWindowTextLength(IntPtr hWnd);

        public static void SetProcessTitle(this Process process, string title)
        {
            if (string.IsNullOrEmpty(title))
                return;

            // Tries at most 11 times, i from 0 to 10, sleeping 100 ms after each attempt, so it
            // waits about 1.1 s at worst and stops as soon as the window text equals title.
            for (int i = 0; process.GetText() != title && (i <= 10); ++i)
            {
                SetWindowText(process.MainWindowHandle, title);
                Thread.Sleep(100);
            }
        }

        public static string GetText(this Process process)
        {
            // Adding one to the length leaves room for the terminating null that GetWindowText
            // writes within the capacity passed as its limit.
            StringBuilder builder = new StringBuilder(GetWindowTextLength(process.MainWindowHandle) + 1);
            GetWindowText(process.MainWindowHandle, builder, builder.Capacity);
            return builder.ToString();
        }
        public static string GetCommandLine(this Process process)
        {
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT CommandLine FROM Win32_Process WHERE ProcessId = " + process.Id))
            using (ManagementObjectCollection objects = searcher.Get())
            {
                // An empty result gives null from SingleOrDefault, and the null-conditional
                // operators then return null instead of throwing.
                return objects.Cast<ManagementBaseObject>().SingleOrDefault()?["CommandLine"]?.ToString();
            }
        }
    }
}
