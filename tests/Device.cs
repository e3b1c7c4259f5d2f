using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace NetAPI.Tests
{
	/// <summary>
	/// What the tests read off the device: its standard output, its power state and the display
	/// board's GPIO expander.
	/// </summary>
	static class Device
	{
		[DllImport("libc")]
		static extern int dup(int fd);
		[DllImport("libc")]
		static extern int dup2(int oldFd, int newFd);
		[DllImport("libc")]
		static extern int creat(string path, int mode);
		[DllImport("libc")]
		static extern int close(int fd);

		[DllImport("coredll.dll")]
		static extern int SetSystemPowerState(string name, int flags, int options);

		public const int POWER_STATE_ON = 0x00010000;
		public const int POWER_STATE_OFF = 0x00020000;
		public const int POWER_STATE_IDLE = 0x00100000;
		public const int POWER_STATE_SUSPEND = 0x00200000;
		public const int POWER_STATE_USERIDLE = 0x01000000;

		public const byte Expander = 0x21;
		public const byte PowerBits = 0xC0;

		/// <summary>
		/// Runs action and returns what it wrote to standard output, where the device's stand-in
		/// prints its labels.
		/// </summary>
		public static string Output(Action action)
		{
			string path = Path.GetTempFileName();
			int saved = dup(1);
			int file = creat(path, 420);
			dup2(file, 1);
			close(file);
			try
			{
				action();
			}
			finally
			{
				dup2(saved, 1);
				close(saved);
			}
			string text = File.ReadAllText(path);
			File.Delete(path);
			return text;
		}

		public static void SetPowerState(int flags)
		{
			SetSystemPowerState(null, flags, 0);
		}

		public static byte ExpanderRegister(byte register)
		{
			byte[] value = new byte[1];
			new LowLevelAPI().I2cRead(Expander, new byte[] { register }, ref value);
			return value[0];
		}

		/// <summary>
		/// Waits up to five seconds for what another thread does.
		/// </summary>
		public static bool WaitFor(Func<bool> condition)
		{
			for (int i = 0; i < 100 && !condition(); i++)
				Thread.Sleep(50);
			return condition();
		}
	}
}
