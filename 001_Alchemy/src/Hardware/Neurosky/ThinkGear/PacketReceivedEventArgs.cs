using System;

namespace Alchemy.Hardware.Neurosky.ThinkGear
{
    /// <summary>
    /// Represents the method that handles PacketReceived events.
    /// </summary>
    public delegate void PacketReceivedEventHandler(PacketReceivedEventArgs e);

    /// <summary>
    /// Base of the readings raised by PacketReceived; carries the id of the connect operation.
    /// </summary>
    public class PacketReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// The unique identifier of the connect operation that received the packet.
        /// </summary>
        public int TaskID { get; set; }
        /// <summary>
        /// default constructor
        /// </summary>
        public PacketReceivedEventArgs()
        {
        }
        /// <summary>
        /// constructor with the task id
        /// </summary>
        public PacketReceivedEventArgs(int taskId)
        {
            this.TaskID = taskId;
        }
    }
}
