using System;
using System.Runtime.InteropServices;


namespace NetAPI
{
	/// <summary>
	/// Entry point to printer functions, providing support for one or two printers.
	/// </summary>
	public class PrinterAPI : IDisposable
	{
		/// <summary>
		/// Returns the native printer object that every other import here takes as its first
		/// argument. The default constructor uses it, which selects Printer1.
		/// </summary>
		[DllImport("API.dll", EntryPoint="CreatePrinterClass", CharSet=CharSet.Ansi)]
		static extern IntPtr CreatePrinterClass();
		/// <summary>
		/// The enum crosses as its integer value, so Printer1 is sent as 0 and Printer2 as 1.
		/// </summary>
		[DllImport("API.dll", EntryPoint="CreatePrinterClazz", CharSet=CharSet.Ansi)]
		static extern IntPtr CreatePrinterClazz(PrinterAPI.PrinterNum ePrinterNum);
		[DllImport("API.dll", EntryPoint="DestroyPrinterClass", CharSet=CharSet.Ansi)]
		static extern void DestroyPrinterClass(IntPtr papiPrinter);

		/// <summary>
		/// The native side receives these values as plain integers. Reordering or inserting members
		/// would change which printer a caller selects.
		/// </summary>
		public enum PrinterNum { Printer1, Printer2 };

		/// <summary>
		/// The handle owned by this instance. It is zero before creation and after Dispose. The
		/// wrapper members pass it to the native calls without checking it.
		/// </summary>
		private IntPtr m_pNativeObject = IntPtr.Zero;

		/// <summary>
		/// Unlike most imports here, this one sets no CharSet, so strAlias uses the platform
		/// default, while the array elements are always sent as wide strings. nArrayLength must
		/// match the array sent, and every Print overload passes that array's own Length.
		/// </summary>
		[DllImport("API.dll", EntryPoint="CallPrintByOrderedArray")]
		static extern int CallPrintByOrderedArray(IntPtr papiPrinter, string strAlias, int nQuantity, int nArrayLength,
			[In,Out, MarshalAs(UnmanagedType.LPArray, ArraySubType=UnmanagedType.LPWStr)] string[] awzData);
		/// <summary>
		/// Uses the same ordered-array contract as CallPrintByOrderedArray, but it takes a file
		/// path and has no quantity argument.
		/// </summary>
		[DllImport("API.dll", EntryPoint="CallPrintFileByOrderedArray")]
		static extern int CallPrintFileByOrderedArray(IntPtr papiPrinter, string strPath, int nArrayLength,
			[In,Out, MarshalAs(UnmanagedType.LPArray, ArraySubType=UnmanagedType.LPWStr)] string[] awzData);

