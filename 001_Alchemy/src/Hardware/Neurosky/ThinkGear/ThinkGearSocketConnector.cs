using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Threading;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Alchemy.Helpers;

namespace Alchemy.Hardware.Neurosky.ThinkGear
{
    /// <summary>
    /// Connects to a local ThinkGear socket service, sends a JSON config and turns each
    /// carriage-return-terminated JSON record into PacketReceived events posted through an
    /// AsyncOperation.
    /// </summary>
    public class ThinkGearSocketConnector
    {
        private Socket socket;
        private int bufferSize = 512;

        private byte[] transferBuffer;
        private SocketAsyncEventArgs sendEventArgs;

        private string ipAddress;
        private int port;
        private DnsEndPoint endPoint;

        private bool isConnected;

        int taskID;
        private bool isCanceled;
        private AsyncOperation asyncOp;
        private Timer timeoutTimer;
        /// <summary>
        /// Sent as the first message after connecting; by default raw samples are off and output is
        /// JSON, which is the only format the receive loop parses.
        /// </summary>
        private string config = "{\"enableRawOutput\": false, \"format\": \"Json\"}";
        /// <summary>
        /// Returns whether the connector is connected
        /// </summary>
        private bool IsConnected
        {
            get
            {
                return isConnected;
            }
        }

        /// <summary>
        /// The unique identifier associated with a ConnectAsync operation.
        /// </summary>
        public int TaskID
        {
            get
            {
                return taskID;
            }
        }

        /// <summary>
        /// Represents the method that handles ConnectionCompleted events.
        /// </summary>
        public event ConnectionCompletedEventHandler ConnectionCompleted;

        /// <summary>
        /// Completes the asynchronous transmission of a <see cref="ConnectionCompleted"/> event.
        /// </summary>
        /// <param name="operationState">
        ///   The <see cref="ConnectionCompletedEventArgs"/> that contains the event data.
        /// </param>
        private void ReportConnectionCompleted(object operationState)
        {
            ConnectionCompletedEventArgs e = operationState as ConnectionCompletedEventArgs;
            OnConnectionCompleted(e);
        }

        /// <summary>
        /// Raises the <see cref="ConnectionCompleted"/> event.
        /// </summary>
        /// <param name="e">
        ///   The event arguments.
        /// </param>
        private void OnConnectionCompleted(ConnectionCompletedEventArgs e)
        {
            if (ConnectionCompleted != null)
            {
                ConnectionCompleted(e);
            }
        }

        /// <summary>
        /// Both callbacks are posted through asyncOp so events are raised on the context captured
        /// when BeginConnect ran.
        /// </summary>
        private SendOrPostCallback onConnectionCompleted;

        /// <summary>
        /// Represents the method that handles PacketReceived events.
        /// </summary>
        public event PacketReceivedEventHandler PacketReceived;

        /// <summary>
        /// Completes the asynchronous transmission of a <see cref="PacketReceived"/> event.
        /// </summary>
        /// <param name="state">
        ///   The <see cref="PacketReceivedEventArgs"/> that contains the event data.
        /// </param>
        private void ReportPacketReceived(object state)
        {
            PacketReceivedEventArgs e = state as PacketReceivedEventArgs;
            OnPacketReceived(e);
        }

        /// <summary>
        /// Raises the <see cref="PacketReceived"/> event.
        /// </summary>
        /// <param name="e">
        ///   The event arguments.
        /// </param>
        private void OnPacketReceived(PacketReceivedEventArgs e)
        {
            if (PacketReceived != null)
            {
                PacketReceived(e);
            }
        }

        private SendOrPostCallback onPacketReceived;

        private int eegCount = 0;

        private int timeout = 5000;
        /// <summary>
        /// Holds received text that has not yet formed a full record, so a record split across
        /// receives is joined before parsing.
        /// </summary>
        private string data = "";
        private DateTime lastTime = DateTime.UtcNow;

        #region DataContracts

            /// <summary>
            /// A JSON encoded packet received from thinkgear socket which contain esense values
            /// </summary>
            [DataContract]
            public class EsensePacket
            {
                [DataMember]
                public ESense eSense { get; set; }
                [DataMember]
                public EegPower eegPower { get; set; }
                [DataMember]
                public int poorSignalLevel { get; set; }
            }

