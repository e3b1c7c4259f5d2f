/*
 * Drives an RFID encoder. The RFID_API constructor opens a ThingMagic serial reader and the
 * attenuator board, loads attenuation and read/write power from a config file or defaults, and
 * runs PowerUp. PowerUp powers the attenuator and module, sets the level, and then connects and
 * configures the reader. PowerAPI events call PowerDown on suspend or off and PowerUp on resume.
 * EncodeTag writes an EPC, reads it back, and throws a specific exception when the write fails,
 * several tags answer, or the EPC differs. Dispose destroys the reader and powers the hardware
 * down.
 */
using System;
using RFID.ThingMagic;
using System.IO;
using System.Windows.Forms;
using RFID.ThingMagic.Gen2;

namespace NetAPI
{
    public class MultipleTagsException : Exception
    {
        public MultipleTagsException()
            : base("Multiple tags detected in the field") { }
    }

    public class TagWriteFailedException : Exception
    {
        public TagWriteFailedException()
            : base("Tag failed to write") { }
    }

    public class TagVerifyFailedException : Exception
    {
        public TagVerifyFailedException()
            : base("Tag verification failed")
        {
            // Constructing this exception prints a checkerboard diagnostic label, so every verify
            // failure in EncodeTag also produces a printed label.
            PrinterAPI api = new PrinterAPI();
            api.PrintDiagnosticLabel(PrinterAPI.DiagnosticLabels.Checkerboard);
        }
    }

    public class RFID_API : IDisposable
    {
        const int attenuatorStep = 5; //5 dB steps
        const int readTimeout = 250; //milliseconds
        const int feedDistance = 60;

        #region Reader Setup
        const string readerURI = "COM3";
        const int defaultWritePower = 1700;
        const int defaultReadPower = 1500;
        const int defaultAttenuator = 40;

        #endregion

        SerialReader reader;
        Attenuator attenuator;

        EmeraldPrintEngine pe;
        PowerAPI apiPower;

        int writePower;
        int readPower;
        int attenuationValue;

