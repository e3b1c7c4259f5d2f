/*
 * Wraps one native system object from API.dll in a disposable .NET class, exposing device modes,
 * battery readings, dialogs and power actions as properties and methods. The constructor creates
 * the native object and keeps its pointer, and every other member passes that pointer as the first
 * argument of a matching P/Invoke call, returning or casting the native result. Dispose, or the
 * finalizer if Dispose is never called, destroys the native object and zeroes the pointer. Any
 * call made after that passes a zero pointer to native code.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.WindowsCE.Forms;

namespace NetAPI
{
	public class SystemAPI : IDisposable
	{
		/// <summary>
		/// These numbers cross the native boundary as plain ints through the casts in TriggerMode.
		/// Changing a value changes what is sent and how a returned number is read.
		/// </summary>
		public enum TriggerModes
		{
			Scan = 1,
			Drop = 2,
			Forward = 3,
			Momentary = 4
		}

		public enum KeypadModes
		{
			Numeric = 0,
			UpperAlpha = 1,
			LowerAlpha = 2,
			Function = 3
		}

		public enum KeyModes
		{
			Keycode = 0,
			Mode1 = 1,
			Mode2 = 2
		}

		/// <summary>
		/// A cast from int never fails. A native result of 255 reads as Off, while a number with no
		/// named member, such as 3, becomes an unnamed ChargeModes value rather than an error.
		/// </summary>
		public enum ChargeModes	{ Low = 0x00, Ready = 0x01, Full = 0x02, Off = 0xFF } ;

		/// <summary>
		/// These key indexes are passed as nKey to CallGetKeyMode and CallSetKeyMode. One native
		/// get/set pair serves all three per-key properties.
		/// </summary>
		private const int LeftKey = 0;
		private const int CenterKey = 1;
		private const int RightKey = 2;

		/// <summary>
		/// This pointer comes from CreateSystemClass and is passed to every native call. Dispose
		/// resets it to IntPtr.Zero after destroying the object, so the object is destroyed at most
		/// once.
		/// </summary>
		private IntPtr m_pNativeObject;

		#region API imports
		/// <summary>
		/// Create and destroy bracket the native object's life. Every other import takes that
		/// object's pointer as its first argument.
		/// </summary>
		[DllImport("API.dll")]
		private static extern IntPtr CreateSystemClass();
		[DllImport("API.dll")]
		private static extern void DestroySystemClass(IntPtr papiSystem);

		[DllImport("API.dll")]
		private static extern int CallSetTriggerMode(IntPtr papiSystem, int nMode);
		[DllImport("API.dll")]
		private static extern int CallGetTriggerMode(IntPtr papiSystem);

		[DllImport("API.dll")]
		private static extern int CallSetKeypadMode(IntPtr papiSystem, int nMode);
		[DllImport("API.dll")]
		private static extern int CallSetKeyMode(IntPtr papiSystem, int nKey, int nMode);
		[DllImport("API.dll")]
		private static extern int CallGetKeyMode(IntPtr papiSystem, int nKey);

		[DllImport("API.dll")]
		private static extern int CallGetKeypadMode(IntPtr papiSystem);

		[DllImport("API.dll")]
		private static extern int CallSetLeftKeyMode(IntPtr papiSystem, int nMode);
		[DllImport("API.dll")]
		private static extern int CallGetLeftKeyMode(IntPtr papiSystem);

		[DllImport("API.dll")]
		private static extern int CallBatteryVoltage(IntPtr papiSystem);
		[DllImport("API.dll")]
		private static extern int CallBackupBatteryVoltage(IntPtr papiSystem);

		[DllImport("API.dll")]
		private static extern int CallBatteryLifePercent(IntPtr papiSystem);
		[DllImport("API.dll")]
		private static extern int CallBackupBatteryLifePercent(IntPtr papiSystem);

		[DllImport("API.dll")]
		private static extern int CallPrintingBatteryLifePercent(IntPtr papiSystem);

		[DllImport("API.dll")]
		private static extern bool CallPrintingHighEnergy(IntPtr papiSystem);

		[DllImport("API.dll")]
		private static extern int CallChargerState(IntPtr papiSystem);

		[DllImport("API.dll")]
		private static extern int CallShowAbout(IntPtr papiSystem, bool fModal);

		[DllImport("API.dll")]
		private static extern int CallShowBattery(IntPtr papiSystem);

		[DllImport("API.dll")]
		private static extern int CallRegisterApplicationVersion(IntPtr papiSystem, string strName, string strVersion);

		/// <summary>
		/// Only this import declares CharSet.Unicode, so strName is marshalled as UTF-16 here. The
		/// other string import uses the default character set.
		/// </summary>
		[DllImport("API.dll", CharSet = CharSet.Unicode)]
		private static extern int CallDeregisterApplicationVersion(IntPtr papiSystem, string strName);


		[DllImport("API.dll")]
		private static extern bool CallSysEnableSDCard(IntPtr papiSystem, bool fPersist);

		[DllImport("API.dll")]
		private static extern bool CallSysDisableSDCard(IntPtr papiSystem, bool fPersist);

		[DllImport("API.dll")]
		private static extern bool CallSysEnableRadio(IntPtr papiSystem, bool fPersist);

		[DllImport("API.dll")]
		private static extern bool CallSysDisableRadio(IntPtr papiSystem, bool fPersist);

		[DllImport("API.dll")]
		private static extern bool CallSysEnableUSBHost(IntPtr papiSystem, bool fPersist);

		[DllImport("API.dll")]
		private static extern bool CallSysDisableUSBHost(IntPtr papiSystem, bool fPersist);


		[DllImport("API.dll")]
		private static extern void CallSysSoftReset(IntPtr papiSystem);

		[DllImport("API.dll")]
		private static extern void CallSysHardReset(IntPtr papiSystem);

		[DllImport("API.dll")]
		private static extern void CallSysResetToBootloader(IntPtr papiSystem);

		[DllImport("API.dll")]
		private static extern void CallSysShutdown(IntPtr papiSystem);

		[DllImport("API.dll")]
		private static extern void CallSysSuspend(IntPtr papiSystem);

		[DllImport("API.dll")]
		private static extern bool CallSysSyncClocks(IntPtr papiSystem);
		#endregion

		/// <summary>
		/// The returned pointer is stored without a check. If creation yields zero, every member
		/// still passes zero to native code.
		/// </summary>
		public SystemAPI()
		{
			m_pNativeObject = CreateSystemClass();
		}

		public void Dispose()
		{
			Dispose(true);
		}
		/// <summary>
		/// The zero check means a second Dispose, or a finalizer running after Dispose, does
		/// nothing to the native object. SuppressFinalize runs only on the Dispose(true) path, so
		/// the finalizer is skipped later; the finalizer itself passes false.
		/// </summary>
		protected virtual void Dispose(bool bDisposing)
		{
			if (m_pNativeObject != IntPtr.Zero)
			{
				DestroySystemClass(m_pNativeObject);
				m_pNativeObject = IntPtr.Zero;
			}
			if (bDisposing)
			{
				System.GC.SuppressFinalize(this);
			}
		}

		/// <summary>
		/// This runs only if Dispose was never called, releasing native memory that the garbage
		/// collector does not track.
		/// </summary>
		~SystemAPI()
		{
			Dispose(false);
		}

		/// <summary>
		/// The int returned by the native setter is discarded. Reading the property back is the
		/// only way this class offers to see whether the mode took effect.
		/// </summary>
		public TriggerModes TriggerMode
		{
			get
			{
				return (TriggerModes)CallGetTriggerMode(m_pNativeObject);
			}
			set
			{
				CallSetTriggerMode(m_pNativeObject, (int)value);
			}
		}

		public KeypadModes KeypadMode
		{
			get
			{
				return (KeypadModes)CallGetKeypadMode(m_pNativeObject);
			}
			set
			{
				CallSetKeypadMode(m_pNativeObject, (int)value);
			}
		}

		/// <summary>
		/// This property uses the same native pair as CenterKeyMode and RightKeyMode. It differs
		/// only in passing the index LeftKey, which is 0.
		/// </summary>
		public KeyModes LeftKeyMode
		{
			get
			{
				return (KeyModes)CallGetKeyMode(m_pNativeObject, LeftKey);
			}
			set
			{
				CallSetKeyMode(m_pNativeObject, LeftKey, (int)value);
			}
		}

		public KeyModes CenterKeyMode
		{
			get
			{
				return (KeyModes)CallGetKeyMode(m_pNativeObject, CenterKey);
			}
			set
			{
				CallSetKeyMode(m_pNativeObject, CenterKey, (int)value);
			}
		}

		public KeyModes RightKeyMode
		{
			get
			{
				return (KeyModes)CallGetKeyMode(m_pNativeObject, RightKey);
			}
			set
			{
				CallSetKeyMode(m_pNativeObject, RightKey, (int)value);
			}
		}

		/// <summary>
		/// The native int is returned as is, with no unit conversion or range check. The same holds
		/// for the other battery readings below.
		/// </summary>
		public int BatteryVoltage
		{
			get
			{
				return CallBatteryVoltage(m_pNativeObject);
			}
		}

		public int BackupBatteryVoltage
		{
			get
			{
				return CallBackupBatteryVoltage(m_pNativeObject);
			}
		}

		public int BatteryLifePercent
		{
			get
			{
				return CallBatteryLifePercent(m_pNativeObject);
			}
		}

		public int BackupBatteryLifePercent
		{
			get
			{
				return CallBackupBatteryLifePercent(m_pNativeObject);
			}
		}

		public int PrintingBatteryLifePercent
		{
			get
			{
				return CallPrintingBatteryLifePercent(m_pNativeObject);
			}
		}

		/// <summary>
		/// The bool comes straight from the native call.
		/// </summary>
		public bool PrintingHighEnergy
		{
			get
			{
				return CallPrintingHighEnergy(m_pNativeObject);
			}
		}

		public ChargeModes ChargerState
		{
			get
			{
				return (ChargeModes)CallChargerState(m_pNativeObject);
			}
		}


		/// <summary>
		/// fModal is forwarded unchanged, and the native int is returned unchanged.
		/// </summary>
		public int ShowAbout(bool fModal)
		{
			return CallShowAbout(m_pNativeObject, fModal);
		}

		public int ShowBattery()
		{
			return CallShowBattery(m_pNativeObject);
		}

		/// <summary>
		/// Both strings are forwarded to native code with no null or empty check.
		/// </summary>
		public int RegisterApplicationVersion(string strName, string strVersion)
		{
			return CallRegisterApplicationVersion(m_pNativeObject, strName, strVersion);
		}

		public int DeregisterApplicationVersion(string strName)
		{
			return CallDeregisterApplicationVersion(m_pNativeObject, strName);
		}

		/// <summary>
		/// For each enable/disable pair, fPersist is passed straight through and the bool result
		/// comes back unchanged from native code.
		/// </summary>
		public bool SysEnableSDCard(bool fPersist)
		{
			return CallSysEnableSDCard(m_pNativeObject, fPersist);
		}

		public bool SysDisableSDCard(bool fPersist)
		{
			return CallSysDisableSDCard(m_pNativeObject, fPersist);
		}

		public bool SysEnableRadio(bool fPersist)
		{
			return CallSysEnableRadio(m_pNativeObject, fPersist);
		}

		public bool SysDisableRadio(bool fPersist)
		{
			return CallSysDisableRadio(m_pNativeObject, fPersist);
		}

		public bool SysEnableUSBHost(bool fPersist)
		{
			return CallSysEnableUSBHost(m_pNativeObject, fPersist);
		}

		public bool SysDisableUSBHost(bool fPersist)
		{
			return CallSysDisableUSBHost(m_pNativeObject, fPersist);
		}

		public void SysSoftReset()
		{
			CallSysSoftReset(m_pNativeObject);
		}

		/// <summary>
		/// Despite its name, this method calls the native hard reset entry. There is no separate
		/// restart import.
		/// </summary>
		public void SysRestart()
		{
			CallSysHardReset(m_pNativeObject);
		}

		/// <summary>
		/// Like the other power actions here, this returns nothing, so the caller gets no success
		/// or failure signal.
		/// </summary>
		public void SysResetToBootloader()
		{
			CallSysResetToBootloader(m_pNativeObject);
		}

		public void SysShutdown()
		{
			CallSysShutdown(m_pNativeObject);
		}

		public void SysSuspend()
		{
			CallSysSuspend(m_pNativeObject);
		}

		/// <summary>
		/// The native bool is returned as is.
		/// </summary>
		public bool SysSyncClocks()
		{
			return CallSysSyncClocks(m_pNativeObject);
		}

	} // public class SystemAPI
} // namespace NetAPI
