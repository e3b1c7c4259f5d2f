using System;
using Xunit;

namespace NetAPI.Tests
{
	public class PrinterTests : IDisposable
	{
		PrinterAPI printer = new PrinterAPI();

		public PrinterTests()
		{
			new ResourcesAPI("Tests").LoadLNT("Label", "TextLines.lnt");
		}

		public void Dispose()
		{
			// ClearError runs first so that a failed call in one test does not leave Status set
			// for the next.
			printer.ClearError();
			printer.Dispose();
		}

		[Fact]
		public void PrintsALabelByAliasWithEveryOverload()
		{
			string[] fields = { "a", "b", "c", "d" };
			string output = Device.Output(() =>
			{
				// Each line gives the printer, the format, the copies after x, and then each field
				// in brackets. Overloads without a count print one copy.
				Assert.Equal(0, printer.Print("Label", "x", 7));
				Assert.Equal(0, printer.Print("Label", fields));
				// The bounds are inclusive: (1, 2) prints [b] [c] of a to d, and with a count of
				// 4, (2, 3) prints [c] [d].
				Assert.Equal(0, printer.Print("Label", fields, 1, 2));
				Assert.Equal(0, printer.Print(3, "Label", "x", 7));
				Assert.Equal(0, printer.Print(2, "Label", fields));
				Assert.Equal(0, printer.Print(4, "Label", fields, 2, 3));
				Assert.Equal(0, printer.PrintFile("TextLines.lnt", "x"));
				// A count given to PrintFile gives that many one-copy jobs, so 2 yields two x1
				// lines rather than one x2 line.
				Assert.Equal(0, printer.PrintFile(2, "TextLines.lnt", fields));
			});
			Assert.Equal(
				"Printer1: Label x1: [x] [7]\n" +
				"Printer1: Label x1: [a] [b] [c] [d]\n" +
				"Printer1: Label x1: [b] [c]\n" +
				"Printer1: Label x3: [x] [7]\n" +
				"Printer1: Label x2: [a] [b] [c] [d]\n" +
				"Printer1: Label x4: [c] [d]\n" +
				"Printer1: TextLines.lnt x1: [x]\n" +
				"Printer1: TextLines.lnt x1: [a] [b] [c] [d]\n" +
				"Printer1: TextLines.lnt x1: [a] [b] [c] [d]\n", output);
		}

		[Fact]
		public void NullDataAndBoundsOutsideTheArrayPrintNothing()
		{
			string[] fields = { "a", null, "c" };
			string output = Device.Output(() =>
			{
				// A null array, a null field, a range that includes the null, an end past the
				// array, or a start after the end all return -1 before anything is printed.
				Assert.Equal(-1, printer.Print("Label", (object[])null));
				Assert.Equal(-1, printer.Print("Label", "a", null));
				Assert.Equal(-1, printer.Print("Label", fields));
				Assert.Equal(-1, printer.Print(1, "Label", "a", null));
				Assert.Equal(-1, printer.Print(1, "Label", (string[])null));
				Assert.Equal(-1, printer.Print("Label", fields, 0, 1));
				Assert.Equal(-1, printer.Print("Label", fields, 2, 3));
				Assert.Equal(-1, printer.Print(1, "Label", fields, 2, 1));
				Assert.Equal(-1, printer.PrintFile("TextLines.lnt", "a", null));
				Assert.Equal(-1, printer.PrintFile(1, "TextLines.lnt", fields));
			});
			Assert.Equal("", output);

			// A null outside the bounds is not looked at.
			Assert.Equal("Printer1: Label x1: [c]\n", Device.Output(() => printer.Print("Label", fields, 2, 2)));
		}

		[Fact]
		public void AFailedCallIsExplainedAndSetsStatusUntilClearError()
		{
			ResourcesAPI resources = new ResourcesAPI("Tests");
			// An unknown alias gives a nonzero code that ResourcesAPI's GetErrorText can explain.
			int error = printer.Print("NoSuchAlias", "x");
			Assert.NotEqual(0, error);
			Assert.NotEqual("Failed to get error text.", resources.GetErrorText(error));
			Assert.NotEqual(0, printer.PrintFile("NoSuchFile.lnt", "x"));
			// Status stays nonzero after the failures until ClearError resets it.
			Assert.NotEqual(0, printer.Status);
			Assert.Equal(0, printer.ClearError());
			Assert.Equal(0, printer.Status);
		}