            /// <summary>
            /// A JSON encoded packet received from thinkgear socket which contains Blink value
            /// </summary>
            [DataContract]
            public class BlinkPacket
            {
                [DataMember]
                public int blinkStrength { get; set; }
            }

            /// <summary>
            /// eSense class
            /// </summary>
            [DataContract]
            public class ESense
            {
                [DataMember]
                public int attention { get; set; }
                [DataMember]
                public int meditation { get; set; }
            }

            /// <summary>
            /// eegPower class
            /// </summary>
            [DataContract]
            public class EegPower
            {
                /// <summary>
                /// Never read; GetbandsArray builds a fresh array on each call.
                /// </summary>
                uint[] eegBands = new uint[8];

                [DataMember]
                public uint delta { get; set; }
                [DataMember]
                public uint theta { get; set; }
                [DataMember]
                public uint lowAlpha { get; set; }
                [DataMember]
                public uint highAlpha { get; set; }
                [DataMember]
                public uint lowBeta { get; set; }
                [DataMember]
                public uint highBeta { get; set; }
                [DataMember]
                public uint lowGamma { get; set; }
                [DataMember]
                public uint highGamma { get; set; }

                /// <summary>
                /// Returns an array of values in sequence of delta,theta,lowAlpha,highAlpha,lowBeta,highBeta,lowGamma,highGamma 
                /// </summary>
                public uint[] GetbandsArray()
                {
                    uint[] bands = new uint[8];
                    bands[0] = this.delta;
                    bands[1] = this.theta;
                    bands[2] = this.lowAlpha;
                    bands[3] = this.highAlpha;
                    bands[4] = this.lowBeta;
                    bands[5] = this.highBeta;
                    bands[6] = this.lowGamma;
                    bands[7] = this.highGamma;

                    return bands;
                }
            }

        #endregion

        #region JSON serializers

            /// <summary>
            /// Both serializers are built once per connector and reused for every record.
            /// </summary>
            DataContractJsonSerializer serBlink = new DataContractJsonSerializer(typeof(BlinkPacket));
            DataContractJsonSerializer serPacket = new DataContractJsonSerializer(typeof(EsensePacket));

        #endregion

        /// <summary>
        /// The constructor for Class ThinkGearSocketConnection
        /// </summary>
        /// <param name="taskID"> 
        /// identifier of the connect operation
        /// </param>
        /// <param name="ipAddress">
        /// address of the thinkgear socket
        /// </param>
        /// <param name="portNumber">
        /// port of the thinkgear socket
        /// </param>
        public ThinkGearSocketConnector(int taskID, string ipAddress, int portNumber)
        {
            onConnectionCompleted = new SendOrPostCallback(ReportConnectionCompleted);
            onPacketReceived = new SendOrPostCallback(ReportPacketReceived);
            this.taskID = taskID;
            this.ipAddress = ipAddress;
            this.port = portNumber;
            
        }

        /// <summary>
        /// Handles time passing
        /// </summary>
        private void timeoutTimer_Tick(object state)
        {
            // Fires when no data has arrived for the timeout period, closing the connection with a
            // TimeoutException.
            EndConnection(new TimeoutException());
        }

        /// <summary>
        /// Alternate Constructor
        /// </summary>
        public ThinkGearSocketConnector(int taskID, string ipAddress, int portNumber, string config)
            : this(taskID, ipAddress, portNumber)
        {
            this.config = config;
        }