        public RFID_API()
        {
            #region Init attributes

            // Both objects are created outside the try below, so a failure here reaches the caller
            // without Dispose running.
            reader = new SerialReader(readerURI);
            attenuator = new Attenuator();
            
            #endregion

            #region Power Init

            pe = new EmeraldPrintEngine();

            apiPower = new PowerAPI();

            apiPower.UserIdle += new EventHandler(apiPower_UserIdle);
            apiPower.Idle += new EventHandler(apiPower_Idle);
            apiPower.On += new EventHandler(apiPower_On);
            apiPower.Off += new EventHandler(apiPower_Off);
            apiPower.Suspend += new EventHandler(apiPower_Suspend);
            apiPower.Resume += new EventHandler(apiPower_Resume);

            #endregion

            // A failed start releases what it has taken, as Dispose does, before the exception
            // reaches the caller.
            try
            {
                //Initialize configs
                if (File.Exists("\\windows\\RFIDConfig.txt"))
                {
                    using (StreamReader sr = new StreamReader("\\windows\\RFIDConfig.txt"))
                    {
                        string line;
                        while ((line = sr.ReadLine()) != null)
                        {
                            string[] parts = line.Split(new char[] { ',' });
                            // A line is applied only when it has at least five comma-separated
                            // fields and the fifth equals SET; the first field is ignored. For
                            // example, "x,40,15,17,SET" gives attenuation 40, read power 1500 and
                            // write power 1700. With several SET lines the last one wins. If the
                            // file exists but has no SET line, all three values stay zero, because
                            // defaults are used only when the file is absent. A non-numeric field
                            // makes Convert throw into the catch.
                            if (parts.Length > 4 && parts[4].CompareTo("SET") == 0) //char[4] == flag
                            {
                                //Set attenuation, readpower, writepower
                                attenuationValue = Convert.ToInt32(parts[1]);
                                readPower = Convert.ToInt32(parts[2]) * 100;
                                writePower = Convert.ToInt32(parts[3]) * 100;
                            }
                        }
                    }
                }
                else
                {
                    attenuationValue = defaultAttenuator;
                    readPower = defaultReadPower;
                    writePower = defaultWritePower;
                }

                PowerUp();
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        #region Property accessors

        public int Attenuation
        {
            get
            {
                return attenuator.CurrentLevel;
            }
            set
            {
                // Values outside 1 to 154 are silently ignored, whereas SetAttenuationLevel clamps
                // to 0 to 155. The getter reports the attenuator's stored level, not
                // attenuationValue.
                if (value > 0 && value < 155)
                {
                    attenuationValue = value;
                    attenuator.SetAttenuationLevel(attenuationValue);
                }
            }
        }

        public int ReadPower
        {
            get
            {
                return readPower;
            }
            set
            {
                readPower = value;
                // The new value goes to the live reader at once, and PowerUp applies the stored
                // value again after a resume.
                reader.ParamSet("/reader/radio/readPower", readPower);
            }
        }

        public int WritePower
        {
            get
            {
                return writePower;
            }
            set
            {
                writePower = value;
                reader.ParamSet("/reader/radio/writePower", writePower);
            }
        }

        public Password AccessPassword
        {
            get
            {
                return (Password)reader.ParamGet("/reader/gen2/accessPassword");
            }
            set
            {
                reader.ParamSet("/reader/gen2/accessPassword", value);
            }
        }

        #endregion

        private void PowerUp()
        {
            // Init zeroes the expander's outputs and sets them as outputs, so it must come first.
            // The enable and level setters that follow each read, modify and write the register,
            // so they keep each other's bits.
            attenuator.Init();
            attenuator.SetAttenuatorPower(true);
            attenuator.SetRFIDModulePower(true);
            attenuator.SetAttenuationLevel(attenuationValue);

            #region ThingMagic Set up

            // The reader is connected only after the module has been powered through the expander.
            reader.Connect();

            //Set reader module settings
            reader.ParamSet("/reader/baudRate", 115200);
            reader.ParamSet("/reader/region/id", Reader.Region.NA);
            reader.ParamSet("/reader/radio/readPower", readPower);
            reader.ParamSet("/reader/radio/writePower", writePower);


            #endregion
        }

        private void PowerDown()
        {
            attenuator.SetRFIDModulePower(false);
            attenuator.SetAttenuatorPower(false);
        }

        public void EncodeTag(byte[] epc)
        {
            TagData t = new TagData(epc);

            try
            {
                // A null filter writes to whichever tag answers. Any failure is rethrown as
                // TagWriteFailedException, and the original exception is dropped.
                reader.WriteTag(null, t);
            }
            catch
            {
                throw new TagWriteFailedException();
            }

            // Reads for readTimeout, 250 ms, to verify the write; the write counts as good only
            // when exactly one tag is seen.
            TagReadData[] tags = reader.Read(readTimeout);

            //Check for multiple tags
            if (tags.Length > 1)
            {
                throw new MultipleTagsException();
            }

            // No tag, or an EPC shorter than the one written, fails the check. Only the first
            // epc.Length bytes of the read EPC are compared.
            if (tags.Length == 0 || tags[0].Epc.Length < epc.Length)
            {
                throw new TagVerifyFailedException();
            }
            for (int i = 0; i < epc.Length; i++)
            {
                if (epc[i] != tags[0].Epc[i])
                {
                    throw new TagVerifyFailedException();
                }
            }
        }

        public object ExecuteTagOp(TagOp tagOP, TagFilter target)
        {
            return reader.ExecuteTagOp(tagOP, target);
        }

        public Reader RFID_Reader
        {
            get
            {
                return reader;
            }
        }

        #region Power mgmt functions

        /// <summary>
        /// Off is handled like Suspend. On, Idle and UserIdle are subscribed but do nothing.
        /// </summary>
        void apiPower_UserIdle(object sender, EventArgs args) { }

        void apiPower_Idle(object sender, EventArgs args) { }

        void apiPower_On(object sender, EventArgs args) { }

        void apiPower_Suspend(object sender, EventArgs args)
        {
            PowerDown();
        }

        void apiPower_Resume(object sender, EventArgs args)
        {
            PowerUp();
        }

        void apiPower_Off(object sender, EventArgs args)
        {
            PowerDown();
        }

        #endregion

        public void Dispose()
        {
            // The reader is destroyed before PowerDown cuts module and attenuator power, and
            // apiPower is disposed afterwards.
            if (reader != null)
            {
                reader.Destroy();
                PowerDown();
            }
            if (apiPower != null)
                apiPower.Dispose();
        }
    }
}