		[Fact]
		public void ParsesTpclAndZpl2Streams()
		{
			Assert.Equal(0, printer.Parse("TPCL", "{PC000;0100,0100,1,1,A,00,B|}"));
			Assert.Equal(0, printer.Parse("ZPL2", "^XA^FO50,50^FDHello^FS^XZ"));
			Assert.NotEqual(0, printer.Parse("PCL", "text"));
		}

		[Fact]
		public void HandlesTheMedia()
		{
			Assert.Equal(0, printer.Feed());
			Assert.Equal(0, printer.IndexToBlack());
			Assert.Equal(0, printer.Resync());
			Assert.Equal(0, printer.Calibrate(PrinterAPI.Sensors.DieCut));
			Assert.NotEqual(0, printer.Calibrate((PrinterAPI.Sensors)4));
			Assert.Equal(0, printer.BlackMark);
			// Current and OnDemandCurrent are only checked to fit in a byte.
			Assert.InRange(printer.Current, 0, 255);
			Assert.Equal(PrinterAPI.OnDemandStatus.Clear, printer.OnDemand);
			Assert.InRange(printer.OnDemandCurrent, 0, 255);
			Assert.Equal(0, printer.ShowLoadStock(false));
		}

		[Fact]
		public void AbortsResetsAndCountsThePrinters()
		{
			// The device reports two printers, and PrinterNum.Printer2 selects the second.
			Assert.Equal(2, printer.PrinterCount);
			Assert.Equal(0, printer.AbortError());
			Assert.Equal(0, printer.AbortPrintJobs());
			printer.Contrast = 5;
			Assert.Equal(0, printer.VirginReset());
			// VirginReset restores the defaults, so the contrast set just before no longer reads
			// 5.
			Assert.NotEqual(5, printer.Contrast);
		}

		[Fact]
		public void KeepsEachSetting()
		{
			printer.Contrast = 20;
			printer.PrintEnergy = PrinterAPI.Energy.High;
			printer.LabelSense = PrinterAPI.Sensors.BlackMark;
			printer.SupplyPosition = 3;
			printer.DispensePosition = 4;
			printer.PrintMargin = 5;
			printer.SupplyLength = 6;
			printer.WarnFieldOffTag = 1;
			Assert.Equal(20, printer.Contrast);
			Assert.Equal(PrinterAPI.Energy.High, printer.PrintEnergy);
			Assert.Equal(PrinterAPI.Sensors.BlackMark, printer.LabelSense);
			Assert.Equal(3, printer.SupplyPosition);
			Assert.Equal(4, printer.DispensePosition);
			Assert.Equal(5, printer.PrintMargin);
			Assert.Equal(6, printer.SupplyLength);
			Assert.Equal(1, printer.WarnFieldOffTag);
			// The reset keeps these settings from reaching later tests.
			printer.VirginReset();
		}

		[Fact]
		public void PrintsTheDiagnosticLabel()
		{
			string output = Device.Output(() => Assert.Equal(0, printer.PrintDiagnosticLabel(PrinterAPI.DiagnosticLabels.ParallelBarcode)));
			Assert.Equal("Printer1: diagnostic label ParallelBarcode\n", output);
		}

		[Fact]
		public void SecondPrinterWorksOnItsOwn()
		{
			using (PrinterAPI second = new PrinterAPI(PrinterAPI.PrinterNum.Printer2))
			{
				// A change to the second printer's contrast leaves the first printer's contrast as
				// it was.
				int contrast = printer.Contrast;
				second.Contrast = contrast + 1;
				Assert.Equal(contrast, printer.Contrast);
				Assert.Equal(contrast + 1, second.Contrast);

				Assert.Equal("Printer2: Label x1: [x]\n", Device.Output(() => second.Print("Label", "x")));
				second.Print("NoSuchAlias");
				// The second printer's failed print leaves the first printer's Status at 0.
				Assert.Equal(0, printer.Status);
				second.VirginReset();
			}
		}
	}
}
