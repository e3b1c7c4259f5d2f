using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using RFID.ThingMagic;
using RFID.ThingMagic.Gen2;
using Xunit;

namespace NetAPI.Tests
{
	public class RFIDTests : IDisposable
	{
		const string ConfigFolder = "\\windows";
		/// <summary>
		/// RFID_API reads its start settings from this file when constructed.
		/// </summary>
		const string ConfigFile = "\\windows\\RFIDConfig.txt";
		const byte Output = 1;

		/// <summary>
		/// Twelve bytes, the same size as the field's blank tags.
		/// </summary>
		static readonly byte[] Epc = { 0x30, 0x14, 0x25, 0x36, 0x47, 0x58, 0x69, 0x7A, 0x8B, 0x9C, 0xAD, 0xBE };

		/// <summary>
		/// Puts one blank tag back in the field, as the reader's stand-in starts with.
		/// </summary>
		public void Dispose()
		{
			SerialReader.Field = new List<FieldTag> { new FieldTag(new byte[12]) };
		}

		static int Param(RFID_API rfid, string key)
		{
			// The cast assumes the reader stored the value as an int.
			return (int)rfid.RFID_Reader.ParamGet(key);
		}

		[Fact]
		public void StartsWithTheDefaultsWithoutAConfigFile()
		{
			// Later tests rely on the file being absent; the config-file test deletes it when it
			// is done.
			Assert.False(File.Exists(ConfigFile));
			using (RFID_API rfid = new RFID_API())
			{
				Assert.Equal(40, rfid.Attenuation);
				// The defaults are attenuation 40, read power 1500 and write power 1700. 40 shows
				// as 0x08 beside both power bits.
				Assert.Equal(1500, Param(rfid, "/reader/radio/readPower"));
				Assert.Equal(1700, Param(rfid, "/reader/radio/writePower"));
				Assert.Equal(Reader.Region.NA, rfid.RFID_Reader.ParamGet("/reader/region/id"));
				Assert.Equal(Device.PowerBits | 0x08, Device.ExpanderRegister(Output));
			}
		}

		[Fact]
		public void StartsWithTheSetLineOfTheConfigFile()
		{
			// Records whether the folder is made here, so that only a folder this test created is
			// removed.
			bool created = !Directory.Exists(ConfigFolder);
			Directory.CreateDirectory(ConfigFolder);
			// Only the line ending in SET applies. It gives attenuation 30, written as 0x06, and
			// powers 12 and 18, which the reader gets as 1200 and 1800; the OFF line is skipped.
			File.WriteAllLines(ConfigFile, new[] { "x,30,12,18,SET", "x,50,20,25,OFF" });
			try
			{
				using (RFID_API rfid = new RFID_API())
				{
					Assert.Equal(30, rfid.Attenuation);
					Assert.Equal(1200, Param(rfid, "/reader/radio/readPower"));
					Assert.Equal(1800, Param(rfid, "/reader/radio/writePower"));
					Assert.Equal(Device.PowerBits | 0x06, Device.ExpanderRegister(Output));
				}

				// A start that fails on the file leaves the module unpowered and deaf to power events.
				File.WriteAllLines(ConfigFile, new[] { "x,thirty,12,18,SET" });
				// thirty is not a number, so construction throws.
				Assert.Throws<FormatException>(() => new RFID_API());
				Device.SetPowerState(Device.POWER_STATE_SUSPEND);
				Device.SetPowerState(Device.POWER_STATE_ON);
				Thread.Sleep(500);
				// The low bits still hold the 0x06 that the disposed object left, with no power
				// bits.
				Assert.Equal(0x06, Device.ExpanderRegister(Output));
			}
			finally
			{
				File.Delete(ConfigFile);
				if (created)
					Directory.Delete(ConfigFolder);
			}
		}

		[Fact]
		public void AppliesItsSettings()
		{
			using (RFID_API rfid = new RFID_API())
			{
				rfid.Attenuation = 1;
				Assert.Equal(1, rfid.Attenuation);
				rfid.Attenuation = 154;
				rfid.Attenuation = 0;
				rfid.Attenuation = 155;
				// The test expects writes of 0 and 155 made after 154 to leave the value at 154.
				Assert.Equal(154, rfid.Attenuation);

				rfid.ReadPower = 2000;
				rfid.WritePower = 2100;
				Assert.Equal(2000, Param(rfid, "/reader/radio/readPower"));
				Assert.Equal(2100, Param(rfid, "/reader/radio/writePower"));

				Password password = new Password(0x12345678);
				rfid.AccessPassword = password;
				// The object is kept as given, not copied.
				Assert.Same(password, rfid.AccessPassword);
			}
		}

