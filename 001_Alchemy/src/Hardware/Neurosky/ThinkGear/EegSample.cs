using System;
using System.Text;
using Alchemy.Helpers;

namespace Alchemy.Hardware.Neurosky.ThinkGear
{
    /// <summary>
    /// One raw EEG reading with the time it was created.
    /// </summary>
    public class EegSample
    {
        /// <summary>
        /// Time at which the sample was acquired  
        /// </summary>
        public DateTime TimeStamp { get; set; }
        /// <summary>
        /// Value of EEG read
        /// </summary>
        public int Value { get; set; }
        /// <summary>
        /// Returns the Raw EEG data packet
        /// </summary>
        public byte[] RawEegPacket
        {
            get
            {
                byte[] valueBytes = BitConverter.GetBytes(this.Value);
                // The checksum is the inverted low byte of the sum of code, size and both value
                // bytes; for Value 0x0102 that is ~(0x80+0x02+0x01+0x02) = ~0x85 = 0x7A.
                var checkSum = (byte)~((byte)ThinkGearPacketCodes.RAW_WAVE + (byte)ThinkGearPacketSizes.RAW_WAVE_SIZE + valueBytes[1] + valueBytes[0]);
                // Layout: two sync bytes, payload length 4, raw-wave code, value size 2, high
                // byte, low byte, checksum.
                byte[] eegRawPacket = { (byte)ThinkGearPacketCodes.SYNC, (byte)ThinkGearPacketCodes.SYNC, 0X04, (byte)ThinkGearPacketCodes.RAW_WAVE, (byte)ThinkGearPacketSizes.RAW_WAVE_SIZE, 0x00, 0x00, 0x00 };
                // valueBytes comes from BitConverter in little-endian order, so valueBytes[1] is the
                // high byte and is written first; only the low 16 bits of Value are kept.
                eegRawPacket[5] = valueBytes[1]; eegRawPacket[6] = valueBytes[0];
                eegRawPacket[7] = checkSum;
                return eegRawPacket;
            }
        }
        /// <summary>
        /// Constructor for sample
        /// </summary>
        public EegSample(int eegValue)
        {
            this.TimeStamp = TimeHelper.GetTimeStamp;
            this.Value = eegValue;
        }
        /// <summary>
        /// Parameterless constructor leaves TimeStamp and Value at their defaults.
        /// </summary>
        public EegSample() { }
    }
}