		[DllImport("API.dll", EntryPoint="CallParse", CharSet=CharSet.Ansi)]
		static extern int CallParse(IntPtr papiPrinter, string strLanguage, string strData);
		[DllImport("API.dll", EntryPoint="CallFeed", CharSet=CharSet.Ansi)]
		static extern int CallFeed(IntPtr papiPrinter);
		[DllImport("API.dll", EntryPoint="CallIndexToBlack", CharSet=CharSet.Ansi)]
		static extern int CallIndexToBlack(IntPtr papiPrinter);
		[DllImport("API.dll", EntryPoint="CallResync", CharSet=CharSet.Ansi)]
		static extern int CallResync(IntPtr papiPrinter);
		[DllImport("API.dll", EntryPoint="CallCalibrate", CharSet=CharSet.Ansi)]
		static extern int CallCalibrate(IntPtr papiPrinter, int nSensor);
		[DllImport("API.dll", EntryPoint="CallClearError", CharSet=CharSet.Ansi)]
		static extern int CallClearError(IntPtr papiPrinter);
		[DllImport("API.dll", EntryPoint="CallAbortError", CharSet=CharSet.Ansi)]
		static extern int CallAbortError(IntPtr papiPrinter);
		[DllImport("API.dll", EntryPoint="CallVirginReset", CharSet=CharSet.Ansi)]
		static extern int CallVirginReset(IntPtr papiPrinter);
		[DllImport("API.dll", EntryPoint="CallAbortPrintJobs", CharSet=CharSet.Ansi)]
		static extern int CallAbortPrintJobs(IntPtr papiPrinter);
		[DllImport("API.dll", EntryPoint="CallBlackMark", CharSet=CharSet.Ansi)]
		static extern int CallBlackMark(IntPtr papiPrinter);
		[DllImport("API.dll", EntryPoint="CallCurrentRead", CharSet=CharSet.Ansi)]
		static extern int CallCurrentRead(IntPtr papiPrinter);
		[DllImport("API.dll", EntryPoint="CallOnDemand", CharSet=CharSet.Ansi)]
		static extern int CallOnDemand(IntPtr papiPrinter);
		[DllImport("API.dll", EntryPoint="CallOnDemandCurrent", CharSet=CharSet.Ansi)]
		static extern int CallOnDemandCurrent(IntPtr papiPrinter);
		[DllImport("API.dll", EntryPoint="CallGetStatus", CharSet=CharSet.Ansi)]
		static extern int CallGetStatus(IntPtr papiPrinter);
		[DllImport("API.dll", EntryPoint="CallGetPrinterCount", CharSet=CharSet.Ansi)]
		static extern int CallGetPrinterCount(IntPtr papiPrinter);
		[DllImport("API.dll", EntryPoint="CallGetContrast", CharSet=CharSet.Ansi)]
		static extern int CallGetContrast(IntPtr papiPrinter);
		[DllImport("API.dll", EntryPoint="CallSetContrast", CharSet=CharSet.Ansi)]
		static extern int CallSetContrast(IntPtr papiPrinter, int nLevel);
		[DllImport("API.dll", EntryPoint="CallGetEnergy", CharSet=CharSet.Ansi)]
		static extern int CallGetEnergy(IntPtr papiPrinter);
		[DllImport("API.dll", EntryPoint="CallSetEnergy", CharSet=CharSet.Ansi)]
		static extern int CallSetEnergy(IntPtr papiPrinter, int nSetting);
		[DllImport("API.dll", EntryPoint="CallGetLabelSense", CharSet=CharSet.Ansi)]
		static extern int CallGetLabelSense(IntPtr papiPrinter);
		[DllImport("API.dll", EntryPoint="CallSetLabelSense", CharSet=CharSet.Ansi)]
		static extern int CallSetLabelSense(IntPtr papiPrinter, int nSensor);
		[DllImport("API.dll", EntryPoint="CallGetSupplyPosition", CharSet=CharSet.Ansi)]
		static extern int CallGetSupplyPosition(IntPtr papiPrinter);
		[DllImport("API.dll", EntryPoint="CallSetSupplyPosition", CharSet=CharSet.Ansi)]
		static extern int CallSetSupplyPosition(IntPtr papiPrinter, int nPosition);
		[DllImport("API.dll", EntryPoint="CallGetDispensePosition", CharSet=CharSet.Ansi)]
		static extern int CallGetDispensePosition(IntPtr papiPrinter);
		[DllImport("API.dll", EntryPoint="CallSetDispensePosition", CharSet=CharSet.Ansi)]
		static extern int CallSetDispensePosition(IntPtr papiPrinter, int nOverfeed);
		[DllImport("API.dll", EntryPoint="CallGetPrintMargin", CharSet=CharSet.Ansi)]
		static extern int CallGetPrintMargin(IntPtr papiPrinter);
		[DllImport("API.dll", EntryPoint="CallSetPrintMargin", CharSet=CharSet.Ansi)]
		static extern int CallSetPrintMargin(IntPtr papiPrinter, int nSetting);
		[DllImport("API.dll", EntryPoint="CallGetSupplyLength", CharSet=CharSet.Ansi)]
		static extern int CallGetSupplyLength(IntPtr papiPrinter);
		[DllImport("API.dll", EntryPoint="CallSetSupplyLength", CharSet=CharSet.Ansi)]
		static extern int CallSetSupplyLength(IntPtr papiPrinter, int nSetting);
		[DllImport("API.dll", EntryPoint="CallGetWarnFieldOffTag", CharSet=CharSet.Ansi)]
		static extern int CallGetWarnFieldOffTag(IntPtr papiPrinter);
		[DllImport("API.dll", EntryPoint="CallSetWarnFieldOffTag", CharSet=CharSet.Ansi)]
		static extern int CallSetWarnFieldOffTag(IntPtr papiPrinter, int nSetting);
		/// <summary>
		/// A C# bool is marshalled by default as a four-byte Win32 BOOL.
		/// </summary>
		[DllImport("API.dll", EntryPoint="CallShowLoadStock", CharSet=CharSet.Ansi)]
		static extern int CallShowLoadStock(IntPtr papiPrinter, bool fModal);

