using System;
using System.ComponentModel;

namespace Alchemy.Hardware.Neurosky.ThinkGear
{
    /// <summary>
    /// Represents the method that handles ConnectionCompleted events.
    /// </summary>
    public delegate void ConnectionCompletedEventHandler(ConnectionCompletedEventArgs e);

    /// <summary>
    /// Tells how a connection ended: Cancelled after EndConnect, Error after a failure or a
    /// timeout; the task id is the user state.
    /// </summary>
    public class ConnectionCompletedEventArgs : AsyncCompletedEventArgs
    {
        /// <summary>
        /// constructor for connection completed event args
        /// </summary>
        public ConnectionCompletedEventArgs(int taskID, bool isCanceled, Exception ex)
            : base(ex, isCanceled, taskID)
        {
        }
    }
}
