/*
 * Drives the Attenuator and checks what it writes to the GPIO expander's output register, which
 * the test reads back over I2C.
 */
using Xunit;

namespace NetAPI.Tests
{
	public class AttenuatorTests
	{
		const byte Output = 1;
		const byte Configuration = 3;
		const byte Latch = 0x20;

		[Fact]
		public void DrivesPowerAndLevelThroughTheExpanderOutputs()
		{
			Attenuator attenuator = new Attenuator();
			attenuator.Init();
			// Init leaves both the output and configuration registers at zero.
			Assert.Equal(0, Device.ExpanderRegister(Output));
			Assert.Equal(0, Device.ExpanderRegister(Configuration));

			attenuator.SetAttenuatorPower(true);
			attenuator.SetRFIDModulePower(true);
			attenuator.SetAttenuationLevel(45);
			// Dropping module power turns 0xC9 into 0x49, and dropping attenuator power turns it
			// into 0x09. So 0x80 is the module bit, 0x40 the attenuator bit, and 0x09 the level
			// 45: here, and below, the expected level bits equal the level divided by five.
			Assert.Equal(0xC9, Device.ExpanderRegister(Output));
			Assert.Equal(45, attenuator.CurrentLevel);

			attenuator.SetRFIDModulePower(false);
			Assert.Equal(0x49, Device.ExpanderRegister(Output));
			attenuator.SetAttenuatorPower(false);
			Assert.Equal(0x09, Device.ExpanderRegister(Output));
		}

		[Fact]
		public void ClampsTheLevelAndLeavesTheLatchClear()
		{
			Attenuator attenuator = new Attenuator();
			attenuator.Init();

			attenuator.SetAttenuationLevel(-5);
			Assert.Equal(0, attenuator.CurrentLevel);
			Assert.Equal(0x00, Device.ExpanderRegister(Output));

			attenuator.SetAttenuationLevel(200);
			// Out-of-range levels clamp to 0 and 155, and 155 gives 0x1F, all five level bits.
			Assert.Equal(155, attenuator.CurrentLevel);
			Assert.Equal(0x1F, Device.ExpanderRegister(Output));

			attenuator.SetAttenuationLevel(40);
			Assert.Equal(0x08, Device.ExpanderRegister(Output));
			// Latch bit 0x20, just above the five level bits, stays clear.
			Assert.Equal(0, Device.ExpanderRegister(Output) & Latch);
		}
	}
}