		/// <summary>
		/// Creates an instance of printer API, defaulting to the use of Printer1.
		/// </summary>	
		public PrinterAPI()
		{
			// The returned handle is stored as is. Dispose releases it only when it is non-zero.
			m_pNativeObject = CreatePrinterClass();
		}

		/// <summary>
		/// Creates an instance of printer API that uses the specified printer.
		/// </summary>
		/// <param name="ePrinterNum">Which printer to use.</param>
		public PrinterAPI(PrinterNum ePrinterNum)
		{
			m_pNativeObject = CreatePrinterClazz(ePrinterNum);
		}

		/// <summary>
		/// Destroys the printer API native object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// The native object is unmanaged, so both the Dispose and finalizer paths release it.
		/// bDisposing only decides whether finalization is suppressed.
		/// </summary>
		protected virtual void Dispose(bool bDisposing)
		{
			if (m_pNativeObject != IntPtr.Zero)
			{
				PrinterAPI.DestroyPrinterClass(m_pNativeObject);
				// Zeroing the handle makes a second Dispose, or a later finalizer run, skip
				// DestroyPrinterClass instead of destroying the same object twice.
				m_pNativeObject = IntPtr.Zero;
			}
			// Suppression happens only on an explicit Dispose, because the finalizer path is
			// already finalizing.
			if (bDisposing)
				GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Destroys the printer API native object.
		/// </summary>
		~PrinterAPI()
		{
			// This runs only when Dispose was never called. The native object is then destroyed on
			// the finalizer thread at a time the GC chooses.
			Dispose(false);
		}

		/// <summary>
		/// Recognize and parse ZPL/TPCL data as specified.
		/// </summary>
		/// <param name="strLanguage">The language of the data stream - TPCL or ZPL2.</param>
		/// <param name="strData">The data stream to parse - TPCL alias calls or ZPL</param>
		/// <returns>Success or Failure</returns>
		public int Parse(string strLanguage, string strData)
		{
			return PrinterAPI.CallParse(m_pNativeObject, strLanguage, strData);
		}

		/// <summary>
		/// Feed the printer engine.
		/// </summary>
		/// <returns>Success or Failure</returns>
		public int Feed()
		{
			return PrinterAPI.CallFeed(m_pNativeObject);
		}

		/// <summary>
		/// Indexes to the first black mark.
		/// </summary>
		/// <returns>Success or Failure</returns>
		public int IndexToBlack()
		{
			return PrinterAPI.CallIndexToBlack(m_pNativeObject);
		}

		/// <summary>
		/// Resync the label gap for die-cut and on demand presser media.
		/// </summary>
		/// <returns>Success or Failure</returns>
		public int Resync()
		{
			return PrinterAPI.CallResync(m_pNativeObject);
		}

		/// <summary>
		/// Calibrate the media sensors. Calibration should be refreshed after any adjustment is made to stock guides, manipulation of stock, or changes in environment (temperature, humidity).
		/// </summary>
		/// <param name="sensor">Which sensor(s) to calibrate.</param>
		/// <returns>Success or Failure</returns>
		public int Calibrate(PrinterAPI.Sensors sensor)
		{
			// The native code receives the raw Sensors value: None 1, BlackMark 2, OnDemand 3,
			// DieCut 5.
			return PrinterAPI.CallCalibrate(m_pNativeObject, (int)sensor);
		}

		/// <summary>
		/// Clears all interrupt errors, with one exception: the ERROR_OUT_OF_MEMORY error is not cleared.
		/// </summary>
		/// <returns>Success or Failure</returns>
		public int ClearError()
		{
			return PrinterAPI.CallClearError(m_pNativeObject);
		}

		/// <summary>
		/// Aborts any pause event which is currently active.
		/// </summary>
		/// <returns>Success or Failure</returns>
		public int AbortError()
		{
			return PrinterAPI.CallAbortError(m_pNativeObject);
		}

		/// <summary>
		/// Invokes a hard power-reset to the printer.
		/// </summary>
		/// <returns>Success or Failure</returns>
		public int VirginReset()
		{
			return PrinterAPI.CallVirginReset(m_pNativeObject);
		}

		/// <summary>
		/// Cancels the processing of any unstarted print jobs in the queue.
		/// </summary>
		/// <returns>Success or Failure</returns>
		public int AbortPrintJobs()
		{
			return PrinterAPI.CallAbortPrintJobs(m_pNativeObject);
		}

		/// <summary>
		/// Warning: this function cannot be called by separate user with separate API instance, only use one instance for API.
		/// Initiates sensor adjustment, eventually resulting in calibration of the black mark sensor (blocking) or re-calibration of the label gap sensor (non-blocking, within operational limits).
		/// Use after selecting sensor type and before feeding a blank label.
		/// This function assumes a flat background such as the platen roller.
		/// </summary>
		/// <returns>Success or Failure</returns>
		public int BlackMark
		{
			// Every read of this property calls the native function. Inspecting it, for example in
			// a debugger watch, starts sensor adjustment.
			get { return PrinterAPI.CallBlackMark(m_pNativeObject); }
		}

		/// <summary>
		/// Warning: this function cannot be called by separate user with separate API instance, only use one instance for API.
		/// Initiates a light sample for gap detection.
		/// The sample is taken using the label backing, on the assumption that there is minimal or no presence of a label.
		/// Use prior to feeding a blank label.
		/// The most recent sensor is always calibrated.
		/// </summary>
		/// <returns>The new light level, 0-255.</returns>
		public int Current
		{
			// Every read takes a new light sample, so two reads in a row sample twice.
			get { return PrinterAPI.CallCurrentRead(m_pNativeObject); }
		}

		/// <summary>
		/// Determines if an on demand presser mechanism is connected to the printer.
		/// NOTE that this function will return ONDEMAND_BUSY if it can't acquire the "on demand" mutex within 100ms.
		/// </summary>
		/// <returns>Enumerated status.</returns>
		public PrinterAPI.OnDemandStatus OnDemand
		{
			// The native integer is cast directly. A code outside 0, 1, 2 and 255 comes back as an
			// undefined OnDemandStatus value rather than an error.
			get { return (PrinterAPI.OnDemandStatus)PrinterAPI.CallOnDemand(m_pNativeObject); }
		}

		/// <summary>
		/// Returns the new current light level after the application of drift compensation.
		/// </summary>
		/// <returns>The new current light level.</returns>
		public int OnDemandCurrent
		{
			get { return PrinterAPI.CallOnDemandCurrent(m_pNativeObject); }
		}

		/// <summary>
		/// Returns the 32-bit code indicating current errors present in the printer.
		/// </summary>
		/// <returns>The 32-bit error code.</returns>
		public int Status
		{
			// The value is a bit mask of the current errors, so test it bit by bit rather than
			// comparing it to one code.
			get { return PrinterAPI.CallGetStatus(m_pNativeObject); }
		}

		/// <summary>
		/// Reports the number of printers which are present.
		/// </summary>
		/// <returns>Total number of printers connected.</returns>
		public int PrinterCount
		{
			get { return PrinterAPI.CallGetPrinterCount(m_pNativeObject); }
		}

		/// <summary>
		/// Get/sets the print contrast level. 
		/// The value must be within the range 0 to 31.
		/// </summary>
		public int Contrast
		{
			get{ return PrinterAPI.CallGetContrast(m_pNativeObject); }
			// The value is passed on as given, with no 0-31 check here, and the native result is
			// not returned. Read Contrast back to see what the printer kept.
			set{ PrinterAPI.CallSetContrast(m_pNativeObject, value); }
		}

		/// <summary>
		/// Gets/sets the printer energy level.
		/// </summary>
		public PrinterAPI.Energy PrintEnergy
		{
			// Standard crosses as 0 and High as 1.
			get{ return (PrinterAPI.Energy)PrinterAPI.CallGetEnergy(m_pNativeObject); }
			set{ PrinterAPI.CallSetEnergy(m_pNativeObject, (int)value); }
		}

		/// <summary>
		/// Selects the sensor used to aid in correct label gap positioning.
		/// </summary>
		public PrinterAPI.Sensors LabelSense
		{
			// A native code that has no Sensors member, such as 4, comes back as an undefined enum
			// value.
			get{ return (PrinterAPI.Sensors)PrinterAPI.CallGetLabelSense(m_pNativeObject); }
			set{ PrinterAPI.CallSetLabelSense(m_pNativeObject, (int)value); }
		}

		/// <summary>
		/// Get/sets the current stock supply roll position in inches. 
		/// The position is added to a compensating offset determined by the trip point of the supply sensor to get an effective run length for the supply roll.
		/// An accurate stock position setting is critical for good print quality during the initial printing of labels due to synchronization with the label gap sensor.
		/// This setting will expire with the expiration of the transfer token if observed.
		/// </summary>
		public int SupplyPosition
		{
			get{ return PrinterAPI.CallGetSupplyPosition(m_pNativeObject); }
			set{ PrinterAPI.CallSetSupplyPosition(m_pNativeObject, value); }
		}

		/// <summary>
		/// Use when the printer has an attached present sensor, such as one provided in an Integrated Stripper Applicator. 
		/// Sets the present sensor configuration for immediate removal of the last printed label when print continues beyond the last label index/table entry.
		/// This immediate removal reduces the label present wait time by assisting unpeeling of the final label ready by avoiding a forward feed after print.
		/// If the stock position buffer token is in use, the present sensor setting will reside with the token until the stock position buffer timer expires.
		/// </summary>
		public int DispensePosition
		{
			get{ return PrinterAPI.CallGetDispensePosition(m_pNativeObject); }
			set{ PrinterAPI.CallSetDispensePosition(m_pNativeObject, value); }
		}

		/// <summary>
		/// Warning: this function should not be used directly by most applications!
		/// Configures the system method to pre-feed the first label when using the ZBI2 interpreter.
		/// Write value before print if OAL output is not required.
		/// </summary>
		public int PrintMargin
		{
			get{ return PrinterAPI.CallGetPrintMargin(m_pNativeObject); }
			set{ PrinterAPI.CallSetPrintMargin(m_pNativeObject, value); }
		}

		/// <summary>
		/// This function corrects the system's internal 'Done' interrupt with respect to known backup due to media format and feed method.
		/// Correct feed distances for media are determined during calibration and require no individual awareness on the part of the application.
		/// Recalibrate sensors if a significant stock supply length adjustment is reported.
		/// Update the user with the new 'Done' tolerance limits.
		/// </summary>
		public int SupplyLength
		{
			get{ return PrinterAPI.CallGetSupplyLength(m_pNativeObject); }
			set{ PrinterAPI.CallSetSupplyLength(m_pNativeObject, value); }
		}

		/// <summary>
		/// Configures the firmware to vocally notify of the FORM_NOT_SET_UP error condition.
		/// Default is off.
		/// </summary>
		public int WarnFieldOffTag
		{
			get{ return PrinterAPI.CallGetWarnFieldOffTag(m_pNativeObject); }
			set{ PrinterAPI.CallSetWarnFieldOffTag(m_pNativeObject, value); }
		}

		/// <summary>
		/// Feeds the stock sensor moments past the label gap when the stock sensor can no longer see consecutive labels.
		/// </summary>
		/// <param name="fModal">Modal or non-modal form flag.</param>
		/// <returns>Success or Failure</returns>
		public int ShowLoadStock(bool fModal)
		{
			return PrinterAPI.CallShowLoadStock(m_pNativeObject, fModal);
		}

		/// <summary>
		/// The member order fixes the native codes: Standard is 0 and High is 1.
		/// </summary>
		public enum Energy
		{
			Standard,
			High
		}

		/// <summary>
		/// These values are the native sensor codes. Code 4 is skipped, so DieCut must stay
		/// explicitly 5, and the members must not be reordered.
		/// </summary>
		public enum Sensors
		{
			None = 1,
			BlackMark,
			OnDemand,
			DieCut = 5
		}

		/// <summary>
		/// The available responses to calling OnDemand funtion.
		/// </summary>
		public enum OnDemandStatus
		{
			/// <summary>
			/// Display cycle complete.
			/// </summary>
			Clear = 0,
			/// <summary>
			/// Blocked sensor light path or internal LED failure.
			/// </summary>
			Blocked = 1,
			/// <summary>
			/// Display has not been depressed since last request.
			/// </summary>
			NotPresent = 2,
			/// <summary>
			/// Display cycle in progress.
			/// </summary>
			Busy = 255 
		}

		/// <summary>
		/// The various labels that may be printed for diagnostic purposes.
		/// </summary>
		public enum DiagnosticLabels
		{
			/// <summary>
			/// Numbering starts at 1, so the native codes run from Information 1 to ParallelBarcode
			/// 5.
			/// </summary>
			Information = 1,
			Checkerboard,
			Greyscale,
			SerialBarcode,
			ParallelBarcode
		}
		

		/// <summary>
		/// Performs the import call for DiagnosticLabel.
		/// </summary>
		/// <param name="papiPrinter">The Printer native object.</param>
		/// <param name="nLabel">Which label to print.</param>
		[DllImport("API.dll", EntryPoint="CallPrintDiagnosticLabel", CharSet=CharSet.Ansi)]
		static extern int CallPrintDiagnosticLabel(IntPtr papiPrinter, int nLabel);
		/// <summary>
		/// Generate a diagnostic label that will aid in configuring and diagnosing the printer.
		/// </summary>
		/// <param name="label">The sort of diagnostic label to generate.</param>
		/// <returns>Success or Failure</returns>
		public int PrintDiagnosticLabel(DiagnosticLabels label)
		{
			return PrinterAPI.CallPrintDiagnosticLabel(m_pNativeObject, (int)label);
		}

		/// <summary>
		/// Format and print label with data.
		/// </summary>
		/// <param name="strAlias">The format and print alias.</param>
		/// <param name="parts">The data for the format's various fields.</param>
		/// <returns>Success or Failure</returns>
		public int Print(string strAlias, params object[] parts)
		{
			// All Print and PrintFile overloads return -1 before any native call when the data is
			// rejected.
			if (parts == null)
				return -1;

			// Each part is turned into text with ToString. Numbers therefore follow the current
			// culture: 1.5 may reach the printer as "1,5".
			string[] rgParts = new string[parts.Length];
			for (int i = 0; i < parts.Length; ++i)
			{
				// One null part rejects the whole call, and nothing is printed.
				if (parts[i] == null)
					return -1;
				else
					rgParts[i] = parts[i].ToString();
			}

			// The overloads without a quantity always pass 0. The native side decides what 0
			// copies means.
			return PrinterAPI.CallPrintByOrderedArray(m_pNativeObject, strAlias, 0, parts.Length, rgParts);
		}

		/// <summary>
		/// Format and print label with data.
		/// </summary>
		/// <param name="strAlias">The format and print alias.</param>
		/// <param name="fields">The data for the format's various fields.</param>
		/// <returns>Success or Failure</returns>
		public int Print(string strAlias, string[] fields)
		{
			if (fields == null)
				return -1;

			// The caller's array is passed itself rather than a copy, after every element has been
			// checked for null.
			for (int i = 0; i < fields.Length; ++i)
			{
				if (fields[i] == null)
				    return -1;
			}

			return PrinterAPI.CallPrintByOrderedArray(m_pNativeObject, strAlias, 0, fields.Length, fields);
		}

		/// <summary>
		/// Format and print label with data.
		/// </summary>
		/// <param name="strAlias">The format and print alias.</param>
		/// <param name="fields">The data for the format's various fields.</param>
		/// <param name="lowerBound">The index of the first entry in fields to use.</param>
		/// <param name="upperBound">The index of the last entry in fields to use.</param>
		/// <returns>Success or Failure</returns>
		public int Print(string strAlias, string[] fields, int lowerBound, int upperBound)
		{
			if (fields == null)
				return -1;

			int j = 0;
			// Both bounds are inclusive. With five fields, lowerBound 1 and upperBound 3 select
			// fields[1] through fields[3].
			if ((upperBound >= fields.Length) || (lowerBound > upperBound))
				return -1;

			// This holds (upperBound - lowerBound) + 1 entries. With bounds 1 and 3 that is 3.
			string[] AstrParts = new string[(upperBound - lowerBound) + 1];
			for (int i = lowerBound; i <= upperBound; ++i)
			{
				// Only entries inside the range are checked for null. Nulls outside it are
				// ignored.
				if (fields[i] == null)
					return -1;
				else
					AstrParts[j++] = fields[i].ToString();
			}

			// The native call receives only the selected slice. Field positions in the format
			// therefore count from lowerBound, not from zero.
			return PrinterAPI.CallPrintByOrderedArray(m_pNativeObject, strAlias, 0, AstrParts.Length, AstrParts);
		}

		/// <summary>
		/// Format and print label with data.
		/// </summary>
		/// <param name="nQuantity">The number of labels to print.</param>
		/// <param name="strAlias">The format and print alias.</param>
		/// <param name="parts">The data for the format's various fields.</param>
		/// <returns>Success or Failure</returns>
		public int Print(int nQuantity, string strAlias, params object[] parts)
		{
			if (parts == null)
				return -1;

			string[] rgParts = new string[parts.Length];
			for (int i = 0; i < parts.Length; ++i)
			{
				if (parts[i] == null)
					return -1;
				else
					rgParts[i] = parts[i].ToString();
			}

			// nQuantity is passed through unchanged, with no range check here.
			return PrinterAPI.CallPrintByOrderedArray(m_pNativeObject, strAlias, nQuantity, parts.Length, rgParts);
		}

		/// <summary>
		/// Format and print label with data.
		/// </summary>
		/// <param name="nQuantity">The number of labels to print.</param>
		/// <param name="strAlias">The format and print alias.</param>
		/// <param name="fields">The data for the format's various fields.</param>
		/// <returns>Success or Failure</returns>
		public int Print(int nQuantity, string strAlias, string[] fields)
		{
			if (fields == null)
				return -1;

			for (int i = 0; i < fields.Length; ++i)
			{
				if (fields[i] == null)
					return -1;
			}

			return PrinterAPI.CallPrintByOrderedArray(m_pNativeObject, strAlias, nQuantity, fields.Length, fields);
		}

		/// <summary>
		/// Format and print label with data.
		/// </summary>
		/// <param name="nQuantity">The number of labels to print.</param>
		/// <param name="strAlias">The format and print alias.</param>
		/// <param name="fields">The data for the format's various fields.</param>
		/// <param name="lowerBound">The index of the first entry in fields to use.</param>
		/// <param name="upperBound">The index of the last entry in fields to use.</param> 
		/// <returns>Success or Failure</returns>
		public int Print(int nQuantity, string strAlias, string[] fields, int lowerBound, int upperBound)
		{
			if (fields == null)
				return -1;

			int i = 0;
			// Uses the same inclusive-bounds rule as the overload without a quantity.
			if ((upperBound >= fields.Length) || (lowerBound > upperBound))
				return -1;

			string[] AstrParts = new string[(upperBound - lowerBound) + 1];
			for (int j = lowerBound; j <= upperBound; ++j)
			{
				if (fields[j] == null)
					return -1;
				else
					AstrParts[i++] = fields[j].ToString();
			}

			// The native call receives only the selected slice, so format field 0 is
			// fields[lowerBound].
			return PrinterAPI.CallPrintByOrderedArray(m_pNativeObject, strAlias, nQuantity, AstrParts.Length, AstrParts);
		}

		/// <summary>
		/// Format the file document with embedded data.
		/// </summary>
		/// <param name="strFilePath">The path of the file document.</param>
		/// <param name="parts">The data for the format's various fields.</param>
		/// <returns>Success or Failure</returns>
		public int PrintFile(string strFilePath, params object[] parts)
		{
			if (parts == null)
				return -1;

			// Uses the same conversion as Print: parts go through ToString under the current
			// culture, and any null rejects the call.
			string[] rgParts = new string[parts.Length];
			for (int i = 0; i < parts.Length; ++i)
			{
				if (parts[i] == null)
					return -1;
				else
					rgParts[i] = parts[i].ToString();
			}

			return PrinterAPI.CallPrintFileByOrderedArray(m_pNativeObject, strFilePath, parts.Length, rgParts);
		}

		/// <summary>
		/// Format the file document with embedded data.
		/// </summary>
		/// <param name="strFilePath">The path of the file document.</param>
		/// <param name="fields">The data for the format's various fields.</param>
		/// <returns>Success or Failure</returns>
		public int PrintFile(int nQuantity, string strFilePath, string[] fields)
		{
			if (fields == null)
				return -1;

			for (int i = 0; i < fields.Length; ++i)
			{
				if (fields[i] == null)
					return -1;
			}

			// The native call has no quantity argument, so it runs once a label, and at least once.
			int result;
			int nPrinted = 0;
			do
				result = PrinterAPI.CallPrintFileByOrderedArray(m_pNativeObject, strFilePath, fields.Length, fields);
			while (result == 0 && ++nPrinted < nQuantity);
			return result;
		}
	}
}
