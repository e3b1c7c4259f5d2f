using System;
using System.Runtime.InteropServices;

namespace NetAPI
{
	/// <summary>
	/// I2C access to the devices on the device's bus. param[0] names the register, and value holds
	/// the bytes from that register on.
	/// </summary>
	public class LowLevelAPI
	{
		#region API imports
		[DllImport("API.dll")]
		private static extern bool CallI2cProbe(byte address);

		[DllImport("API.dll")]
		private static extern int CallI2cWrite(byte address, byte[] param, int nParamLength, byte[] value, int nValueLength);

		[DllImport("API.dll")]
		private static extern int CallI2cRead(byte address, byte[] param, int nParamLength, [Out] byte[] value, int nValueLength);
		#endregion

		public LowLevelAPI()
		{
		}

		public bool I2cProbe(byte address)
		{
			return CallI2cProbe(address);
		}

		public int I2cWrite(byte address, byte[] param, byte[] value)
		{
			return CallI2cWrite(address, param, param.Length, value, value.Length);
		}

		public int I2cRead(byte address, byte[] param, ref byte[] value)
		{
			return CallI2cRead(address, param, param.Length, value, value.Length);
		}
	}
}
