/*
 * Event data for one blink record, which the connector fills from the record's blinkStrength
 * field.
 */
namespace Alchemy.Hardware.Neurosky.ThinkGear
{
    public class BlinkEventArgs : PacketReceivedEventArgs
    {
        public int BlinkStrength { get; set; }
        public BlinkEventArgs(int taskId,int blinkStrength)
            : base(taskId)
        {
            this.BlinkStrength = blinkStrength;
        }
    }
}
