/*
 * Connects to a ThinkGear socket service and prints what arrives until the connection ends. A
 * PacketReceived handler sorts each event into an eSense reading or a blink, keeps the readings in
 * a growing history, and asks one ThinkGearAchievements instance which achievements that history
 * has newly earned. A ConnectionCompleted handler reports the outcome and signals the event that
 * Main blocks on. Both handlers lock the same list, so console lines from the two handlers never
 * interleave.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Alchemy.Hardware.Neurosky.ThinkGear;

namespace Example
{
    /// <summary>
    /// Connects to a ThinkGear socket service, prints its readings and blinks, and the
    /// achievements that the readings earn. Arguments: [port] [address].
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Without arguments the port and address take these defaults; a port argument that is
            // not a number makes int.Parse throw before anything connects.
            int port = args.Length > 0 ? int.Parse(args[0]) : 13854;
            string address = args.Length > 1 ? args[1] : "127.0.0.1";

            // The 1 is the task id; it comes back as TaskID on every packet event and as UserState
            // on the completion.
            var connector = new ThinkGearSocketConnector(1, address, port);
            var achievements = new ThinkGearAchievements();
            var readings = new List<EsenseEventArgs>();
            var ended = new ManualResetEvent(false);

            connector.PacketReceived += e =>
            {
                // Events can arrive on other threads, so the history and the console output are
                // guarded by this lock.
                lock (readings)
                {
                    var esense = e as EsenseEventArgs;
                    var blink = e as BlinkEventArgs;
                    // A record that carries only a signal level arrives with Attention at
                    // Int32.MaxValue; such readings are neither printed nor added to the history.
                    if (esense != null && esense.Attention != Int32.MaxValue)
                    {
                        Console.WriteLine("attention {0}, meditation {1}, signal {2}, bands {3}", esense.Attention, esense.Meditation, esense.PoorSignal, string.Join(" ", esense.EegBands));
                        readings.Add(esense);
                        // The whole history is passed on every call, and the same instance
                        // remembers what it has already reported, so each achievement is printed
                        // at most once per run.
                        foreach (StandardAchievements earned in achievements.CheckAchievements(readings))
                        {
                            Console.WriteLine("  achievement: {0}: {1}", ThinkGearAchievements.GetAchievementName(earned), ThinkGearAchievements.GetAchievementDescription(earned));
                        }
                    }
                    else if (blink != null)
                    {
                        Console.WriteLine("blink {0}", blink.BlinkStrength);
                    }
                }
            };
            connector.ConnectionCompleted += e =>
            {
                lock (readings)
                {
                    // When the completion is not Cancelled, Error holds the SocketException or
                    // TimeoutException that ended the connection.
                    Console.WriteLine(e.Cancelled ? "connection cancelled" : "connection ended: " + e.Error.GetType().Name + ": " + e.Error.Message);
                }
                ended.Set();
            };

            connector.BeginConnect(3000);
            // Main never calls EndConnect, so this returns only after a connect error or after
            // silence past the 3000 ms timeout given to BeginConnect.
            ended.WaitOne();
        }
    }
}