		[Fact]
		public void EncodesTheTagInTheField()
		{
			using (RFID_API rfid = new RFID_API())
			{
				rfid.EncodeTag(Epc);
				// Reading the field back shows that its only tag now holds Epc.
				Assert.Equal(Epc, rfid.RFID_Reader.Read(250).Single().Epc);
			}
		}

		[Fact]
		public void EncodeTagFailsUnlessOneTagTakesTheEpc()
		{
			using (RFID_API rfid = new RFID_API())
			{
				// With no tag in the field the write fails. With two blank tags, EncodeTag refuses
				// to choose between them.
				SerialReader.Field.Clear();
				Assert.Throws<TagWriteFailedException>(() => rfid.EncodeTag(Epc));

				SerialReader.Field.Add(new FieldTag(new byte[12]));
				SerialReader.Field.Add(new FieldTag(new byte[12]));
				Assert.Throws<MultipleTagsException>(() => rfid.EncodeTag(Epc));

				// The read-back finds the old EPC, a shorter one that starts alike, or no tag.
				string output = Device.Output(() =>
				{
					// Each case has one tag: one that keeps a blank EPC, one that keeps only Epc's
					// first four bytes, and one that does not answer reads. The write is accepted
					// in each case, but verification fails.
					foreach (FieldTag tag in new[] { new FieldTag(new byte[12]) { KeepsEpc = true },
						new FieldTag(Epc.Take(4).ToArray()) { KeepsEpc = true }, new FieldTag(new byte[12]) { Silent = true } })
					{
						SerialReader.Field = new List<FieldTag> { tag };
						Assert.Throws<TagVerifyFailedException>(() => rfid.EncodeTag(Epc));
					}
				});
				// Each failed verification prints one Checkerboard diagnostic label on the first
				// printer.
				Assert.Equal(string.Concat(Enumerable.Repeat("Printer1: diagnostic label Checkerboard\n", 3)), output);
			}
		}

		[Fact]
		public void ExecutesATagOperationOnTheSelectedTag()
		{
			SerialReader.Field.Add(new FieldTag(Epc));
			using (RFID_API rfid = new RFID_API())
			{
				// The blank tag comes first in the field, but the filter picks the tag that holds
				// Epc, so ReadEpc returns Epc.
				Assert.Equal(Epc, rfid.ExecuteTagOp(new ReadEpc(), new TagData(Epc)));
			}
		}

		[Fact]
		public void PowersDownOnSuspendAndOffAndUpOnResume()
		{
			using (RFID_API rfid = new RFID_API())
			{
				try
				{
					Device.SetPowerState(Device.POWER_STATE_SUSPEND);
					// Suspend clears both power bits. The event arrives on PowerAPI's thread, so
					// the test waits for it.
					Assert.True(Device.WaitFor(() => (Device.ExpanderRegister(Output) & Device.PowerBits) == 0));
				}
				finally
				{
					// Runs in finally so that a failed wait still leaves the device on.
					Device.SetPowerState(Device.POWER_STATE_ON);
				}
				// Going from suspend to on raises Resume, which restores both power bits with the
				// level unchanged.
				Assert.True(Device.WaitFor(() => Device.ExpanderRegister(Output) == (Device.PowerBits | 0x08)));

				Device.SetPowerState(Device.POWER_STATE_OFF);
				Device.SetPowerState(Device.POWER_STATE_ON);
				// Off also cuts the power, but On after Off raises no Resume, so the power bits
				// stay clear.
				Assert.True(Device.WaitFor(() => Device.ExpanderRegister(Output) == 0x08));
			}
		}

		[Fact]
		public void DisposeDestroysTheReaderCutsThePowerAndStopsPowerEvents()
		{
			RFID_API rfid = new RFID_API();
			Reader reader = rfid.RFID_Reader;
			rfid.Dispose();
			// Dispose destroyed the reader, so a read through the kept reference finds it not
			// connected.
			Assert.Throws<InvalidOperationException>(() => reader.Read(250));
			Assert.Equal(0x08, Device.ExpanderRegister(Output));

			Device.SetPowerState(Device.POWER_STATE_SUSPEND);
			Device.SetPowerState(Device.POWER_STATE_ON);
			Thread.Sleep(500);
			// A suspend and resume after Dispose no longer restores power.
			Assert.Equal(0x08, Device.ExpanderRegister(Output));
		}
	}
}
