// Stand-in for the ThinkGear Connector service and the headset behind it: it serves the
// readings of a session file, one JSON record per line, as the service would over TCP.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace ThinkGearConnector
{
    public static class Program
    {
        /// <summary>
        /// Arguments: PORT FILE. Serves one client on 127.0.0.1:PORT, then exits.
        /// </summary>
        public static void Main(string[] args)
        {
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            using (TcpClient client = listener.AcceptTcpClient())
            {
                NetworkStream stream = client.GetStream();
                var buffer = new byte[512];
                string config = "";
                while (!config.Contains("}"))
                {
                    int read = stream.Read(buffer, 0, buffer.Length);
                    if (read == 0) return;
                    config += Encoding.UTF8.GetString(buffer, 0, read);
                }
                bool raw = Regex.IsMatch(config, "\"enableRawOutput\"\\s*:\\s*true");

                foreach (string line in File.ReadAllLines(args[1]))
                {
                    if (line.Trim().Length == 0 || (!raw && line.Contains("rawEeg"))) continue;
                    // Records are paced as the readings of a live session are.
                    byte[] record = Encoding.UTF8.GetBytes(line.Trim() + "\r");
                    stream.Write(record, 0, record.Length);
                    Thread.Sleep(100);
                }
            }
            listener.Stop();
        }
    }
}
