using System;
using System.Collections.Generic;
using System.Windows.Threading;

namespace Alchemy.Helpers
{
	/// <summary>
	/// Memory stream that queues written bytes and reads them back with a timeout
	/// </summary>
	public class myms :
		System.IO.MemoryStream
	{
		#region Attributes

		/// <summary>
		/// Timer
		/// </summary>
		private DispatcherTimer myDispatcherTimer = new DispatcherTimer();

		/// <summary>
		/// Queued bytes
		/// </summary>
		private Queue<byte> data = new Queue<byte>();

		/// <summary>
		/// Whether the current read has finished
		/// </summary>
		private bool done;

		/// <summary>
		/// Bytes that have been read
		/// </summary>
		private List<int> readBytes = new List<int>();
		#endregion

		#region Getters and setters

		/// <summary>
		/// Read timeout in milliseconds
		/// </summary>
		public override int ReadTimeout
		{
			get
			{
				// Fractions of a millisecond are lost when the value is read back as an int.
				return (int)myDispatcherTimer.Interval.TotalMilliseconds;
			}
			set
			{
				myDispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, value);
			}
		}
		#endregion

		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public myms()
		{
			// The default read timeout is five seconds.
			myDispatcherTimer.Interval = new TimeSpan(0, 0, 0, 5, 0);
			myDispatcherTimer.Tick += new EventHandler(timedout);
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Ends the current read when the timer ticks
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void timedout(object sender, EventArgs e)
		{
			done = true;
		}
		#endregion

		#region Overriden methods

		/// <summary>
		/// Queues the given bytes
		/// </summary>
		/// <param name="buffer"></param>
		/// <param name="offset"></param>
		/// <param name="count"></param>
		public override void Write(byte[] buffer, int offset, int count)
		{
			int i;
			// The lock matches the one in ReadByte, so enqueueing and dequeueing never overlap.
			lock (this)
			{
				// The base MemoryStream buffer is never written, so Length and Position do not
				// reflect the queued data; Read and ReadByte take it from the queue.
				for (i = offset; i < offset + count; i++)
				{
					data.Enqueue(buffer[i]);
				}
			}
		}

		/// <summary>
		/// Reads the next queued byte, or -1 on timeout
		/// </summary>
		/// <returns>the byte read, or -1</returns>
		public override int ReadByte()
		{
			int by = -1;
			// The timer's Tick only sets done on the dispatcher thread. If this method spins on
			// that same thread, the tick cannot run, so the loop also ends once the timeout passes.
			done = false;
			myDispatcherTimer.Start();
			DateTime end = DateTime.UtcNow + myDispatcherTimer.Interval;
			while (!done && DateTime.UtcNow < end)
			{
				lock (this)
				{
					if (data.Count > 0)
					{
						by = data.Dequeue();
						// Every byte returned is also recorded in readBytes, which keeps growing and
						// is never read in this class.
						readBytes.Add(by);
						done = true;
					}
				}
			}
			myDispatcherTimer.Stop();
			// Returns -1 on timeout, in line with the Stream convention for end of data.
			return by;
		}

		/// <summary>
		/// Reads queued bytes with ReadByte until count bytes are read or a read times out
		/// </summary>
		/// <returns>the number of bytes read, 0 on timeout</returns>
		public override int Read(byte[] buffer, int offset, int count)
		{
			int i;
			int by;
			for (i = 0; i < count && (by = ReadByte()) != -1; i++)
			{
				buffer[offset + i] = (byte)by;
			}
			return i;
		}
		#endregion
	}
}
