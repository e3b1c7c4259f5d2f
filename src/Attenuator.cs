using System;

namespace NetAPI
{
    /// <summary>
    /// Drives RFID module power, attenuator power and the attenuation bits through one output
    /// register of an I2C GPIO expander.
    /// </summary>
    public class Attenuator
    {
        #region GPIO Expander Addresses

        const byte gpioExtAddress = 0x21;

        #endregion

        #region GPIO Expander Bits

        const byte RFID_PWR_EN = 0x80;
        const byte RFID_ATTN_EN = 0x40;
        const byte LATCH = 0x20;
        const byte ATTEN_MASK = 0x1F;

        #endregion

        LowLevelAPI api;

        int level;

        public Attenuator()
        {
            api = new LowLevelAPI();

            if (!api.I2cProbe(gpioExtAddress))
            {
                throw new Exception("Unable to talk to GPIO extender on display board");
            }
        }

        public void Init()
        {
            //Get a pointer to the params we want to set
            byte[] param = new byte[] { 0x01 }; //Table 7-5, output register
            byte[] value = new byte[1];

            //Zero the output register
            api.I2cWrite(gpioExtAddress, param, value);

            //Set the direction to output
            param[0] = 0x03;
            // Direction is written only after the output register is zeroed, so every pin starts
            // driving low.
            api.I2cWrite(gpioExtAddress, param, value);
        }

        public void SetRFIDModulePower(bool on)
        {
            //param pointer
            byte[] param = new byte[] { 0x01 };
            byte[] value = new byte[1];

            // Read-modify-write keeps the other expander bits, including the attenuation level and
            // the other power bit.
            api.I2cRead(gpioExtAddress, param, ref value);

            //Mask out the power enable bit
            if(on)
                value[0] |= RFID_PWR_EN;
            else
                value[0] &= unchecked((byte)~RFID_PWR_EN);

            api.I2cWrite(gpioExtAddress, param, value);
        }

        public void SetAttenuatorPower(bool on)
        {
            //param pointer
            byte[] param = new byte[] { 0x01 };
            byte[] value = new byte[1];

            api.I2cRead(gpioExtAddress, param, ref value);

            //Mask out the power enable bit
            if (on)
                value[0] |= RFID_ATTN_EN;
            else
                value[0] &= unchecked((byte)~RFID_ATTN_EN);

            api.I2cWrite(gpioExtAddress, param, value);
        }

        public void SetAttenuationLevel(int level)
        {
            //param pointer
            byte[] param = new byte[] { 0x01 };
            byte[] value = new byte[1];

            //Upper and lower bounds checking
            if (level < 0)
                level = 0;
            if (level > 155)
                level = 155;

            this.level = level;

            //Extract ASB and LSB from LEVEL
            byte ASB = (byte)(level / 10);
            bool LSB = false;
            if (level % 10 != 0)
                LSB = true;

            //Read current output register value
            api.I2cRead(gpioExtAddress, param, ref value);

            //Mask out attenuation value
            value[0] &= unchecked((byte)~ATTEN_MASK);

            //Set attenuation
            //Turn on attenuation bits for each step, have to mask out bit 0
            value[0] |= (byte)((ASB & 0x0F) << 1);

            //Set least significant bit on if need be
            if (LSB)
                value[0] |= 0x01;

            // Bits are written before the latch is raised, so they are already stable when it
            // latches.
            api.I2cWrite(gpioExtAddress, param, value);

            //Latch new attenuation level

            //Set it
            value[0] |= LATCH;

            api.I2cWrite(gpioExtAddress, param, value);

            //Wait a millisecond then unset it
            System.Threading.Thread.Sleep(1);

            value[0] &= unchecked((byte)~LATCH);
            api.I2cWrite(gpioExtAddress, param, value);
        }

        public int CurrentLevel
        {
            get { return level; }
        }

    }
}
