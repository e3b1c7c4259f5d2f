/*
 * Tests SystemAPI's trigger and key modes, power readings, application-version registry,
 * peripheral switches and device-control calls, with a new instance for each test. Device.Output
 * captures the text written by the calls it wraps, and several tests check that text.
 */
using System;
using Xunit;

namespace NetAPI.Tests
{
	public class SystemTests : IDisposable
	{
		SystemAPI system = new SystemAPI();

		public void Dispose()
		{
			system.Dispose();
		}

		[Fact]
		public void KeepsTheKeyAndTriggerModes()
		{
			system.TriggerMode = SystemAPI.TriggerModes.Momentary;
			system.KeypadMode = SystemAPI.KeypadModes.Function;
			system.LeftKeyMode = SystemAPI.KeyModes.Mode1;
			system.CenterKeyMode = SystemAPI.KeyModes.Mode2;
			system.RightKeyMode = SystemAPI.KeyModes.Keycode;
			Assert.Equal(SystemAPI.TriggerModes.Momentary, system.TriggerMode);
			Assert.Equal(SystemAPI.KeypadModes.Function, system.KeypadMode);
			Assert.Equal(SystemAPI.KeyModes.Mode1, system.LeftKeyMode);
			Assert.Equal(SystemAPI.KeyModes.Mode2, system.CenterKeyMode);
			Assert.Equal(SystemAPI.KeyModes.Keycode, system.RightKeyMode);
		}

		[Fact]
		public void ReadsThePower()
		{
			Assert.True(system.BatteryVoltage > 0);
			Assert.True(system.BackupBatteryVoltage > 0);
			Assert.InRange(system.BatteryLifePercent, 0, 100);
			Assert.InRange(system.BackupBatteryLifePercent, 0, 100);
			// The printing battery percentage may not exceed the main battery percentage.
			Assert.InRange(system.PrintingBatteryLifePercent, 0, system.BatteryLifePercent);
			Assert.True(system.PrintingHighEnergy);
			Assert.Equal(SystemAPI.ChargeModes.Off, system.ChargerState);
			string output = Device.Output(() =>
			{
				Assert.Equal(0, system.ShowBattery());
				Assert.Equal(0, system.ShowAbout(true));
			});
			// ShowBattery must print the same percentage that BatteryLifePercent reports.
			Assert.Contains("battery " + system.BatteryLifePercent + "%", output);
		}

		[Fact]
		public void RegistersApplicationVersions()
		{
			Assert.Equal(0, system.RegisterApplicationVersion("Tests", "1.2"));
			Assert.Contains("[Tests 1.2]", Device.Output(() => system.ShowAbout(false)));
			Assert.Equal(0, system.DeregisterApplicationVersion("Tests"));
			// Deregistering a name that is already gone returns non-zero.
			Assert.NotEqual(0, system.DeregisterApplicationVersion("Tests"));
			// Matching only the "[Tests" prefix catches the entry under any version.
			Assert.DoesNotContain("[Tests", Device.Output(() => system.ShowAbout(false)));
		}

		[Fact]
		public void EnablesAndDisablesPeripherals()
		{
			// The disable and enable calls take false and true respectively, and each is expected
			// to return true.
			Assert.True(system.SysDisableSDCard(false));
			Assert.True(system.SysEnableSDCard(true));
			Assert.True(system.SysDisableRadio(false));
			Assert.True(system.SysEnableRadio(true));
			Assert.True(system.SysDisableUSBHost(false));
			Assert.True(system.SysEnableUSBHost(true));
		}

		[Fact]
		public void ControlsTheDevice()
		{
			// Each control call writes one line, in call order, so changing the order breaks the
			// exact comparison below.
			string output = Device.Output(() =>
			{
				system.SysSoftReset();
				system.SysRestart();
				system.SysResetToBootloader();
				system.SysShutdown();
				system.SysSuspend();
				Assert.True(system.SysSyncClocks());
			});
			Assert.Equal("System: soft reset\nSystem: hard reset\nSystem: reset to bootloader\nSystem: shutdown\n" +
				"System: suspend\nSystem: clocks synchronized\n", output);
		}
	}
}
