using System;

namespace Alchemy.Hardware.Neurosky.ThinkGear
{
    /// <summary>
    /// Carries one eSense reading: signal quality, attention, meditation and eight band powers.
    /// </summary>
    public class EsenseEventArgs : PacketReceivedEventArgs
    {
        /// <summary>
        /// Indicates the quality of a signal. 0-high to 200-no signal
        /// </summary>
        public int PoorSignal { get; set; }
        /// <summary>
        /// Attention estimates
        /// </summary>
        public int Attention { get; set; }
        /// <summary>
        /// Meditation estimates
        /// </summary>
        public int Meditation { get; set; }
        /// <summary>
        /// 8 bands of raw EEG power
        /// </summary>
        public uint[] EegBands { get; set; }
        /// <summary>
        /// Raw packet bytes, null when built from a JSON record.
        /// </summary>
        public byte[] RawPacket { get; set; }
        /// <summary>
        /// default constructor
        /// </summary>
        public EsenseEventArgs()
        {
            // Int32.MaxValue marks each reading as missing until it is set.
            this.PoorSignal = this.Attention = this.Meditation = Int32.MaxValue;
        }
        /// <summary>
        /// parameterised constructor without rawpacket
        /// </summary>
        public EsenseEventArgs(int taskId,int poorSignal,int attention,int meditation, uint[] eegBands)
            : base(taskId)
        {
            this.PoorSignal = poorSignal;
            this.Attention = attention;
            this.Meditation = meditation;
            this.EegBands = eegBands;
            this.RawPacket = null;
        }
        /// <summary>
        /// paramterized constructor with raw packet
        /// </summary>
        public EsenseEventArgs(int taskId, int poorSignal, int attention, int meditation, uint[] eegBands,byte[] rawPacket)
            : base(taskId)
        {
            this.PoorSignal = poorSignal;
            this.Attention = attention;
            this.Meditation = meditation;
            this.EegBands = eegBands;
            this.RawPacket = rawPacket;
        }
    }
}
