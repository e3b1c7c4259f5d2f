/*
 * Wraps one native scanner object from API.dll in a disposable managed class. The constructor gets
 * a handle, every wrapper call passes that handle first, and Dispose or the finalizer releases it
 * once. Settings are grouped per symbology, and each group has a private cached copy of a native
 * struct. A getter refills the whole cache from the native side and reads one field. A setter
 * writes one field into the cache and sends the whole struct back with a bit flag naming that
 * field. Scanning runs through Enable, Start, Stop and GetScannerData, which turns the native byte
 * buffer into a string.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace NetAPI {
    /// <summary>
    /// Owns one native scanner object for its lifetime. Each symbology region below pairs one flag
    /// enum, one internal struct and one cached field. The enum values are the filter arguments,
    /// and the structs mirror the native parameter blocks passed by reference.
    /// </summary>
    public class ScannerAPI : IDisposable {
        /// <summary>
        /// Handle returned by CreateScannerClass. It is reset to IntPtr.Zero after
        /// DestroyScannerClass, so Dispose and the finalizer together release it at most once.
        /// </summary>
        private IntPtr m_pNativeObject;

        /// <summary>
        /// Every import binds by entry name in API.dll and takes the scanner handle as its first
        /// argument. CreateScannerClass and DestroyScannerClass bracket the handle's life, and all
        /// the other calls use it between them.
        /// </summary>
        [DllImport("API.dll")]
        private static extern IntPtr CreateScannerClass();

        [DllImport("API.dll")]
        private static extern void DestroyScannerClass( IntPtr papiScanner );

        /// <summary>
        /// lpData receives up to nBufferLength bytes. [Out] makes the marshaller copy the native
        /// writes back into the managed array, and chType comes back through the ref char.
        /// GetScannerData treats a return of -1 as no data.
        /// </summary>
        [DllImport("API.dll")]
        private static extern int CallGetScannerData( IntPtr papiScanner, [Out] byte[] lpData, int nBufferLength, ref Char chType );

        /// <summary>
        /// fState is an int flag; the Enable property passes only 1 or 0.
        /// </summary>
        [DllImport("API.dll")]
        private static extern int CallEnable( IntPtr papiScanner, int fState );

        [DllImport("API.dll")]
        private static extern int CallStart( IntPtr papiScanner );

        [DllImport("API.dll")]
        private static extern int CallStop( IntPtr papiScanner );

        /// <summary>
        /// Returns a raw int that Type() casts to ScannerType without checking it.
        /// </summary>
        [DllImport("API.dll")]
        private static extern int CallType( IntPtr papiScanner );

        [DllImport("API.dll")]
        private static extern int CallSetScanMode( IntPtr papiScanner, int nMode );

        [DllImport("API.dll")]
        private static extern int CallGetScanMode( IntPtr papiScanner );

        /// <summary>
        /// Takes and returns the mode as a plain int; the DataReceiveMode property does the enum
        /// casts on both sides.
        /// </summary>
        [DllImport("API.dll")]
        private static extern int CallSetDataReceiveMode( IntPtr papiScanner, int nMode );

        [DllImport("API.dll")]
        private static extern int CallGetDataReceiveMode( IntPtr papiScanner );

        /// <summary>
        /// The managed string is marshalled in by value. CallGetPreamble below reads it back into a
        /// buffer whose size the caller supplies.
        /// </summary>
        [DllImport("API.dll")]
        private static extern int CallSetPreamble( IntPtr papiScanner, string strPreamble );

        /// <summary>
        /// LPWStr marshalling hands the native side a UTF-16 buffer. nLength should not exceed the
        /// StringBuilder capacity, and Preamble keeps both at 32.
        /// </summary>
        [DllImport("API.dll")]
        private static extern int CallGetPreamble( IntPtr papiScanner, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder strPreamble, int nLength );

        [DllImport("API.dll")]
        private static extern int CallSetPostamble( IntPtr papiScanner, string strPostamble );

        [DllImport("API.dll")]
        private static extern int CallGetPostamble( IntPtr papiScanner, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder strPostamble, int nLength );

        /// <summary>
        /// Returns an int code that EmptyQueue passes through unchanged.
        /// </summary>
        [DllImport("API.dll")]
        private static extern int CallEmptyQueue( IntPtr papiScanner );

        [DllImport("API.dll")]
        private static extern int CallConfigComplete( IntPtr papiScanner );

        /// <summary>
        /// nFilter is one bit from the General enum, naming the field of prGeneral being changed.
        /// Every setter in this class passes 0 for fComplete.
        /// </summary>
        [DllImport("API.dll")]
        private static extern int CallSetGeneral( IntPtr papiScanner, ref GeneralStruct prGeneral, int nFilter, int fComplete );

        /// <summary>
        /// Fills the whole prGeneral struct. The General properties call it before each read, so
        /// the cached struct reflects the native state at that moment.
        /// </summary>
        [DllImport("API.dll")]
        private static extern int CallGetGeneral( IntPtr papiScanner, ref GeneralStruct prGeneral );

        /// <summary>
        /// SetDefault passes 0 for fComplete, the same value the property setters use.
        /// </summary>
        [DllImport("API.dll")]
        private static extern int CallDefault( IntPtr papiScanner, int fComplete );

        [DllImport("API.dll")]
        private static extern int CallDisableAllBarcodes( IntPtr papiScanner );

        /// <summary>
        /// The symbology Set/Get pairs return void, unlike the general calls, so the symbology
        /// properties have no result code to pass on. Each Set takes a filter from the matching
        /// enum, and each Get fills the whole struct.
        /// </summary>
        [DllImport("API.dll")]
        internal static extern void CallSetCodabar( IntPtr papiScanner, ref CodabarStruct prCodabar, int nFilter, int fComplete );

        [DllImport("API.dll")]
        internal static extern void CallGetCodabar( IntPtr papiScanner, ref CodabarStruct prCodabar );

        [DllImport("API.dll")]
        internal static extern void CallSetCode128( IntPtr papiScanner, ref Code128Struct prCode128, int nFilter, int fComplete );

        [DllImport("API.dll")]
        internal static extern void CallGetCode128( IntPtr papiScanner, ref Code128Struct prCode128 );

        [DllImport("API.dll")]
        internal static extern void CallSetCode39( IntPtr papiScanner, ref Code39Struct prCode39, int nFilter, int fComplete );
        
        [DllImport("API.dll")]
        internal static extern void CallGetCode39( IntPtr papiScanner, ref Code39Struct prCode39 );

        [DllImport("API.dll")]
        internal static extern void CallSetCode93( IntPtr papiScanner, ref Code93Struct prCode93, int nFilter, int fComplete );

        [DllImport("API.dll")]
        internal static extern void CallGetCode93( IntPtr papiScanner, ref Code93Struct prCode93 );

        [DllImport("API.dll")]
        internal static extern void CallSetD2of5( IntPtr papiScanner, ref D2of5Struct prD2of5, int nFilter, int fComplete );

        [DllImport("API.dll")]
        internal static extern void CallGetD2of5( IntPtr papiScanner, ref D2of5Struct prD2of5 );

        [DllImport("API.dll")]
        internal static extern void CallSetGS1( IntPtr papiScanner, ref GS1Struct prGS1, int nFilter, int fComplete );

        [DllImport("API.dll")]
        internal static extern void CallGetGS1( IntPtr papiScanner, ref GS1Struct prGS1 );

        [DllImport("API.dll")]
        internal static extern void CallSetI2of5( IntPtr papiScanner, ref I2of5Struct prI2of5, int nFilter, int fComplete );

        [DllImport("API.dll")]
        internal static extern void CallGetI2of5( IntPtr papiScanner, ref I2of5Struct prI2of5 );

        [DllImport("API.dll")]
        internal static extern void CallSetMSI( IntPtr papiScanner, ref MSIStruct prMSI, int nFilter, int fComplete );

        [DllImport("API.dll")]
        internal static extern void CallGetMSI( IntPtr papiScanner, ref MSIStruct prMSI );

        [DllImport("API.dll")]
        internal static extern void CallSetUPCEAN( IntPtr papiScanner, ref UPCEANStruct prUPCEAN, int nFilter, int fComplete );

        [DllImport("API.dll")]
        internal static extern void CallGetUPCEAN( IntPtr papiScanner, ref UPCEANStruct prUPCEAN );

        [DllImport("API.dll")]
        internal static extern void CallSetPDF417( IntPtr papiScanner, ref PDF417Struct prPDF417, int nFilter, int fComplete );

        [DllImport("API.dll")]
        internal static extern void CallGetPDF417( IntPtr papiScanner, ref PDF417Struct prPDF417 );

        [DllImport("API.dll")]
        internal static extern void CallSetDataMatrix( IntPtr papiScanner, ref DMATRIXStruct prDMATRIX, int nFilter, int fComplete );

        [DllImport("API.dll")]
        internal static extern void CallGetDataMatrix( IntPtr papiScanner, ref DMATRIXStruct prDMATRIX );

        [DllImport("API.dll")]
        internal static extern void CallSetMaxicode( IntPtr papiScanner, ref MAXICODEStruct prMAXICODE, int nFilter, int fComplete );

        [DllImport("API.dll")]
        internal static extern void CallGetMaxicode( IntPtr papiScanner, ref MAXICODEStruct prMAXICODE );

        [DllImport("API.dll")]
        internal static extern void CallSetQRCode( IntPtr papiScanner, ref QRCODEStruct prQRCODE, int nFilter, int fComplete );

        [DllImport("API.dll")]
        internal static extern void CallGetQRCode( IntPtr papiScanner, ref QRCODEStruct prQRCODE );
        #region Enums

        /// <summary>
        /// Values returned by CallType. The cast in Type() does not check range, so a native value
        /// missing from this list, such as 5, comes back as an unnamed ScannerType.
        /// </summary>
        public enum ScannerType
        {
            Symbol955 = 1,
            Symbol4500 = 2,
            Other = 9,
            NotPresent = 99,
        }

        /// <summary>
        /// Stored in GeneralStruct.nScanMode through the ScanMode property. The getter casts the
        /// native int without validation.
        /// </summary>
        public enum Mode
        {
            Momentary = 1,
            Continuous = 2,
            Compatible = 3,
        }

        /// <summary>
        /// Passed as an int to CallSetDataReceiveMode. Only 1 and 3 are defined, so a native value
        /// of 2 would read back as an unnamed ReceiveMode.
        /// </summary>
        public enum ReceiveMode
        {
            WM_CHAR = 1,
            GetScannerData = 3,
        }

        /// <summary>
        /// Bit flags used as nFilter for CallSetGeneral. Each power of two pairs with one
        /// GeneralStruct field in declaration order: ScanMode 1 with nScanMode, Timeout 2 with
        /// nTimeout, up to PicklistMode 32 with fPickListMode. All is their sum: 1+2+4+8+16+32 =
        /// 63.
        /// </summary>
        public enum General
        {
            All         = 63,
            ScanMode     = 1,
            Timeout     = 2,
            AimDuration = 4,
            LinearSecurity = 8,
            BDirRedundancy = 16, 
            PicklistMode = 32
        }

        /// <summary>
        /// Same scheme for CodabarStruct: six flags, 1 through 32, match its six fields in order,
        /// and All = 63. No setter in this class passes All; each sends a single flag.
        /// </summary>
        public enum Codabar
        {
            All = 63,
            Enable = 1,
            FixedLength = 2,
            Length1 = 4,
            Length2 = 8,
            CLSIEdit = 16,
            NOTISEdit = 32
        }

        /// <summary>
        /// Flags for Code128Struct follow that struct's own field order: Enable 1, UCCEAN128 2,
        /// ISBT128 4, FixedLength 8, Length1 16, Length2 32. The same concept can carry a different
        /// bit here than in Codabar.
        /// </summary>
        public enum Code128
        {
            All         = 63,
            Enable = 1,
            UCCEAN128 = 2,
            ISBT128 = 4,
            FixedLength = 8,
            Length1 = 16,
            Length2 = 32
        }

        /// <summary>
        /// Ten flags, 1 through 512, one for each of the ten Code39Struct fields in order. All =
        /// 1023 = 2^10 - 1.
        /// </summary>
        public enum Code39
        {
            All = 1023,
            Enable = 1,
            Trioptic = 2,
            XlateToCode32 = 4,
            Code32Prefix = 8,
            FixedLength = 16,
            Length1 = 32,
            Length2 = 64,
            VerifyCD = 128,
            XmitCD = 256,
            FullASCII = 512
        }

        /// <summary>
        /// Four flags for Code93Struct in field order; All = 1+2+4+8 = 15.
        /// </summary>
        public enum Code93
        {
            All = 15,
            Enable = 1,
            FixedLength = 2,
            Length1 = 4,
            Length2 = 8
        }

        /// <summary>
        /// Same four-flag layout as Code93, applied to D2of5Struct. The enum is spelled D2Of5,
        /// while the struct and the properties use D2of5.
        /// </summary>
        public enum D2Of5
        {
            All = 15,
            Enable = 1,
            FixedLength = 2,
            Length1 = 4,
            Length2 = 8
        }

        /// <summary>
        /// Six flags for GS1Struct in field order; All = 63. The struct has no single enable field,
        /// so Enable14 takes bit 1.
        /// </summary>
        public enum GS1
        {
            All = 63,
            Enable14 = 1,
            EnableLimited = 2,
            EnableExpanded = 4,
            ConvertUPCEAN = 8,
            EnableCCC = 16,
            EnableCCAB = 32
        }

        /// <summary>
        /// Seven flags for I2of5Struct in field order; All = 127 = 2^7 - 1.
        /// </summary>
        public enum I2Of5
        {
            All = 127,
            Enable = 1,
            FixedLength = 2,
            Length1 = 4,
            Length2 = 8,
            VerifyCD = 16,
            XmitCD = 32,
            XlateToEAN13 = 64
        }

        /// <summary>
        /// Seven flags for MSIStruct; All = 127. The flag is spelled Use2CDS, while the field and
        /// the property use Use2CDs.
        /// </summary>
        public enum MSI
        {
            All = 127,
            Enable = 1,
            FixedLength = 2,
            Length1 = 4,
            Length2 = 8,
            Use2CDS = 16,
            XmitCD = 32,
            UseMod10Mod11CDAlg = 64
        }

        /// <summary>
        /// Twenty flags, 1 through 524288 (2^19), one for each UPCEANStruct field in order; All =
        /// 2^20 - 1 = 1048575. EnableSupplement and EnableSupRedundancy pair with the int fields
        /// nSupplement and nSupRedundancy, so their properties carry ints despite the flag names.
        /// </summary>
        public enum UPCEAN
        {
            All = 1048575,
            EnableUPCA = 1,
            EnableUPCE = 2,
            EnableUPCE1 = 4,
            EnableEAN8 = 8,
            EnableEAN13 = 16,
            EnableEANBklnd = 32,
            EnableSupplement = 64,
            EnableSupRedundancy = 128,
            XmitUPCACD = 256,
            XmitUPCECD = 512,
            XmitUPCE1CD = 1024,
            XmitUPCAPre = 2048,
            XmitUPCEPre = 4096,
            XmitUPCE1Pre = 8192,
            XlateToA = 16384,
            Xlate1ToA = 32768,
            EANZeroExtend = 65536,
            Xlate8To13 = 131072,
            Security = 262144,
            CouponCode = 524288

        }

        /// <summary>
        /// Three flags for PDF417Struct; Enable128 pairs with fEnable128Emulation. All = 1+2+4 = 7.
        /// </summary>
        public enum PDF417
        {
            All = 7,
            Enable = 1,
            EnableMicro = 2,
            Enable128 = 4

        }

        /// <summary>
        /// Three flags for DMATRIXStruct. Inverse and EnableMirror pair with int fields, so their
        /// properties expose int rather than Boolean.
        /// </summary>
        public enum DMatrix
        {
            All = 7,
            Enable = 1,
            Inverse  = 2,
            EnableMirror = 4
        }

        /// <summary>
        /// Three flags for QRCODEStruct; only Inverse pairs with an int field. All = 7.
        /// </summary>
        public enum QRCode
        {
            All = 7,
            Enable = 1,
            Inverse = 2,
            EnableMicro = 4
        }

        /// <summary>
        /// MAXICODEStruct has a single field, so All and Enable are both 1.
        /// </summary>
        public enum Maxicode
        {
            All = 1,
            Enable = 1
        }

        #endregion

        #region Structures

        /// <summary>
        /// Mirrors the native general-settings block as six 32-bit ints in declared order, passed
        /// by ref so the native side reads and writes this memory directly. Reordering or inserting
        /// a field would shift every later field and break the pairing with the General flag bits.
        /// The properties read the f field as a Boolean (above zero is true) and return the n
        /// fields as plain ints.
        /// </summary>
        internal struct GeneralStruct
        {
            internal int nScanMode;
            internal int nTimeout;
            internal int nAimDuration;
            internal int nLinearSecurity;
            internal int nBDirRedundancy;
            internal int fPickListMode;
        }

        /// <summary>
        /// Six int fields in the order of the Codabar flag bits. Every CallSetCodabar sends all
        /// six, including the fields not being changed.
        /// </summary>
        internal struct CodabarStruct
        {
            internal int fEnable;
            internal int fFixedLength;
            internal int nLength1;
            internal int nLength2;
            internal int fCLSIEdit;
            internal int fNOTISEdit;
        }

        /// <summary>
        /// Field order must keep matching the Code128 flag values, because each setter names the
        /// changed field only by its flag.
        /// </summary>
        internal struct Code128Struct
        {
            internal int fEnable;
            internal int fUCCEAN128;
            internal int fISBT128;
            internal int fFixedLength;
            internal int nLength1;
            internal int nLength2;
        }

        /// <summary>
        /// Ten ints; their order fixes the native layout and matches Code39 flags 1 through 512.
        /// </summary>
        internal struct Code39Struct
        {
            internal int fEnable;
            internal int fTrioptic;
            internal int fXlateToCode32;
            internal int fCode32Prefix;
            internal int fFixedLength;
            internal int nLength1;
            internal int nLength2;
            internal int fVerifyCD;
            internal int fXmitCD;
            internal int fFullASCII;
        }

        /// <summary>
        /// Four ints, the same shape as D2of5Struct, but declared as a separate type because each
        /// extern takes its own ref type.
        /// </summary>
        internal struct Code93Struct
        {
            internal int fEnable;
            internal int fFixedLength;
            internal int nLength1;
            internal int nLength2;
        }

        internal struct D2of5Struct
        {
            internal int fEnable;
            internal int fFixedLength;
            internal int nLength1;
            internal int nLength2;
        }

        /// <summary>
        /// Six ints in order from Enable14 to EnableCCAB; the properties read every one of them
        /// back as a Boolean.
        /// </summary>
        internal struct GS1Struct
        {
            internal int fEnable14;
            internal int fEnableLimited;
            internal int fEnableExpanded;
            internal int fConvertUPCEAN;
            internal int fEnableCCC;
            internal int fEnableCCAB;
        }

        /// <summary>
        /// Seven ints. nLength1 and nLength2 are the only numeric fields; the properties read the
        /// rest as Booleans.
        /// </summary>
        internal struct I2of5Struct
        {
            internal int fEnable;
            internal int fFixedLength;
            internal int nLength1;
            internal int nLength2;
            internal int fVerifyCD;
            internal int fXmitCD;
            internal int fXlateToEAN13;
        }

        /// <summary>
        /// Seven ints in the order of the MSI flag bits. The two length fields are numeric, and the
        /// properties read the other five as Booleans.
        /// </summary>
        internal struct MSIStruct
        {
            internal int fEnable;
            internal int fFixedLength;
            internal int nLength1;
            internal int nLength2;
            internal int fUse2CDs;
            internal int fXmitCD;
            internal int fUseMod10Mod11CDAlg;
        }

        /// <summary>
        /// Twenty ints in the order of the UPCEAN flag bits. The properties expose the n fields as
        /// int and the f fields as Boolean. Bits 64 and 128 therefore name int settings even though
        /// their flag names start with Enable.
        /// </summary>
        internal struct UPCEANStruct
        {
            internal int fEnableUPCA;
            internal int fEnableUPCE;
            internal int fEnableUPCE1;
            internal int fEnableEAN8;
            internal int fEnableEAN13;
            internal int fEnableEANBklnd;
            internal int nSupplement;
            internal int nSupRedundancy;
            internal int fXmitUPCACD;
            internal int fXmitUPCECD;
            internal int fXmitUPCE1CD;
            internal int nXmitUPCAPre;
            internal int nXmitUPCEPre;
            internal int nXmitUPCE1Pre;
            internal int fXlateEtoA;
            internal int fXlateE1toA;
            internal int fEANZeroExtend;
            internal int fXlate8to13;
            internal int nSecurity;
            internal int fCouponCode;
        }

        /// <summary>
        /// Three flag fields in the order of the PDF417 bits; the properties read all three back as
        /// Booleans.
        /// </summary>
        internal struct PDF417Struct
        {
            internal int fEnable417;
            internal int fEnableMicro417;
            internal int fEnable128Emulation;
        }

        /// <summary>
        /// The property reads fEnableDM as a Boolean and passes the two n fields through as raw
        /// ints, matching the field prefixes.
        /// </summary>
        internal struct DMATRIXStruct
        {
            internal int fEnableDM;
            internal int nEnableInverseDM;
            internal int nEnableMirrorDM;
        }

        /// <summary>
        /// Only nEnableInverseQR is numeric; the properties read the other two fields as Booleans.
        /// </summary>
        internal struct QRCODEStruct
        {
            internal int fEnableQR;
            internal int nEnableInverseQR;
            internal int fEnableMicroQR;
        }

        /// <summary>
        /// A single-field struct, still passed by ref so the Maxicode calls have the same shape as
        /// the other symbology calls.
        /// </summary>
        internal struct MAXICODEStruct
        {
            internal int fEnableMaxicode;
        }
        #endregion

        /// <summary>
        /// Stores whatever handle CreateScannerClass returns. If that handle is IntPtr.Zero,
        /// Dispose later skips DestroyScannerClass for it.
        /// </summary>
        public ScannerAPI()
        {
            m_pNativeObject = CreateScannerClass();
        }

        /// <summary>
        /// Public release path. Passing true also removes the object from finalization, so the
        /// native object is destroyed here and not again on the finalizer thread.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Shared by Dispose and the finalizer. The handle is zeroed right after
        /// DestroyScannerClass, so a second Dispose, or the finalizer after Dispose, finds Zero and
        /// does nothing. Only the explicit path suppresses finalization, because the finalizer is
        /// already running when it calls in.
        /// </summary>
        protected virtual void Dispose(Boolean bDisposing)
        {
            if(m_pNativeObject != IntPtr.Zero)
            {
                DestroyScannerClass(m_pNativeObject);
                m_pNativeObject = IntPtr.Zero;
            }
            
            if(bDisposing)
            {
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Runs only if Dispose was never called, because Dispose(true) suppresses it. It passes
        /// false so that GC.SuppressFinalize is skipped.
        /// </summary>
        ~ScannerAPI()
        {
            Dispose( false );
        }

        #region General Get/Set
        /// <summary>
        /// Cache of the native general settings, shared by every property in this region. Getters
        /// refill it whole; setters change one field and send all six. On a new instance all fields
        /// start at zero, so a setter used before any getter sends zeros in the other five fields
        /// alongside its filter bit.
        /// </summary>
        private GeneralStruct baseGeneral;   

        /// <summary>
        /// The getter refills the whole cache through CallGetGeneral, then casts nScanMode to Mode
        /// without a range check. The setter sends filter 1 (General.ScanMode).
        /// </summary>
        public Mode ScanMode
        {
            get
            {
                CallGetGeneral(m_pNativeObject, ref baseGeneral);
                return (Mode)baseGeneral.nScanMode;
            }
            set
            {
                baseGeneral.nScanMode = (int)value;
                CallSetGeneral(m_pNativeObject, ref baseGeneral, (int)(General.ScanMode), 0);
            }
        }

        /// <summary>
        /// Unlike the other general settings, this goes through its own native calls and uses no
        /// cached struct; the int result is cast to ReceiveMode unchecked.
        /// </summary>
        public ReceiveMode DataReceiveMode
        {
            get
            {
                return (ReceiveMode)CallGetDataReceiveMode(m_pNativeObject);
            }
            set
            {
                CallSetDataReceiveMode(m_pNativeObject, (int)value);
            }
        }
        
        /// <summary>
        /// The getter allocates a new 32-character buffer on each read and passes the same 32 as
        /// the length. The returned string ends where the native side writes its first null.
        /// </summary>
        public String Preamble
        {
            get
            {
                StringBuilder buff = new StringBuilder(32);
                CallGetPreamble(m_pNativeObject, buff, 32);
                return buff.ToString();
            }
            set
            {
                CallSetPreamble(m_pNativeObject, value);
            }
        }

        /// <summary>
        /// Mirrors Preamble with the same 32-character buffer and length. The value is stored and
        /// read through its own pair of native calls.
        /// </summary>
        public String Postamble
        {
            get
            {
                StringBuilder buff = new StringBuilder(32);
                CallGetPostamble(m_pNativeObject, buff, 32);
                return buff.ToString();
            }
            set
            {
                CallSetPostamble(m_pNativeObject, value);
            }
        }

        /// <summary>
        /// A raw int round trip through nTimeout with filter 2 (General.Timeout). No units or
        /// bounds are applied here.
        /// </summary>
        public int Timeout
        {
            get
            {
                CallGetGeneral(m_pNativeObject, ref baseGeneral);
                return baseGeneral.nTimeout;
            }
            set
            {
                baseGeneral.nTimeout = value;
                CallSetGeneral(m_pNativeObject, ref baseGeneral, (int )(General.Timeout), 0);
            }
        }

        /// <summary>
        /// A raw int round trip through nAimDuration with filter 4. Reading it also refreshes every
        /// other field of baseGeneral.
        /// </summary>
        public int AimDuration
        {
            get
            {
                CallGetGeneral(m_pNativeObject, ref baseGeneral);
                return baseGeneral.nAimDuration;
            }
            set
            {
                baseGeneral.nAimDuration = value;
                CallSetGeneral(m_pNativeObject, ref baseGeneral, (int)(General.AimDuration), 0);
            }
        }

        /// <summary>
        /// A raw int round trip through nLinearSecurity with filter 8.
        /// </summary>
        public int LinearSecurity
        {
            get
            {
                CallGetGeneral(m_pNativeObject, ref baseGeneral);
                return baseGeneral.nLinearSecurity;
            }
            set
            {
                baseGeneral.nLinearSecurity = value;
                CallSetGeneral(m_pNativeObject, ref baseGeneral, (int)(General.LinearSecurity), 0);
            }
        }

        /// <summary>
        /// A raw int round trip through nBDirRedundancy with filter 16, the fifth field of
        /// GeneralStruct.
        /// </summary>
        public int BDirRedundancy
        {
            get
            {
                CallGetGeneral(m_pNativeObject, ref baseGeneral);
                return baseGeneral.nBDirRedundancy;
            }
            set
            {
                baseGeneral.nBDirRedundancy = value;
                CallSetGeneral(m_pNativeObject, ref baseGeneral, (int)(General.BDirRedundancy), 0);
            }
        }

        /// <summary>
        /// Stored as an int flag: true writes 1 and false writes 0. A read treats any value above
        /// zero as true, so a native -1 would read as false. The setter sends filter 32.
        /// </summary>
        public Boolean PicklistMode
        {
            get
            {
                CallGetGeneral(m_pNativeObject, ref baseGeneral);
                return (baseGeneral.fPickListMode > 0) ? true : false;
            }
            set
            {
                baseGeneral.fPickListMode = (value) ? 1 : 0;
                CallSetGeneral(m_pNativeObject, ref baseGeneral, (int )(General.PicklistMode), 0);
            }
        }
        #endregion

        /// <summary>
        /// Write-only: there is no native getter for this state, so the enabled state cannot be
        /// read back through this class.
        /// </summary>
        public Boolean Enable
        {
            set
            {
                if ( value )
                {
                    CallEnable( m_pNativeObject, 1 );
                }
                else
                {
                    CallEnable( m_pNativeObject, 0 );
                }
            }
        }

        /// <summary>
        /// Returns the native result code unchanged; this class does not interpret it.
        /// </summary>
        public int Start()
        {
            return CallStart (m_pNativeObject);
        }
        
        /// <summary>
        /// Counterpart of Start; it also passes the native result code through as is.
        /// </summary>
        public int Stop()
        {
            return CallStop (m_pNativeObject);
        }

        /// <summary>
        /// A method rather than a property; each call asks the native side again instead of caching
        /// the type.
        /// </summary>
        public ScannerType Type()
        {
            return (ScannerType)CallType(m_pNativeObject);
        }

        /// <summary>
        /// Forwards CallEmptyQueue and returns its int code unchanged.
        /// </summary>
        public int EmptyQueue()
        {
            return CallEmptyQueue(m_pNativeObject);
        }

        /// <summary>
        /// Every property setter and SetDefault pass fComplete = 0. This separate call forwards
        /// CallConfigComplete and returns its code.
        /// </summary>
        public int ConfigComplete()
        {
            return CallConfigComplete(m_pNativeObject);
        }

        /// <summary>
        /// Calls CallDefault with fComplete = 0. None of the cached structs change here; each one
        /// updates only when one of its getters next refills it.
        /// </summary>
        public int SetDefault()
        {
            return CallDefault(m_pNativeObject, 0);
        }

        /// <summary>
        /// Also leaves the cached symbology structs as they were until their next getter call
        /// refreshes them.
        /// </summary>
        public int DisableAll()
        {
            return CallDisableAllBarcodes(m_pNativeObject);
        }

        /// <summary>
        /// Reads one item into a fixed 2048-byte buffer, and type receives the character written by
        /// the native call. Returns an empty string when the native call returns -1.
        /// </summary>
        public String GetScannerData(ref Char type)
        {
            // 2048 is both the array size and the length passed in, so the native side gets
            // exactly this much room.
            byte[] data = new byte[2048];
            Encoding asciiEncoding = Encoding.ASCII;
            Encoding uniEncoding = Encoding.Unicode;
            // nRet is checked only against -1. Its value is not used as a length; the whole buffer
            // is converted instead.
            int nRet = CallGetScannerData(m_pNativeObject, data, 2048, ref type);
            if( nRet != -1 )
            {
                // Converting all 2048 bytes from ASCII to UTF-16 gives 4096 bytes, that is 2048
                // chars. Bytes above 0x7F are not ASCII and decode to '?'. For example, bytes 'A',
                // 'B', 'C' followed by zeros become "ABC" followed by 2045 null chars.
                byte[] dataConvert = Encoding.Convert(asciiEncoding, uniEncoding, data, 0, data.Length);
                char[] result = uniEncoding.GetChars(dataConvert);
                String uniString = new String(result);
                // new Char[1] is an array holding one '\0', so TrimEnd strips only trailing nulls;
                // in the example the result is "ABC". Nulls that come before the last non-null
                // byte stay in the string.
                return uniString.TrimEnd(new Char[1]);
            }
            else
            {
                return "";
            }
        } 

        #region Codabar
        /// <summary>
        /// Codabar cache, following the same pattern as baseGeneral: each getter refills it whole,
        /// and each setter changes one field.
        /// </summary>
        private CodabarStruct baseCodabar;

        /// <summary>
        /// Filter 1 names fEnable. A set made after a get sends the other five freshly read fields
        /// along with it.
        /// </summary>
        public Boolean CodabarEnable
        {
            get
            {
                CallGetCodabar(m_pNativeObject, ref baseCodabar);
                return (baseCodabar.fEnable > 0) ? true : false;
            }
            set
            {
                baseCodabar.fEnable = (value) ? 1 : 0;
                CallSetCodabar(m_pNativeObject, ref baseCodabar, (int)(Codabar.Enable), 0);
            }
        }

        /// <summary>
        /// Boolean over fFixedLength with filter 2. Any value above zero reads as true.
        /// </summary>
        public Boolean CodabarFixedLength
        {
            get
            {
                CallGetCodabar(m_pNativeObject, ref baseCodabar);
                return (baseCodabar.fFixedLength > 0) ? true : false;
            }
            set
            {
                baseCodabar.fFixedLength = (value) ? 1 : 0;
                CallSetCodabar(m_pNativeObject, ref baseCodabar, (int)(Codabar.FixedLength), 0);
            }
        }

        /// <summary>
        /// A plain int with no range check, sent with filter 4 (Codabar.Length1).
        /// </summary>
        public int CodabarLength1
        {
            get
            {
                CallGetCodabar(m_pNativeObject, ref baseCodabar);
                return baseCodabar.nLength1;
            }
            set
            {
                baseCodabar.nLength1 = value;
                CallSetCodabar(m_pNativeObject, ref baseCodabar, (int)(Codabar.Length1), 0);
            }
        }

        /// <summary>
        /// A plain int sent with filter 8. It changes only nLength2 in the cache before the whole
        /// struct goes out.
        /// </summary>
        public int CodabarLength2
        {
            get
            {
                CallGetCodabar(m_pNativeObject, ref baseCodabar);
                return baseCodabar.nLength2;
            }
            set
            {
                baseCodabar.nLength2 = value;
                CallSetCodabar(m_pNativeObject, ref baseCodabar, (int)(Codabar.Length2), 0);
            }
        }

        /// <summary>
        /// Boolean over fCLSIEdit with filter 16.
        /// </summary>
        public Boolean CodabarCLSIEdit
        {
            get
            {
                CallGetCodabar(m_pNativeObject, ref baseCodabar);
                return (baseCodabar.fCLSIEdit > 0) ? true : false;
            }
            set
            {
                baseCodabar.fCLSIEdit = (value) ? 1 : 0;
                CallSetCodabar(m_pNativeObject, ref baseCodabar, (int)(Codabar.CLSIEdit), 0);
            }
        }

        /// <summary>
        /// Boolean over fNOTISEdit with filter 32, the highest Codabar bit.
        /// </summary>
        public Boolean CodabarNOTISEdit
        {
            get
            {
                CallGetCodabar(m_pNativeObject, ref baseCodabar);
                return (baseCodabar.fNOTISEdit > 0) ? true : false;
            }
            set
            {
                baseCodabar.fNOTISEdit = (value) ? 1 : 0;
                CallSetCodabar(m_pNativeObject, ref baseCodabar, (int)(Codabar.NOTISEdit), 0);
            }
        }
        #endregion
        #region Code128
        /// <summary>
        /// Code128 cache. Its flag numbers differ from Codabar's for the same concepts: FixedLength
        /// is 8 here but 2 in Codabar. A setter copied between regions must use the right enum as
        /// well as the right struct.
        /// </summary>
        private Code128Struct baseCode128;

        /// <summary>
        /// Boolean over fEnable with filter 1; the getter refills all six Code128 fields first.
        /// </summary>
        public Boolean Code128Enable
        {
            get
            {
                CallGetCode128(m_pNativeObject, ref baseCode128);
                return (baseCode128.fEnable > 0) ? true : false;
            }
            set
            {
                baseCode128.fEnable = (value) ? 1 : 0;
                CallSetCode128(m_pNativeObject, ref baseCode128, (int)(Code128.Enable), 0);
            }
        }

        /// <summary>
        /// Boolean over fUCCEAN128, sent with filter 2.
        /// </summary>
        public Boolean Code128UCCEAN128
        {
            get
            {
                CallGetCode128(m_pNativeObject, ref baseCode128);
                return (baseCode128.fUCCEAN128 > 0) ? true : false;
            }
            set
            {
                baseCode128.fUCCEAN128 = (value) ? 1 : 0;
                CallSetCode128(m_pNativeObject, ref baseCode128, (int)(Code128.UCCEAN128), 0);
            }
        }

        /// <summary>
        /// Boolean over fISBT128, sent with filter 4.
        /// </summary>
        public Boolean Code128ISBT128
        {
            get
            {
                CallGetCode128(m_pNativeObject, ref baseCode128);
                return (baseCode128.fISBT128 > 0) ? true : false;
            }
            set
            {
                baseCode128.fISBT128 = (value) ? 1 : 0;
                CallSetCode128(m_pNativeObject, ref baseCode128, (int)(Code128.ISBT128), 0);
            }
        }

        /// <summary>
        /// Boolean over fFixedLength with filter 8, unlike Codabar's 2 for the same setting.
        /// </summary>
        public Boolean Code128FixedLength
        {
            get
            {
                CallGetCode128(m_pNativeObject, ref baseCode128);
                return (baseCode128.fFixedLength > 0) ? true : false;
            }
            set
            {
                baseCode128.fFixedLength = (value) ? 1 : 0;
                CallSetCode128(m_pNativeObject, ref baseCode128, (int)(Code128.FixedLength), 0);
            }
        }

        /// <summary>
        /// A raw int with filter 16 (Code128.Length1); no bounds are applied here.
        /// </summary>
        public int Code128Length1
        {
            get
            {
                CallGetCode128(m_pNativeObject, ref baseCode128);
                return baseCode128.nLength1;
            }
            set
            {
                baseCode128.nLength1 = value;
                CallSetCode128(m_pNativeObject, ref baseCode128, (int)(Code128.Length1), 0);
            }
        }

        /// <summary>
        /// A raw int with filter 32 (Code128.Length2), the last Code128 bit.
        /// </summary>
        public int Code128Length2
        {
            get
            {
                CallGetCode128(m_pNativeObject, ref baseCode128);
                return baseCode128.nLength2;
            }
            set
            {
                baseCode128.nLength2 = value;
                CallSetCode128(m_pNativeObject, ref baseCode128, (int)(Code128.Length2), 0);
            }
        }

        #endregion
        #region Code39

        /// <summary>
        /// Code39 cache. With ten fields, every setter sends all ten ints, and the filter picks one
        /// of them.
        /// </summary>
        private Code39Struct baseCode39;

        /// <summary>
        /// Boolean over fEnable with filter 1.
        /// </summary>
        public Boolean Code39Enable
        {
            get
            {
                CallGetCode39(m_pNativeObject, ref baseCode39);
                return (baseCode39.fEnable > 0) ? true : false;
            }
            set
            {
                baseCode39.fEnable = (value) ? 1 : 0;
                CallSetCode39(m_pNativeObject, ref baseCode39, (int)(Code39.Enable), 0);
            }
        }

        /// <summary>
        /// Boolean over fTrioptic with filter 2.
        /// </summary>
        public Boolean Code39Trioptic
        {
            get
            {
                CallGetCode39(m_pNativeObject, ref baseCode39);
                return (baseCode39.fTrioptic > 0) ? true : false;
            }
            set
            {
                baseCode39.fTrioptic = (value) ? 1 : 0;
                CallSetCode39(m_pNativeObject, ref baseCode39, (int)(Code39.Trioptic), 0);
            }
        }

        /// <summary>
        /// Boolean over fXlateToCode32 with filter 4.
        /// </summary>
        public Boolean Code39XlateToCode32
        {
            get
            {
                CallGetCode39(m_pNativeObject, ref baseCode39);
                return (baseCode39.fXlateToCode32 > 0) ? true : false;
            }
            set
            {
                baseCode39.fXlateToCode32 = (value) ? 1 : 0;
                CallSetCode39(m_pNativeObject, ref baseCode39, (int)(Code39.XlateToCode32), 0);
            }
        }

        /// <summary>
        /// Boolean over fCode32Prefix with filter 8.
        /// </summary>
        public Boolean Code39Code32Prefix
        {
            get
            {
                CallGetCode39(m_pNativeObject, ref baseCode39);
                return (baseCode39.fCode32Prefix > 0) ? true : false;
            }
            set
            {
                baseCode39.fCode32Prefix = (value) ? 1 : 0;
                CallSetCode39(m_pNativeObject, ref baseCode39, (int)(Code39.Code32Prefix), 0);
            }
        }

        /// <summary>
        /// Boolean over fFixedLength with filter 16.
        /// </summary>
        public Boolean Code39FixedLength
        {
            get
            {
                CallGetCode39(m_pNativeObject, ref baseCode39);
                return (baseCode39.fFixedLength > 0) ? true : false;
            }
            set
            {
                baseCode39.fFixedLength = (value) ? 1 : 0;
                CallSetCode39(m_pNativeObject, ref baseCode39, (int)(Code39.FixedLength), 0);
            }
        }

        /// <summary>
        /// A raw int with filter 32; no bounds are applied here.
        /// </summary>
        public int Code39Length1
        {
            get
            {
                CallGetCode39(m_pNativeObject, ref baseCode39);
                return baseCode39.nLength1;
            }
            set
            {
                baseCode39.nLength1 = value;
                CallSetCode39(m_pNativeObject, ref baseCode39, (int)(Code39.Length1), 0);
            }
        }

        /// <summary>
        /// A raw int with filter 64, paired with nLength2.
        /// </summary>
        public int Code39Length2
        {
            get
            {
                CallGetCode39(m_pNativeObject, ref baseCode39);
                return baseCode39.nLength2;
            }
            set
            {
                baseCode39.nLength2 = value;
                CallSetCode39(m_pNativeObject, ref baseCode39, (int)(Code39.Length2), 0);
            }
        }

        /// <summary>
        /// Boolean over fVerifyCD with filter 128.
        /// </summary>
        public Boolean Code39VerifyCD
        {
            get
            {
                CallGetCode39(m_pNativeObject, ref baseCode39);
                return (baseCode39.fVerifyCD > 0) ? true : false;
            }
            set
            {
                baseCode39.fVerifyCD = (value) ? 1 : 0;
                CallSetCode39(m_pNativeObject, ref baseCode39, (int)(Code39.VerifyCD), 0);
            }
        }

        /// <summary>
        /// Boolean over fXmitCD with filter 256.
        /// </summary>
        public Boolean Code39XmitCD
        {
            get
            {
                CallGetCode39(m_pNativeObject, ref baseCode39);
                return (baseCode39.fXmitCD > 0) ? true : false;
            }
            set
            {
                baseCode39.fXmitCD = (value) ? 1 : 0;
                CallSetCode39(m_pNativeObject, ref baseCode39, (int)(Code39.XmitCD), 0);
            }
        }

        /// <summary>
        /// Boolean over fFullASCII with filter 512, the highest bit among the ten; 512 + 511 = 1023
        /// = All.
        /// </summary>
        public Boolean Code39FullASCII
        {
            get
            {
                CallGetCode39(m_pNativeObject, ref baseCode39);
                return (baseCode39.fFullASCII > 0) ? true : false;
            }
            set
            {
                baseCode39.fFullASCII = (value) ? 1 : 0;
                CallSetCode39(m_pNativeObject, ref baseCode39, (int)(Code39.FullASCII), 0);
            }
        }
        #endregion
        #region Code93

        /// <summary>
        /// Code93 cache of four ints, used the same way as the other symbology caches.
        /// </summary>
        private Code93Struct baseCode93;

        /// <summary>
        /// Boolean over fEnable with filter 1.
        /// </summary>
        public Boolean Code93Enable
        {
            get
            {
                CallGetCode93(m_pNativeObject, ref baseCode93);
                return (baseCode93.fEnable > 0) ? true : false;
            }
            set
            {
                baseCode93.fEnable = (value) ? 1 : 0;
                CallSetCode93(m_pNativeObject, ref baseCode93, (int)(Code93.Enable), 0);
            }
        }

        /// <summary>
        /// Boolean over fFixedLength with filter 2.
        /// </summary>
        public Boolean Code93FixedLength
        {
            get
            {
                CallGetCode93(m_pNativeObject, ref baseCode93);
                return (baseCode93.fFixedLength > 0) ? true : false;
            }
            set
            {
                baseCode93.fFixedLength = (value) ? 1 : 0;
                CallSetCode93(m_pNativeObject, ref baseCode93, (int)(Code93.FixedLength), 0);
            }
        }

        /// <summary>
        /// A raw int with filter 4.
        /// </summary>
        public int Code93Length1
        {
            get
            {
                CallGetCode93(m_pNativeObject, ref baseCode93);
                return baseCode93.nLength1;
            }
            set
            {
                baseCode93.nLength1 = value;
                CallSetCode93(m_pNativeObject, ref baseCode93, (int)(Code93.Length1), 0);
            }
        }

        /// <summary>
        /// A raw int with filter 8.
        /// </summary>
        public int Code93Length2
        {
            get
            {
                CallGetCode93(m_pNativeObject, ref baseCode93);
                return baseCode93.nLength2;
            }
            set
            {
                baseCode93.nLength2 = value;
                CallSetCode93(m_pNativeObject, ref baseCode93, (int)(Code93.Length2), 0);
            }
        }

        #endregion
        #region D2of5

        /// <summary>
        /// D2of5 cache. Its filter values come from the D2Of5 enum, whose casing differs from the
        /// struct name.
        /// </summary>
        private D2of5Struct baseD2of5;      

        /// <summary>
        /// Boolean over fEnable with filter 1 (D2Of5.Enable).
        /// </summary>
        public Boolean D2of5Enable
        {
            get
            {
                CallGetD2of5(m_pNativeObject, ref baseD2of5);
                return (baseD2of5.fEnable > 0) ? true : false;
            }
            set
            {
                baseD2of5.fEnable = (value) ? 1 : 0;
                CallSetD2of5(m_pNativeObject, ref baseD2of5, (int)(D2Of5.Enable), 0);
            }
        }

        /// <summary>
        /// Boolean over fFixedLength with filter 2.
        /// </summary>
        public Boolean D2of5FixedLength
        {
            get
            {
                CallGetD2of5(m_pNativeObject, ref baseD2of5);
                return (baseD2of5.fFixedLength > 0) ? true : false;
            }
            set
            {
                baseD2of5.fFixedLength = (value) ? 1 : 0;
                CallSetD2of5(m_pNativeObject, ref baseD2of5, (int)(D2Of5.FixedLength), 0);
            }
        }

        /// <summary>
        /// A raw int with filter 4.
        /// </summary>
        public int D2of5Length1
        {
            get
            {
                CallGetD2of5(m_pNativeObject, ref baseD2of5);
                return baseD2of5.nLength1;
            }
            set
            {
                baseD2of5.nLength1 = value;
                CallSetD2of5(m_pNativeObject, ref baseD2of5, (int)(D2Of5.Length1), 0);
            }
        }

        /// <summary>
        /// A raw int with filter 8.
        /// </summary>
        public int D2of5Length2
        {
            get
            {
                CallGetD2of5(m_pNativeObject, ref baseD2of5);
                return baseD2of5.nLength2;
            }
            set
            {
                baseD2of5.nLength2 = value;
                CallSetD2of5(m_pNativeObject, ref baseD2of5, (int)(D2Of5.Length2), 0);
            }
        }

        #endregion
        #region GS1

        /// <summary>
        /// GS1 cache; all six of its fields are exposed as Booleans.
        /// </summary>
        private GS1Struct baseGS1;

        /// <summary>
        /// Boolean over fEnable14 with filter 1.
        /// </summary>
        public Boolean GS1Enable14
        {
            get
            {
                CallGetGS1(m_pNativeObject, ref baseGS1);
                return (baseGS1.fEnable14 > 0) ? true : false;
            }
            set
            {
                baseGS1.fEnable14 = (value) ? 1 : 0;
                CallSetGS1(m_pNativeObject, ref baseGS1, (int)(GS1.Enable14), 0);
            }
        }

        /// <summary>
        /// Boolean over fEnableLimited with filter 2.
        /// </summary>
        public Boolean GS1EnableLimited
        {
            get
            {
                CallGetGS1(m_pNativeObject, ref baseGS1);
                return (baseGS1.fEnableLimited > 0) ? true : false;
            }
            set
            {
                baseGS1.fEnableLimited = (value) ? 1 : 0;
                CallSetGS1(m_pNativeObject, ref baseGS1, (int)(GS1.EnableLimited), 0);
            }
        }

        /// <summary>
        /// Boolean over fEnableExpanded with filter 4.
        /// </summary>
        public Boolean GS1EnableExpanded
        {
            get
            {
                CallGetGS1(m_pNativeObject, ref baseGS1);
                return (baseGS1.fEnableExpanded > 0) ? true : false;
            }
            set
            {
                baseGS1.fEnableExpanded = (value) ? 1 : 0;
                CallSetGS1(m_pNativeObject, ref baseGS1, (int)(GS1.EnableExpanded), 0);
            }
        }

        /// <summary>
        /// Boolean over fConvertUPCEAN with filter 8.
        /// </summary>
        public Boolean GS1ConvertUPCEAN
        {
            get
            {
                CallGetGS1(m_pNativeObject, ref baseGS1);
                return (baseGS1.fConvertUPCEAN > 0) ? true : false;
            }
            set
            {
                baseGS1.fConvertUPCEAN = (value) ? 1 : 0;
                CallSetGS1(m_pNativeObject, ref baseGS1, (int)(GS1.ConvertUPCEAN), 0);
            }
        }

        /// <summary>
        /// Boolean over fEnableCCC with filter 16.
        /// </summary>
        public Boolean GS1EnableCCC
        {
            get
            {
                CallGetGS1(m_pNativeObject, ref baseGS1);
                return (baseGS1.fEnableCCC > 0) ? true : false;
            }
            set
            {
                baseGS1.fEnableCCC = (value) ? 1 : 0;
                CallSetGS1(m_pNativeObject, ref baseGS1, (int)(GS1.EnableCCC), 0);
            }
        }

        /// <summary>
        /// Boolean over fEnableCCAB with filter 32.
        /// </summary>
        public Boolean GS1EnableCCAB
        {
            get
            {
                CallGetGS1(m_pNativeObject, ref baseGS1);
                return (baseGS1.fEnableCCAB > 0) ? true : false;
            }
            set
            {
                baseGS1.fEnableCCAB = (value) ? 1 : 0;
                CallSetGS1(m_pNativeObject, ref baseGS1, (int)(GS1.EnableCCAB), 0);
            }
        }

        #endregion
        #region I2of5

        /// <summary>
        /// I2of5 cache of seven ints.
        /// </summary>
        private I2of5Struct baseI2of5;

        /// <summary>
        /// Boolean over fEnable with filter 1.
        /// </summary>
        public Boolean I2of5Enable
        {
            get
            {
                CallGetI2of5(m_pNativeObject, ref baseI2of5);
                return (baseI2of5.fEnable > 0) ? true : false;
            }
            set
            {
                baseI2of5.fEnable = (value) ? 1 : 0;
                CallSetI2of5(m_pNativeObject, ref baseI2of5, (int)(I2Of5.Enable), 0);
            }
        }
        /// <summary>
        /// Boolean over fFixedLength with filter 2.
        /// </summary>
        public Boolean I2of5FixedLength
        {
            get
            {
                CallGetI2of5(m_pNativeObject, ref baseI2of5);
                return (baseI2of5.fFixedLength > 0) ? true : false;
            }
            set
            {
                baseI2of5.fFixedLength = (value) ? 1 : 0;
                CallSetI2of5(m_pNativeObject, ref baseI2of5, (int)(I2Of5.FixedLength), 0);
            }
        }

        /// <summary>
        /// A raw int with filter 4.
        /// </summary>
        public int I2of5Length1
        {
            get
            {
                CallGetI2of5(m_pNativeObject, ref baseI2of5);
                return baseI2of5.nLength1;
            }
            set
            {
                baseI2of5.nLength1 = value;
                CallSetI2of5(m_pNativeObject, ref baseI2of5, (int)(I2Of5.Length1), 0);
            }
        }

        /// <summary>
        /// A raw int with filter 8.
        /// </summary>
        public int I2of5Length2
        {
            get
            {
                CallGetI2of5(m_pNativeObject, ref baseI2of5);
                return baseI2of5.nLength2;
            }
            set
            {
                baseI2of5.nLength2 = value;
                CallSetI2of5(m_pNativeObject, ref baseI2of5, (int)(I2Of5.Length2), 0);
            }
        }

        /// <summary>
        /// Boolean over fVerifyCD with filter 16.
        /// </summary>
        public Boolean I2of5VerifyCD
        {
            get
            {
                CallGetI2of5(m_pNativeObject, ref baseI2of5);
                return (baseI2of5.fVerifyCD > 0) ? true : false;
            }
            set
            {
                baseI2of5.fVerifyCD = (value) ? 1 : 0;
                CallSetI2of5(m_pNativeObject, ref baseI2of5, (int)(I2Of5.VerifyCD), 0);
            }
        }

        /// <summary>
        /// Boolean over fXmitCD with filter 32.
        /// </summary>
        public Boolean I2of5XmitCD
        {
            get
            {
                CallGetI2of5(m_pNativeObject, ref baseI2of5);
                return (baseI2of5.fXmitCD > 0) ? true : false;
            }
            set
            {
                baseI2of5.fXmitCD = (value) ? 1 : 0;
                CallSetI2of5(m_pNativeObject, ref baseI2of5, (int)(I2Of5.XmitCD), 0);
            }
        }

        /// <summary>
        /// Boolean over fXlateToEAN13 with filter 64, the highest I2Of5 bit.
        /// </summary>
        public Boolean I2of5XlateToEAN13
        {
            get
            {
                CallGetI2of5(m_pNativeObject, ref baseI2of5);
                return (baseI2of5.fXlateToEAN13 > 0) ? true : false;
            }
            set
            {
                baseI2of5.fXlateToEAN13 = (value) ? 1 : 0;
                CallSetI2of5(m_pNativeObject, ref baseI2of5, (int)(I2Of5.XlateToEAN13), 0);
            }
        }
        #endregion
        #region MSI

        /// <summary>
        /// MSI cache of seven ints.
        /// </summary>
        private MSIStruct baseMSI;

        /// <summary>
        /// Boolean over fEnable with filter 1.
        /// </summary>
        public Boolean MSIEnable
        {
            get
            {
                CallGetMSI(m_pNativeObject, ref baseMSI);
                return (baseMSI.fEnable > 0) ? true : false;
            }
            set
            {
                baseMSI.fEnable = (value) ? 1 : 0;
                CallSetMSI(m_pNativeObject, ref baseMSI, (int)(MSI.Enable), 0);
            }
        }
        /// <summary>
        /// Boolean over fFixedLength with filter 2.
        /// </summary>
        public Boolean MSIFixedLength
        {
            get
            {
                CallGetMSI(m_pNativeObject, ref baseMSI);
                return (baseMSI.fFixedLength > 0) ? true : false;
            }
            set
            {
                baseMSI.fFixedLength = (value) ? 1 : 0;
                CallSetMSI(m_pNativeObject, ref baseMSI, (int)(MSI.FixedLength), 0);
            }
        }

        /// <summary>
        /// A raw int with filter 4.
        /// </summary>
        public int MSILength1
        {
            get
            {
                CallGetMSI(m_pNativeObject, ref baseMSI);
                return baseMSI.nLength1;
            }
            set
            {
                baseMSI.nLength1 = value;
                CallSetMSI(m_pNativeObject, ref baseMSI, (int)(MSI.Length1), 0);
            }
        }

        /// <summary>
        /// A raw int with filter 8.
        /// </summary>
        public int MSILength2
        {
            get
            {
                CallGetMSI(m_pNativeObject, ref baseMSI);
                return baseMSI.nLength2;
            }
            set
            {
                baseMSI.nLength2 = value;
                CallSetMSI(m_pNativeObject, ref baseMSI, (int)(MSI.Length2), 0);
            }
        }

        /// <summary>
        /// Boolean over fUse2CDs with filter 16 (MSI.Use2CDS).
        /// </summary>
        public Boolean MSIUse2CDs
        {
            get
            {
                CallGetMSI(m_pNativeObject, ref baseMSI);
                return (baseMSI.fUse2CDs > 0) ? true : false;
            }
            set
            {
                baseMSI.fUse2CDs = (value) ? 1 : 0;
                CallSetMSI(m_pNativeObject, ref baseMSI, (int)(MSI.Use2CDS), 0);
            }
        }

        /// <summary>
        /// Boolean over fXmitCD with filter 32.
        /// </summary>
        public Boolean MSIXmitCD
        {
            get
            {
                CallGetMSI(m_pNativeObject, ref baseMSI);
                return (baseMSI.fXmitCD > 0) ? true : false;
            }
            set
            {
                baseMSI.fXmitCD = (value) ? 1 : 0;
                CallSetMSI(m_pNativeObject, ref baseMSI, (int)(MSI.XmitCD), 0);
            }
        }

        /// <summary>
        /// Boolean over fUseMod10Mod11CDAlg with filter 64.
        /// </summary>
        public Boolean MSIUseMod10Mod11CDAlg
        {
            get
            {
                CallGetMSI(m_pNativeObject, ref baseMSI);
                return (baseMSI.fUseMod10Mod11CDAlg > 0) ? true : false;
            }
            set
            {
                baseMSI.fUseMod10Mod11CDAlg = (value) ? 1 : 0;
                CallSetMSI(m_pNativeObject, ref baseMSI, (int)(MSI.UseMod10Mod11CDAlg), 0);
            }
        }

        #endregion
        #region UPCEAN

        /// <summary>
        /// UPCEAN cache of twenty ints; every UPCEAN setter sends all of them with a single filter
        /// bit.
        /// </summary>
        private UPCEANStruct baseUPCEAN;

        /// <summary>
        /// Boolean over fEnableUPCA with filter 1.
        /// </summary>
        public Boolean UPCEANEnableUPCA
        {
            get
            {
                CallGetUPCEAN(m_pNativeObject, ref baseUPCEAN);
                return (baseUPCEAN.fEnableUPCA > 0) ? true : false;
            }
            set
            {
                baseUPCEAN.fEnableUPCA = (value) ? 1 : 0;
                CallSetUPCEAN(m_pNativeObject, ref baseUPCEAN, (int)(UPCEAN.EnableUPCA), 0);
            }
        }

        /// <summary>
        /// Boolean over fEnableUPCE with filter 2.
        /// </summary>
        public Boolean UPCEANEnableUPCE
        {
            get
            {
                CallGetUPCEAN(m_pNativeObject, ref baseUPCEAN);
                return (baseUPCEAN.fEnableUPCE > 0) ? true : false;
            }
            set
            {
                baseUPCEAN.fEnableUPCE = (value) ? 1 : 0;
                CallSetUPCEAN(m_pNativeObject, ref baseUPCEAN, (int)(UPCEAN.EnableUPCE), 0);
            }
        }

        /// <summary>
        /// Boolean over fEnableUPCE1 with filter 4.
        /// </summary>
        public Boolean UPCEANEnableUPCE1
        {
            get
            {
                CallGetUPCEAN(m_pNativeObject, ref baseUPCEAN);
                return (baseUPCEAN.fEnableUPCE1 > 0) ? true : false;
            }
            set
            {
                baseUPCEAN.fEnableUPCE1 = (value) ? 1 : 0;
                CallSetUPCEAN(m_pNativeObject, ref baseUPCEAN, (int)(UPCEAN.EnableUPCE1), 0);
            }
        }

        /// <summary>
        /// Boolean over fEnableEAN8 with filter 8.
        /// </summary>
        public Boolean UPCEANEnableEAN8
        {
            get
            {
                CallGetUPCEAN(m_pNativeObject, ref baseUPCEAN);
                return (baseUPCEAN.fEnableEAN8 > 0) ? true : false;
            }
            set
            {
                baseUPCEAN.fEnableEAN8 = (value) ? 1 : 0;
                CallSetUPCEAN(m_pNativeObject, ref baseUPCEAN, (int)(UPCEAN.EnableEAN8), 0);
            }
        }

        /// <summary>
        /// Boolean over fEnableEAN13 with filter 16.
        /// </summary>
        public Boolean UPCEANEnableEAN13
        {
            get
            {
                CallGetUPCEAN(m_pNativeObject, ref baseUPCEAN);
                return (baseUPCEAN.fEnableEAN13 > 0) ? true : false;
            }
            set
            {
                baseUPCEAN.fEnableEAN13 = (value) ? 1 : 0;
                CallSetUPCEAN(m_pNativeObject, ref baseUPCEAN, (int)(UPCEAN.EnableEAN13), 0);
            }
        }

        /// <summary>
        /// Boolean over fEnableEANBklnd with filter 32.
        /// </summary>
        public Boolean UPCEANEnableEANBklnd
        {
            get
            {
                CallGetUPCEAN(m_pNativeObject, ref baseUPCEAN);
                return (baseUPCEAN.fEnableEANBklnd > 0) ? true : false;
            }
            set
            {
                baseUPCEAN.fEnableEANBklnd = (value) ? 1 : 0;
                CallSetUPCEAN(m_pNativeObject, ref baseUPCEAN, (int)(UPCEAN.EnableEANBklnd), 0);
            }
        }

        /// <summary>
        /// An int despite the flag name EnableSupplement (64); the value goes into nSupplement
        /// unchanged.
        /// </summary>
        public int UPCEANSupplement
        {
            get
            {
                CallGetUPCEAN(m_pNativeObject, ref baseUPCEAN);
                return baseUPCEAN.nSupplement;
            }
            set
            {
                baseUPCEAN.nSupplement = value;
                CallSetUPCEAN(m_pNativeObject, ref baseUPCEAN, (int)(UPCEAN.EnableSupplement), 0);
            }
        }

        /// <summary>
        /// An int in nSupRedundancy, sent with filter 128 (EnableSupRedundancy).
        /// </summary>
        public int UPCEANSupRedundancy
        {
            get
            {
                CallGetUPCEAN(m_pNativeObject, ref baseUPCEAN);
                return baseUPCEAN.nSupRedundancy;
            }
            set
            {
                baseUPCEAN.nSupRedundancy = value;
                CallSetUPCEAN(m_pNativeObject, ref baseUPCEAN, (int)(UPCEAN.EnableSupRedundancy), 0);
            }
        }

        /// <summary>
        /// Boolean over fXmitUPCACD with filter 256.
        /// </summary>
        public Boolean UPCEANXmitUPCACD
        {
            get
            {
                CallGetUPCEAN(m_pNativeObject, ref baseUPCEAN);
                return (baseUPCEAN.fXmitUPCACD > 0) ? true : false;
            }
            set
            {
                baseUPCEAN.fXmitUPCACD = (value) ? 1 : 0;
                CallSetUPCEAN(m_pNativeObject, ref baseUPCEAN, (int)(UPCEAN.XmitUPCACD), 0);
            }
        }

        /// <summary>
        /// Boolean over fXmitUPCECD with filter 512.
        /// </summary>
        public Boolean UPCEANXmitUPCECD
        {
            get
            {
                CallGetUPCEAN(m_pNativeObject, ref baseUPCEAN);
                return (baseUPCEAN.fXmitUPCECD > 0) ? true : false;
            }
            set
            {
                baseUPCEAN.fXmitUPCECD = (value) ? 1 : 0;
                CallSetUPCEAN(m_pNativeObject, ref baseUPCEAN, (int)(UPCEAN.XmitUPCECD), 0);
            }
        }

        /// <summary>
        /// Boolean over fXmitUPCE1CD with filter 1024.
        /// </summary>
        public Boolean UPCEANXmitUPCE1CD
        {
            get
            {
                CallGetUPCEAN(m_pNativeObject, ref baseUPCEAN);
                return (baseUPCEAN.fXmitUPCE1CD > 0) ? true : false;
            }
            set
            {
                baseUPCEAN.fXmitUPCE1CD = (value) ? 1 : 0;
                CallSetUPCEAN(m_pNativeObject, ref baseUPCEAN, (int)(UPCEAN.XmitUPCE1CD), 0);
            }
        }

        /// <summary>
        /// A raw int in nXmitUPCAPre with filter 2048.
        /// </summary>
        public int UPCEANXmitUPCAPre
        {
            get
            {
                CallGetUPCEAN(m_pNativeObject, ref baseUPCEAN);
                return baseUPCEAN.nXmitUPCAPre;
            }
            set
            {
                baseUPCEAN.nXmitUPCAPre = value;
                CallSetUPCEAN(m_pNativeObject, ref baseUPCEAN, (int)(UPCEAN.XmitUPCAPre), 0);
            }
        }

        /// <summary>
        /// A raw int in nXmitUPCEPre with filter 4096.
        /// </summary>
        public int UPCEANXmitUPCEPre
        {
            get
            {
                CallGetUPCEAN(m_pNativeObject, ref baseUPCEAN);
                return baseUPCEAN.nXmitUPCEPre;
            }
            set
            {
                baseUPCEAN.nXmitUPCEPre = value;
                CallSetUPCEAN(m_pNativeObject, ref baseUPCEAN, (int)(UPCEAN.XmitUPCEPre), 0);
            }
        }

        /// <summary>
        /// A raw int in nXmitUPCE1Pre with filter 8192.
        /// </summary>
        public int UPCEANXmitUPCE1Pre
        {
            get
            {
                CallGetUPCEAN(m_pNativeObject, ref baseUPCEAN);
                return baseUPCEAN.nXmitUPCE1Pre;
            }
            set
            {
                baseUPCEAN.nXmitUPCE1Pre = value;
                CallSetUPCEAN(m_pNativeObject, ref baseUPCEAN, (int)(UPCEAN.XmitUPCE1Pre), 0);
            }
        }

        #endregion
        #region PDF417

        /// <summary>
        /// PDF417 cache of three ints.
        /// </summary>
        private PDF417Struct basePDF417;

        /// <summary>
        /// Boolean over fEnable417 with filter 1.
        /// </summary>
        public Boolean PDF417Enable
        {
            get
            {
                CallGetPDF417(m_pNativeObject, ref basePDF417);
                return (basePDF417.fEnable417 > 0) ? true : false;
            }
            set
            {
                basePDF417.fEnable417 = (value) ? 1 : 0;
                CallSetPDF417(m_pNativeObject, ref basePDF417, (int)(PDF417.Enable), 0);
            }
        }

        /// <summary>
        /// Boolean over fEnableMicro417 with filter 2.
        /// </summary>
        public Boolean PDF417EnableMicro
        {
            get
            {
                CallGetPDF417(m_pNativeObject, ref basePDF417);
                return (basePDF417.fEnableMicro417 > 0) ? true : false;
            }
            set
            {
                basePDF417.fEnableMicro417 = (value) ? 1 : 0;
                CallSetPDF417(m_pNativeObject, ref basePDF417, (int)(PDF417.EnableMicro), 0);
            }
        }

        /// <summary>
        /// Boolean over fEnable128Emulation with filter 4 (PDF417.Enable128).
        /// </summary>
        public Boolean PDF417Enable128Emulation
        {
            get
            {
                CallGetPDF417(m_pNativeObject, ref basePDF417);
                return (basePDF417.fEnable128Emulation > 0) ? true : false;
            }
            set
            {
                basePDF417.fEnable128Emulation = (value) ? 1 : 0;
                CallSetPDF417(m_pNativeObject, ref basePDF417, (int)(PDF417.Enable128), 0);
            }
        }
        #endregion
        #region DataMatrix

        /// <summary>
        /// DataMatrix cache; it mixes one Boolean field with two int fields.
        /// </summary>
        private DMATRIXStruct baseDMatrix;

        /// <summary>
        /// Boolean over fEnableDM with filter 1.
        /// </summary>
        public Boolean DataMatrixEnable
        {
            get
            {
                CallGetDataMatrix(m_pNativeObject, ref baseDMatrix);
                return (baseDMatrix.fEnableDM > 0) ? true : false;
            }
            set
            {
                baseDMatrix.fEnableDM = (value) ? 1 : 0;
                CallSetDataMatrix(m_pNativeObject, ref baseDMatrix, (int)(DMatrix.Enable), 0);
            }
        }

        /// <summary>
        /// Exposed as a raw int because nEnableInverseDM is an n field; it is sent with filter 2
        /// (DMatrix.Inverse).
        /// </summary>
        public int DataMatrixEnableInverse
        {
            get
            {
                CallGetDataMatrix(m_pNativeObject, ref baseDMatrix);
                return baseDMatrix.nEnableInverseDM;
            }
            set
            {
                baseDMatrix.nEnableInverseDM = value;
                CallSetDataMatrix(m_pNativeObject, ref baseDMatrix, (int)(DMatrix.Inverse), 0);
            }
        }

        /// <summary>
        /// A raw int in nEnableMirrorDM, sent with filter 4 (DMatrix.EnableMirror).
        /// </summary>
        public int DataMatrixEnableMirror
        {
            get
            {
                CallGetDataMatrix(m_pNativeObject, ref baseDMatrix);
                return baseDMatrix.nEnableMirrorDM;
            }
            set
            {
                baseDMatrix.nEnableMirrorDM = value;
                CallSetDataMatrix(m_pNativeObject, ref baseDMatrix, (int)(DMatrix.EnableMirror), 0);
            }
        }

        #endregion
        #region QRCode

        /// <summary>
        /// QRCode cache; nEnableInverseQR is its only int field.
        /// </summary>
        private QRCODEStruct baseQRCode;

        /// <summary>
        /// Boolean over fEnableQR with filter 1.
        /// </summary>
        public Boolean QRCodeEnable
        {
            get
            {
                CallGetQRCode(m_pNativeObject, ref baseQRCode);
                return (baseQRCode.fEnableQR > 0) ? true : false;
            }
            set
            {
                baseQRCode.fEnableQR = (value) ? 1 : 0;
                CallSetQRCode(m_pNativeObject, ref baseQRCode, (int)(QRCode.Enable), 0);
            }
        }

        /// <summary>
        /// A raw int in nEnableInverseQR, sent with filter 2 (QRCode.Inverse).
        /// </summary>
        public int QRCodeEnableInverse
        {
            get
            {
                CallGetQRCode(m_pNativeObject, ref baseQRCode);
                return baseQRCode.nEnableInverseQR;
            }
            set
            {
                baseQRCode.nEnableInverseQR = value;
                CallSetQRCode(m_pNativeObject, ref baseQRCode, (int)(QRCode.Inverse), 0);
            }
        }

        /// <summary>
        /// Boolean over fEnableMicroQR with filter 4.
        /// </summary>
        public Boolean QRCodeEnableMicro
        {
            get
            {
                CallGetQRCode(m_pNativeObject, ref baseQRCode);
                return (baseQRCode.fEnableMicroQR > 0) ? true : false;
            }
            set
            {
                baseQRCode.fEnableMicroQR = (value) ? 1 : 0;
                CallSetQRCode(m_pNativeObject, ref baseQRCode, (int)(QRCode.EnableMicro), 0);
            }
        }
        #endregion
        #region Maxicode

        /// <summary>
        /// Maxicode cache. It holds a single field, so each refill and each send carries just that
        /// one int.
        /// </summary>
        private MAXICODEStruct baseMaxicode;

        /// <summary>
        /// Boolean over fEnableMaxicode, sent with filter 1, which for this enum is also the value
        /// of All.
        /// </summary>
        public Boolean MaxicodeEnable
        {
            get
            {
                CallGetMaxicode(m_pNativeObject, ref baseMaxicode);
                return (baseMaxicode.fEnableMaxicode > 0) ? true : false;
            }
            set
            {
                baseMaxicode.fEnableMaxicode = (value) ? 1 : 0;
                CallSetMaxicode(m_pNativeObject, ref baseMaxicode, (int)(Maxicode.Enable), 0);
            }
        }

        #endregion
    }
}
