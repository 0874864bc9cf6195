/*
 * Defines the ThinkGear protocol constants: the code bytes and payload sizes used to frame binary
 * packets, plus enums naming packet kinds, eSense kinds and achievements.
 */
namespace Alchemy.Hardware.Neurosky.ThinkGear
{
    public enum StandardAchievements
    {
        MaxAttention,
        MaxMeditation,
        Scatterbrain,
        StressedOut,
        FocusTrainee,
        FocusExpert,
        FocusMaster,
        ZenTrainee,
        ZenExpert,
        ZenMaster,
        InstantFocus,
        InstantCalm,
        ZoneTrainee,
        ZoneExpert,
        ZoneMaster,
        OldTimer
    }

    public enum EsenseType { Attention, Meditation };

    /// <summary>
    /// EegSample.RawEegPacket frames a raw-wave packet as SYNC, SYNC, a length byte, RAW_WAVE,
    /// RAW_WAVE_SIZE, two value bytes and a checksum.
    /// </summary>
    public enum ThinkGearPacketCodes : byte
    {
        SYNC = 0xAA,
        EXCODE = 0x55,
        POOR_SIGNAL = 0x02,
        ATTENTION = 0x04,
        MEDITATION = 0x05,
        RAW_WAVE = 0x80,
        FFT_ASIC = 0x82,
        ASIC_EEG_POWER = 0x83,
        FFT_ASIC_0HZ = 0xf1,
        BLINK_STRENGTH = 0x16
    }

    public enum ThinkGearPacketSizes : byte
    {
        POOR_SIGNAL_SIZE = 0x01,
        ATTENTION_SIZE = 0x01,
        MEDITATION_SIZE = 0x01,
        /// <summary>
        /// Two bytes, written high byte first, so a raw sample keeps only the low 16 bits of its
        /// value.
        /// </summary>
        RAW_WAVE_SIZE = 0x02,
        FFT_ASIC_SIZE = 0x04,
        ASIC_EEG_POWER_SIZE = 0x18,
        FFT_ASIC_0HZ_SIZE = 0x04,
        BLINK_STRENGTH_SIZE = 0x01
    }

    public enum ThinkGearPacketTypes { RawEEG, Esense, Blink, Authorization, PoorSignal }
}
