/*
 * Drives ThinkGearSocketConnector against a loopback TcpListener that the tests use to play the
 * service. Connect wires both events into blocking queues, and the test thread takes from those
 * queues with timeouts, so events raised on other threads are checked in order. The happy path
 * reads the JSON config the connector sends, writes records ending in '\r', and checks the typed
 * events through EndConnect. Separate cases check completions that end with SocketException when
 * nothing listens and with TimeoutException when the service goes silent. xUnit creates a fresh
 * instance for each test, so every test gets its own listener and queues.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Alchemy.Hardware.Neurosky.ThinkGear;
using Xunit;

namespace Alchemy.Tests
{
    /// <summary>
    /// Runs ThinkGearSocketConnector against a TcpListener on loopback that plays the service.
    /// </summary>
    public class ThinkGearSocketConnectorTests : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system choose a free port, which the Port property reads back after
        /// Start.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// These queues hand events from the connector's threads to the test thread, which waits on
        /// them with a timeout.
        /// </summary>
        private readonly BlockingCollection<PacketReceivedEventArgs> packets = new BlockingCollection<PacketReceivedEventArgs>();
        private readonly BlockingCollection<ConnectionCompletedEventArgs> completions = new BlockingCollection<ConnectionCompletedEventArgs>();
        private ThinkGearSocketConnector connector;

        public ThinkGearSocketConnectorTests()
        {
            // Posts go to the thread pool rather than to the test runner's context.
            SynchronizationContext.SetSynchronizationContext(null);
            // The listener starts before any Connect, so Port already holds the chosen port when
            // the connector needs it.
            listener.Start();
        }

        public void Dispose()
        {
            listener.Stop();
        }

        private int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        private void Connect(string address, int timeout)
        {
            // The task id 7 is checked later both as TaskID on packets and as UserState on the
            // completion.
            connector = new ThinkGearSocketConnector(7, address, Port);
            connector.PacketReceived += e => packets.Add(e);
            connector.ConnectionCompleted += e => completions.Add(e);
            Assert.True(connector.BeginConnect(timeout));
        }

        private static string ReadConfig(NetworkStream stream)
        {
            var text = new StringBuilder();
            var buffer = new byte[256];
            // The connector's config is one JSON object, so reading stops at its closing brace; a
            // read of 0 means the connector closed early.
            while (!text.ToString().Contains("}"))
            {
                int read = stream.Read(buffer, 0, buffer.Length);
                Assert.True(read > 0);
                text.Append(Encoding.UTF8.GetString(buffer, 0, read));
            }
            return text.ToString();
        }

        private static void Send(NetworkStream stream, string record)
        {
            // Each record ends in '\r', which is how the connector tells one record from the next.
            byte[] bytes = Encoding.UTF8.GetBytes(record + "\r");
            stream.Write(bytes, 0, bytes.Length);
        }

        private T Next<T>() where T : PacketReceivedEventArgs
        {
            PacketReceivedEventArgs e;
            // Waits up to 5 s for the next event and fails if its type is not T.
            Assert.True(packets.TryTake(out e, 5000), "no event");
            return Assert.IsType<T>(e);
        }

        [Fact]
        public void ServiceRecordsBecomeEventsUntilEndConnect()
        {
            Connect("127.0.0.1", 5000);
            using (TcpClient client = listener.AcceptTcpClient())
            {
                NetworkStream stream = client.GetStream();
                // The config sent on connect asks the service for JSON output.
                Assert.Contains("\"format\": \"Json\"", ReadConfig(stream));

                Send(stream, "{\"eSense\":{\"attention\":61,\"meditation\":42},\"eegPower\":{\"delta\":1,\"theta\":2,\"lowAlpha\":3,\"highAlpha\":4,\"lowBeta\":5,\"highBeta\":6,\"lowGamma\":7,\"highGamma\":8},\"poorSignalLevel\":0}");
                var esense = Next<EsenseEventArgs>();
                Assert.Equal(7, esense.TaskID);
                Assert.Equal(new[] { 0, 61, 42 }, new[] { esense.PoorSignal, esense.Attention, esense.Meditation });
                Assert.Equal(new uint[] { 1, 2, 3, 4, 5, 6, 7, 8 }, esense.EegBands);

                Send(stream, "{\"blinkStrength\":55}");
                Assert.Equal(55, Next<BlinkEventArgs>().BlinkStrength);

                // Both records come in one chunk.
                Send(stream, "{\"rawEeg\":120}\r{\"poorSignalLevel\":200}");
                var poor = Next<EsenseEventArgs>();
                // The rawEeg record raised no event, since the next event is this one; a record
                // with only poorSignalLevel leaves attention and meditation at Int32.MaxValue and
                // all eight bands at zero.
                Assert.Equal(new[] { 200, Int32.MaxValue, Int32.MaxValue }, new[] { poor.PoorSignal, poor.Attention, poor.Meditation });
                Assert.Equal(new uint[8], poor.EegBands);

                // A malformed record is dropped without ending the connection; the pause keeps it
                // in a separate chunk from the valid record that follows.
                Send(stream, "{\"blinkStrength\":}");
                Thread.Sleep(200);
                Send(stream, "{\"blinkStrength\":80}");
                Assert.Equal(80, Next<BlinkEventArgs>().BlinkStrength);

                connector.EndConnect();
                ConnectionCompletedEventArgs done;
                // EndConnect yields one completion, marked Cancelled with no error, that carries
                // the task id.
                Assert.True(completions.TryTake(out done, 5000));
                Assert.True(done.Cancelled);
                Assert.Null(done.Error);
                Assert.Equal(7, done.UserState);
                // After the pause, no second completion and no late packet may have arrived.
                Thread.Sleep(200);
                Assert.Empty(completions);
                Assert.Empty(packets);
            }
        }

        [Fact]
        public void AddressWithNoListenerEndsWithSocketException()
        {
            // The listener is on 127.0.0.1 only, so nobody listens at this port on 127.0.0.2.
            Connect("127.0.0.2", 5000);
            ConnectionCompletedEventArgs done;
            Assert.True(completions.TryTake(out done, 5000));
            // The refused connection ends with a SocketException and is not marked Cancelled.
            Assert.IsType<SocketException>(done.Error);
            Assert.False(done.Cancelled);
        }

        [Fact]
        public void SilencePastTheTimeoutEndsWithTimeoutException()
        {
            // With a 300 ms timeout and a service that reads the config but sends nothing, the
            // connection ends with a TimeoutException.
            Connect("127.0.0.1", 300);
            using (TcpClient client = listener.AcceptTcpClient())
            {
                ReadConfig(client.GetStream());
                ConnectionCompletedEventArgs done;
                Assert.True(completions.TryTake(out done, 5000));
                Assert.IsType<TimeoutException>(done.Error);
            }
        }
    }
}