        /// <summary>
        /// Starts an Async operation to start sending data to the specified end point.
        /// </summary>
        /// <returns>Result of Async operation</returns>
        public bool BeginConnect(int timeout)
        {
            if (!isConnected)
            {
                try
                {
                    isCanceled = false;
                    this.timeout = timeout;
                    timeoutTimer = new Timer(timeoutTimer_Tick);
                    asyncOp = AsyncOperationManager.CreateOperation(this.taskID);

                    endPoint = new DnsEndPoint(ipAddress, port);

                    socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    // The receive buffer used later is half this size, 256 bytes.
                    socket.ReceiveBufferSize = bufferSize;
                    

                    SocketAsyncEventArgs e = new SocketAsyncEventArgs();
                    e.RemoteEndPoint = endPoint;
                    e.Completed += new EventHandler<SocketAsyncEventArgs>(OnSocketConnectionCompleted);

                    // Set before the connect starts so that EndConnection will tear down and
                    // report even if the connect fails.
                    isConnected = true;
                    // A connect that completes at once raises no Completed event, so it is handled
                    // here.
                    if (!socket.ConnectAsync(e))
                    {
                        OnSocketConnectionCompleted(socket, e);
                    }
                    return true;
                }
                catch
                {
                    EndConnection(null);
                    return false;
                }
            }
            else
            {
                // Calling BeginConnect while already connected ends the current connection and
                // returns false, so a second call acts as a disconnect.
                EndConnection(null); 
                return false;
            }
        }

        /// <summary>
        /// Stops the Async operation
        /// </summary>
        public void EndConnect()
        {
            isCanceled = true;
            EndConnection(null);
        }

        /// <summary>
        /// Culminates the async operation
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void EndConnection(Exception ex)
        {
            // Only the first call after a connect does any work, so timeouts, errors and
            // EndConnect together report ConnectionCompleted once, even from different threads.
            if (isConnected)
            {
                isConnected = false;

                // Stops the timer so it cannot fire another EndConnection after teardown.
                timeoutTimer.Change(Timeout.Infinite, Timeout.Infinite);

                try
                {
                    if (socket != null)
                    {
                        // An unconnected socket throws on Shutdown, so it is only closed.
                        if (socket.Connected)
                        {
                            socket.Shutdown(SocketShutdown.Both);
                        }
                        socket.Close(0);
                        socket.Dispose();
                        socket = null;
                    }
                    
                }
                catch (Exception) { }

                asyncOp.PostOperationCompleted(onConnectionCompleted, new ConnectionCompletedEventArgs(taskID,isCanceled,ex));
            }
        }

        //The callback methods

        /// <summary>
        /// Shutsdown the connection if connection does not getestablished properly
        /// sets up the asynch call back method for incoming data
        /// sets up the config parameters for incoming data and begins asynch operation.
        /// </summary>
        private void OnSocketConnectionCompleted(object sender, SocketAsyncEventArgs e)
        {
            try
            {
                if (e.SocketError == SocketError.Success)
                {
                    // Starts the inactivity timer only once connected; each received chunk
                    // restarts it.
                    timeoutTimer.Change(this.timeout, 0);
                    isConnected = true;
                    this.sendEventArgs = new SocketAsyncEventArgs
                    {
                        RemoteEndPoint = this.endPoint
                    };

                    // The same SocketAsyncEventArgs is reused for receiving, so its connect
                    // handler is swapped for the receive handler.
                    e.Completed -= new EventHandler<SocketAsyncEventArgs>(OnSocketConnectionCompleted);
                    e.Completed += new EventHandler<SocketAsyncEventArgs>(OnReceiveCompleted);
                    transferBuffer = new byte[this.bufferSize / 2];
                    e.SetBuffer(transferBuffer, 0, transferBuffer.Length);
                    // The config is sent before the first receive is queued so the service knows
                    // the desired format.
                    SendData(this.config, Encoding.UTF8);
                    if (!socket.ReceiveAsync(e))
                    {
                        OnReceiveCompleted(socket, e);
                    }

                }
                else
                {
                    EndConnection(new SocketException((int)e.SocketError));
                }
            }
            catch(Exception ex){
                EndConnection(ex);
            }
        }

        /// <summary>
        /// Converts the data string to buffer and passes on the buffer to socket for sending
        /// </summary>
        private void SendData(string data, Encoding e)
        {
            var buffer = new List<ArraySegment<byte>>();
            buffer.Add(new ArraySegment<byte>(e.GetBytes(data)));
            this.sendEventArgs.BufferList = buffer;
            socket.SendAsync(this.sendEventArgs);
        }

