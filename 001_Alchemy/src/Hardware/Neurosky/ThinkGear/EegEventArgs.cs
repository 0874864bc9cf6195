namespace Alchemy.Hardware.Neurosky.ThinkGear
{
    /// <summary>
    /// Carries a batch of raw EEG samples for one operation.
    /// </summary>
    public class EegEventArgs : PacketReceivedEventArgs
    {
        /// <summary>
        /// EEG value only
        /// </summary>
        public EegSample[] EegValue { get; set; }
        /// <summary>
        /// constructor for Eeg event args
        /// </summary>
        public EegEventArgs(int taskId,EegSample[] eegValue):base(taskId)
        {
            EegValue = eegValue;
        }
    }
}
