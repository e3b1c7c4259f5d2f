/*
 * Checks that Notifier calls back when one registry value under a test key changes, stays quiet
 * for other values, and stops after Dispose. Each test gets a fresh key, which its Dispose
 * deletes.
 */
using System;
using System.Threading;
using Microsoft.Win32;
using Xunit;

namespace NetAPI.Tests
{
	public class NotifierTests : IDisposable
	{
		const string SubKey = "Software\\NetAPITests";

		RegistryKey key = Registry.CurrentUser.CreateSubKey(SubKey);
		/// <summary>
		/// Changed through Interlocked, since the callback may come from another thread.
		/// </summary>
		int calls;

		public void Dispose()
		{
			key.Close();
			Registry.CurrentUser.DeleteSubKeyTree(SubKey);
		}

		void Set(string name, object value)
		{
			key.SetValue(name, value);
			key.Flush();
		}

		[Fact]
		public void CallsBackWhenTheWatchedValueChangesUntilDispose()
		{
			Notifier notifier = new Notifier(Registry.CurrentUser, SubKey, "Watched",
				delegate { Interlocked.Increment(ref calls); });
			try
			{
				Set("Other", 1);
				// Half a second gives a wrongly raised callback time to arrive before calls is
				// checked.
				Thread.Sleep(500);
				Assert.Equal(0, calls);

				Set("Watched", 1);
				Assert.True(Device.WaitFor(() => calls == 1));
			}
			finally
			{
				notifier.Dispose();
			}
			Set("Watched", 2);
			Thread.Sleep(500);
			Assert.Equal(1, calls);
		}
	}
}
