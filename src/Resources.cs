/*
 * Runs a resource smoke test: a ResourcesAPI made in a using block, so it is disposed even when
 * loading throws, loads TextLines.lnt under Alias, and the integer result is shown through the
 * caller's delegate.
 */
using System;

using NetAPI;

namespace NetAPI
{

	/// <summary>
	/// Summary description for Resources.
	/// </summary>
	
	public class Resources
	{
	
		public static void TestProc(MainTest.DisplayLineDelegate showLine)
		{
			bool delay = false;
			try
			{
				showLine("Creating a Resources object");
				using (ResourcesAPI R1 = new ResourcesAPI("NetAPI"))
				{
					if (delay)
						System.Threading.Thread.Sleep(500);
					showLine("Loading LNT");
					int result = R1.LoadLNT("Alias","TextLines.lnt");
					showLine(result.ToString());
				}
			}
			catch (Exception XX)
			{
				showLine("FAILURE:" + XX.Message);
			}
		}
		public Resources()
		{
		}
	}
}
