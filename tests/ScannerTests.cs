/*
 * Tests ScannerAPI against a scanner.txt file whose lines each hold a one-character code type, a
 * space and the code data. Each test gets its own ScannerAPI in a field. Settings saved on one
 * instance show up on any other, so Dispose resets them before the next test runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace NetAPI.Tests
{
	public class ScannerTests : IDisposable
	{
		ScannerAPI scanner = new ScannerAPI();

		public void Dispose()
		{
			// SetDefault runs before Dispose because saved settings outlive the instance; without
			// it, one test's changes would reach later tests.
			scanner.SetDefault();
			scanner.Dispose();
			// Removes the code file that ScansCodesIntoTheQueue writes.
			File.Delete("scanner.txt");
		}

		[Fact]
		public void ScansCodesIntoTheQueue()
		{
			File.WriteAllLines("scanner.txt", new[] { "A 12345", "B HELLO" });
			char type = '\0';
			scanner.Enable = false;
			// Start must return non-zero while Enable is false.
			Assert.NotEqual(0, scanner.Start());
			scanner.Enable = true;
			Assert.Equal(ScannerAPI.ScannerType.Symbol955, scanner.Type());
			scanner.DataReceiveMode = ScannerAPI.ReceiveMode.GetScannerData;
			Assert.Equal(ScannerAPI.ReceiveMode.GetScannerData, scanner.DataReceiveMode);

			Assert.Equal(0, scanner.Start());
			// A second Start while already started still returns 0. After Stop, the queue still
			// holds both codes.
			Assert.Equal(0, scanner.Start());
			Assert.Equal(0, scanner.Stop());
			// Codes come out in file order, with the type letter returned through the ref
			// argument; an empty queue then yields "".
			Assert.Equal("12345", scanner.GetScannerData(ref type));
			Assert.Equal('A', type);
			Assert.Equal("HELLO", scanner.GetScannerData(ref type));
			Assert.Equal('B', type);
			Assert.Equal("", scanner.GetScannerData(ref type));

			scanner.Enable = true;
			scanner.Start();
			// EmptyQueue drops the codes queued by this Start, so the following read gets "".
			Assert.Equal(0, scanner.EmptyQueue());
			Assert.Equal("", scanner.GetScannerData(ref type));
		}

		[Fact]
		public void KeepsTheGeneralSettings()
		{
			scanner.ScanMode = ScannerAPI.Mode.Continuous;
			scanner.Timeout = 500;
			scanner.PicklistMode = true;
			// The non-ASCII character checks that text settings survive being saved and read back.
			scanner.Preamble = "<é";
			scanner.Postamble = ">";
			Assert.Equal(0, scanner.ConfigComplete());

			// A fresh instance reads the values that ConfigComplete saved.
			ScannerAPI other = new ScannerAPI();
			Assert.Equal(ScannerAPI.Mode.Continuous, other.ScanMode);
			Assert.Equal(500, other.Timeout);
			Assert.True(other.PicklistMode);
			Assert.Equal("<é", other.Preamble);
			Assert.Equal(">", other.Postamble);

			// The reset is seen through the existing other instance without re-creating it.
			Assert.Equal(0, scanner.SetDefault());
			Assert.Equal(ScannerAPI.Mode.Momentary, other.ScanMode);
			Assert.False(other.PicklistMode);
		}

		[Fact]
		public void DisableAllTurnsEverySymbologyOff()
		{
			Assert.True(scanner.Code128Enable);
			Assert.Equal(0, scanner.DisableAll());
			Assert.False(scanner.Code128Enable);
			Assert.False(scanner.UPCEANEnableUPCA);
			Assert.False(scanner.GS1EnableExpanded);
			Assert.False(scanner.QRCodeEnableMicro);
			// DisableAll leaves length settings alone: I2of5Length1 still reads 14 afterwards.
			Assert.Equal(14, scanner.I2of5Length1);
		}

		/// <summary>
		/// Each property is set on a new ScannerAPI, whose cached struct is still zero, and every
		/// property is then read on another: only the one set may differ.
		/// </summary>
		[Fact]
		public void SettingOnePropertyChangesNoOther()
		{
			PropertyInfo[] properties = typeof(ScannerAPI).GetProperties()
				.Where(p => p.CanRead && p.CanWrite && (p.PropertyType == typeof(int) || p.PropertyType == typeof(bool)))
				.ToArray();
			// Counts the read-write int and bool properties, so adding or removing one means
			// updating 79.
			Assert.Equal(79, properties.Length);

			foreach (PropertyInfo property in properties)
			{
				// Snapshot of every property from a fresh instance, taken after the previous
				// loop's SetDefault.
				object[] before = properties.Select(p => p.GetValue(new ScannerAPI())).ToArray();
				// Each new value differs from the current one: a bool is flipped, and an int such
				// as 0 becomes 7.
				object changed = property.PropertyType == typeof(bool)
					? (object)!(bool)property.GetValue(scanner)
					: (int)property.GetValue(scanner) + 7;
				// The value is set on a throwaway instance and read on a third, so the check sees
				// only what was stored, not object state.
				property.SetValue(new ScannerAPI(), changed);

				ScannerAPI reader = new ScannerAPI();
				for (int i = 0; i < properties.Length; i++)
				{
					object expected = properties[i] == property ? changed : before[i];
					Assert.True(expected.Equals(properties[i].GetValue(reader)), property.Name + " changed " + properties[i].Name);
				}
				// Restores defaults so the next property's snapshot starts from the same values.
				scanner.SetDefault();
			}
		}
	}
}
