/*
 * Runs a scanner smoke test and reports each step through the caller's display delegate: it
 * creates and enables a ScannerAPI, shows its type and settings, empties its queue, then restores
 * its defaults.
 */
using System;

using NetAPI;

namespace NetAPI
{
	
	/// <summary>
	/// Summary description for Scanner.
	/// </summary>
	
	public class Scanner : System.Object
	{

    public static void TestProc(MainTest.DisplayLineDelegate showLine)
    {
      // Setting this to true adds a 500 ms pause after each step except the queue emptying; while
      // false, every pause is skipped.
      bool delay = false;

      try
      {
        // Create the scanner object...
        showLine("Creating a Scanner object");
        ScannerAPI S1 = new ScannerAPI();
        if (delay)
          System.Threading.Thread.Sleep(500);

        // Enable it...
        showLine("Enabling the Scanner");
        S1.Enable = true;
        if (delay)
          System.Threading.Thread.Sleep(500);
				
        // Get info...
        showLine("Scanner Type is: " + S1.Type());
        if (delay)
          System.Threading.Thread.Sleep(500);
				
        showLine("Timeout: " + S1.Timeout);
        if (delay)
          System.Threading.Thread.Sleep(500);

        showLine("Aim Duration: " + S1.AimDuration);
        if (delay)
          System.Threading.Thread.Sleep(500);
				
        showLine("Linear Security: " + S1.LinearSecurity);
        if (delay)
          System.Threading.Thread.Sleep(500);
				
        showLine("BDirRedundancy: " + S1.BDirRedundancy);
        if (delay)
          System.Threading.Thread.Sleep(500);
				
        showLine("Scan mode is: " + S1.ScanMode);
        if (delay)
          System.Threading.Thread.Sleep(500);
				
        showLine("Emptying the queue");
        S1.EmptyQueue();
				
        showLine("Setting defaults...");
        S1.SetDefault();
        if (delay)
          System.Threading.Thread.Sleep(500);
				
        showLine("Test completed.");
      }
      catch (Exception XX)
      {
        // Any step that throws ends the test here, so the steps after it do not run and only its
        // message is shown.
        showLine("FAILURE:" + XX.Message);
      }
    }
	}
}
