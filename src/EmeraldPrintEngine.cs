using System;

namespace NetAPI
{
	/// <summary>
	/// The device's print engine, which RFID_API creates with its power handling.
	/// </summary>
	public class EmeraldPrintEngine
	{
		public EmeraldPrintEngine()
		{
		}
	}
}
