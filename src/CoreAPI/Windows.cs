/*
 * Declares coredll imports for window lookup, mouse capture and showing windows, plus a self-test.
 * The test creates a form with a fixed caption and gets its handle twice: by caption with
 * FindWindow, and by capture with GetCapture. It reports through the supplied line-display
 * delegate whether both handles are nonzero and equal.
 */
using System;
using System.Runtime.InteropServices;

namespace NetAPI.CoreAPI
{
    public class Windows
    {
        [DllImport("coredll.dll")]
        public static extern IntPtr GetCapture();

        [DllImport("CoreDll")]
        public static extern IntPtr FindWindow(string className, string WindowsName);

        [DllImport("CoreDll")]
        public static extern bool ShowWindow(IntPtr hwnd, int nCmdShow);

        public const int SW_HIDE = 0;
        public const int SW_SHOW = 5;
        public const int SW_SHOWNA = 8;
        public const int SW_SHOWNORMAL = 1;

        public static void TestProc(MainTest.DisplayLineDelegate showLine)
        {
            showLine("Creating invisible test form...");

            string windowText = "FindMeNowPlease";

            System.Windows.Forms.Form win = new System.Windows.Forms.Form();
            win.Text = windowText;

            IntPtr hwnd1 = FindWindow(null, windowText);
            showLine(string.Format("FindWindow: {0}", hwnd1));

            // Setting Capture makes the form the capture window, so GetCapture should return the
            // form's own handle. Capture is released right after.
            win.Capture = true;
            IntPtr hwnd2 = GetCapture();
            win.Capture = false;

            showLine(string.Format("GetCapture: {0}", hwnd2));

            if (hwnd1 == IntPtr.Zero || hwnd2 == IntPtr.Zero || hwnd1 != hwnd2)
            {
                showLine("FAILURE: Invalid HWND detected");
            }
            else
            {
                showLine("HWND values match");
            }

            showLine("Closing test form...");
            win.Close();
        }
    }
}