        /// <summary>
        /// Call back method for incoming messages
        /// </summary>
        private void OnReceiveCompleted(object sender, SocketAsyncEventArgs e)
        {
            try
            {
                if ((e.SocketError == SocketError.Success) && socket.Connected)
                {
                    if (e.BytesTransferred > 0)
                    {
                        timeoutTimer.Change(this.timeout, 0);
                    }

                    bool dataAvailable = false;
                    // Appends the new chunk to any leftover text before looking for complete
                    // records.
                    this.data = this.data + Encoding.UTF8.GetString(e.Buffer, e.Offset, e.BytesTransferred);
                    do
                    {
                        dataAvailable = false;
                        int recordStart = this.data.IndexOf('{');
                        int recordEnd = this.data.IndexOf('\r');
                        string record="";
                        // A record runs from the first '{' up to the next '\r'; text before the
                        // '{' is discarded. One record is taken per pass, until no complete
                        // record is left in the buffer.
                        if (recordStart >= 0 && recordEnd > 1)
                        {
                            dataAvailable=true;
                            if (recordStart > 0)
                            {
                                this.data = this.data.Remove(0, recordStart);
                                // The '\r' position shifts after removing the leading text, so it is
                                // found again.
                                recordEnd = this.data.IndexOf('\r');
                            }
                            record = this.data.Substring(0, recordEnd);
                            // Also drops the '\r' terminator itself.
                            this.data=this.data.Remove(0,recordEnd+1);
                        }
                        if (dataAvailable)
                        {
                            MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(record));

                            // Raw samples are only counted, wrapping from 30 back to 0; no event is
                            // raised for them.
                            if (record.Contains("raw"))
                            {
                                if (eegCount == 30)
                                {
                                    eegCount = 0;
                                }
                                else
                                    eegCount++;
                            }
                            else if (record.Contains("poor"))
                            {
                                EsensePacket packet = (EsensePacket)serPacket.ReadObject(stream);

                                if (packet != null)
                                {
                                    if (packet.eSense == null)
                                    {
                                        packet.eSense = new ESense();
                                        // Int32.MaxValue marks attention and meditation as missing,
                                        // matching the EsenseEventArgs default.
                                        packet.eSense.attention = Int32.MaxValue;
                                        packet.eSense.meditation = Int32.MaxValue;
                                    }
                                    if (packet.eegPower == null)
                                    {
                                        // A blank EegPower makes GetbandsArray return eight zeros
                                        // instead of failing on null.
                                        packet.eegPower = new EegPower();
                                    }

                                    // Readings arriving after teardown are dropped, so no event
                                    // follows ConnectionCompleted.
                                    if (isConnected)
                                    {
                                        asyncOp.Post(onPacketReceived, new EsenseEventArgs(this.taskID, packet.poorSignalLevel, packet.eSense.attention, packet.eSense.meditation, packet.eegPower.GetbandsArray()));
                                    }
                                }
                            }
                            else if (record.Contains("blink"))
                            {
                                BlinkPacket packet = (BlinkPacket)serBlink.ReadObject(stream);
                                if (packet != null && isConnected == true)
                                {
                                    asyncOp.Post(onPacketReceived, new BlinkEventArgs(this.taskID, packet.blinkStrength));
                                }
                            }
                        }
                    }
                    while (dataAvailable);

                    // Queues the next receive, and handles it here if it completes at once; the
                    // loop continues until a socket error or an exception ends it. After a 0-byte
                    // receive, the service has closed, so none is queued and the timeout ends it.
                    if (e.BytesTransferred > 0 && !socket.ReceiveAsync(e))
                    {
                        OnReceiveCompleted(sender, e);
                    }
                }
                else
                {
                    EndConnection(new SocketException((int)e.SocketError));
                }
            }
            catch (Exception ex)
            {
                // A malformed record is skipped without ending the connection, and the next
                // receive is queued after it.
                if (ex.GetType()!=typeof(SerializationException))
                {
                    this.EndConnection(ex);
                }
                else if (!socket.ReceiveAsync(e))
                {
                    OnReceiveCompleted(sender, e);
                }
            }
        }
    }
}
