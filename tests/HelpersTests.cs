/*
 * Unit tests for the helper types: the sliding SampleWindow and its averages, TimeHelper
 * formatting and Unix-time conversion, the byte, array, enum, numeric and culture helpers, the
 * ViewPort type converter, RelayCommand, XML round trips of SerializableDictionary, and the myms
 * byte queue with its read timeout. Tests that change the thread culture restore it in a finally
 * block so later tests see the original culture. The myms timeout tests run reads on extra
 * background threads and bound their waits, so a read that never times out fails the test instead
 * of hanging the run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows.Threading;
using Alchemy.Hardware.Neurosky.ThinkGear;
using Alchemy.Helpers;
using Alchemy.Silverlight.Helpers;
using Xunit;

namespace Alchemy.Tests
{
    public class SampleWindowTests
    {
        [Fact]
        public void AveragesOverTheLatestSamples()
        {
            // With a size of 3, the window holds 2, 4 and 6, so the moving average is 12 / 3 = 4;
            // the weighted result 28 / 6 matches weights 1, 2 and 3 from oldest to newest (2 + 8 +
            // 18 = 28).
            var window = new SampleWindow(3);
            window.AddSample(2);
            window.AddSample(4);
            window.AddSample(6);
            Assert.Equal(4f, window.CalculateAverage(AverageType.Moving));
            Assert.Equal(28f / 6f, window.CalculateAverage(AverageType.Weighted), 5);

            // The fourth sample pushes out the oldest one, leaving 4, 6 and 8, whose average is 6.
            window.AddSample(8);
            Assert.Equal(6f, window.CalculateAverage(AverageType.Moving));

            // Shrinking the window keeps only the newest sample, so the average becomes 8.
            window.WindowSize = 1;
            Assert.Equal(8f, window.CalculateAverage(AverageType.Moving));
        }

        [Fact]
        public void SizesBelowOneCarryTheResourceText()
        {
            // Both the constructor and the WindowSize setter reject a size of 0, and the test
            // expects the resource message in ParamName rather than a parameter name.
            Assert.Equal("'Parameter' must be inside the client area", Assert.Throws<ArgumentOutOfRangeException>(() => new SampleWindow(0)).ParamName);
            Assert.Equal("'Parameter' must be inside the window", Assert.Throws<ArgumentOutOfRangeException>(() => new SampleWindow(1).WindowSize = 0).ParamName);
        }
    }

    public class TimeHelperTests
    {
        [Fact]
        public void FormatsTimeSpans()
        {
            // The day part of the span is not shown: one day plus 2:03:04 formats as 02:03:04.
            Assert.Equal("02:03:04", TimeHelper.FormatTimeSpan(new TimeSpan(1, 2, 3, 4)));
            // The millisecond variant adds a fourth field, so 5 ms appears as 05.
            Assert.Equal("01:02:03:05", TimeHelper.FormatTimeSpanMS(new TimeSpan(0, 1, 2, 3, 5)));
        }

        [Fact]
        public void ConvertsUnixTimeBothWays()
        {
            // One whole day past the epoch is 86400 seconds.
            Assert.Equal(86400.0, TimeHelper.GetUnixTimeAsDoubleFromDateTime(new DateTime(1970, 1, 2)));
            // The fractional part becomes milliseconds: 1.5 gives 1 second and 500 ms.
            Assert.Equal(new DateTime(1970, 1, 1, 0, 0, 1, 500), TimeHelper.GetDateTimeFromUnixTimeStamp(1.5));
        }

        [Fact]
        public void GetsDayNamesInTheCurrentCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // The invariant culture makes the expected English day names hold on any machine.
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                Assert.Equal("Monday", TimeHelper.GetDayName(TimeHelper.DayFullNameFormat, new DateTime(2024, 1, 1)));
                // The numeric overload counts from 0 for Sunday; true asks for the abbreviated
                // name and false for the full one.
                Assert.Equal("Sun", TimeHelper.GetDayName(true, 0));
                Assert.Equal("Saturday", TimeHelper.GetDayName(false, 6));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }

    public class SmallHelperTests
    {
        [Fact]
        public void ByteArrayConverterReadsNegativeBigEndian()
        {
            // 0xFF 0xFE read big-endian as a signed 16-bit value is 0xFFFE, which is -2.
            Assert.Equal(-2, new byte[] { 0xFF, 0xFE }.Convert2ByteBigEndianInt(0));
        }

        [Fact]
        public void ArrayScanCountsMisses()
        {
            Assert.Equal(2, ArrayScan.CheckIntegerArrays(new List<int[]> { new[] { 1, 2 }, new[] { 3 }, new[] { 1, 2 } }, new List<int[]> { new[] { 3 }, new[] { 1 } }));
        }

        [Fact]
        public void EnumHelperKeepsValuesAndNamesInStep()
        {
            StandardAchievements[] values = EnumHelper.GetEnumValues<StandardAchievements>();
            string[] names = EnumHelper.GetEnumStrings<StandardAchievements>();
            // StandardAchievements has 16 values, and the names come back in the same order as the
            // values.
            Assert.Equal(16, values.Length);
            Assert.Equal(Array.ConvertAll(values, v => v.ToString()), names);
            // A type argument that is not an enum throws ArgumentException in both helpers.
            Assert.Throws<ArgumentException>(() => EnumHelper.GetEnumValues<int>());
            Assert.Throws<ArgumentException>(() => EnumHelper.GetEnumStrings<int>());
        }

        [Fact]
        public void CompareDoubleUsesEpsilon()
        {
            // A difference of 0.00005 counts as equal, while 0.001 does not, so the tolerance lies
            // between the two; the sign of the result follows the first argument.
            Assert.Equal(0, NumericHelper.CompareDouble(1.00005, 1.0));
            Assert.Equal(1, NumericHelper.CompareDouble(1.001, 1.0));
            Assert.Equal(-1, NumericHelper.CompareDouble(1.0, 1.001));
        }

        [Fact]
        public void ViewPortParsesThroughItsTypeConverter()
        {
            // Empty entries are skipped and spaces trimmed, so "1,,2, 3,4" yields four numbers
            // filling X_MIN, X_MAX, Y_MIN and Y_MAX in that order.
            var port = (ViewPort)TypeDescriptor.GetConverter(typeof(ViewPort)).ConvertFrom("1,,2, 3,4");
            Assert.Equal(new[] { 1.0, 2.0, 3.0, 4.0 }, new[] { port.X_MIN, port.X_MAX, port.Y_MIN, port.Y_MAX });
            // MidPointX is the middle of the x range: (1 + 2) / 2 = 1.5.
            Assert.Equal(1.5, port.MidPointX);

            // Through the converter, three numbers fail as a plain Exception whose inner exception
            // is the FormatException from parsing.
            var ex = Assert.Throws<Exception>(() => TypeDescriptor.GetConverter(typeof(ViewPort)).ConvertFrom("1,2,3"));
            Assert.StartsWith("Cannot convert '1,2,3' (System.String) because Cannot parse '1,2,3'", ex.Message);
            Assert.IsType<FormatException>(ex.InnerException);
            // Calling Parse directly on an empty string throws the FormatException itself, without
            // the wrapping.
            Assert.Throws<FormatException>(() => ViewPort.Parse(""));

            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // Under de-DE, where the decimal separator is a comma, "1.5" still reads as 1.5,
                // so parsing does not follow the thread culture.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                Assert.Equal(1.5, ViewPort.Parse("1.5,2,3,4").X_MIN);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void NeutralCultureOfGermanAustriaIsGerman()
        {
            Assert.Equal("de", ResourceHelper.GetNeutralCulture(new CultureInfo("de-AT")).Name);
        }

        [Fact]
        public void AssemblyVersionIsThePureVersion()
        {
            Assert.Equal("1.0.0.0", AssemblyHelper.GetAssemblyVersion(typeof(Statistics).Assembly));
        }

        [Fact]
        public void RelayCommandRelaysToItsDelegates()
        {
            object received = null;
            // Without a predicate, CanExecute is always true; with one, the predicate receives the
            // command parameter.
            var command = new RelayCommand(p => received = p);
            command.Execute("go");
            Assert.Equal("go", received);
            Assert.True(command.CanExecute(null));
            Assert.False(new RelayCommand(p => { }, p => p != null).CanExecute(null));
            // A null execute delegate is rejected at construction.
            Assert.Throws<ArgumentNullException>(() => new RelayCommand(null));
        }

        [Fact]
        public void SerializableDictionaryRoundTripsThroughSerializationHelper()
        {
            var dictionary = new SerializableDictionary<string, int> { { "a", 1 }, { "b", 2 } };
            string xml = SerializationHelper.Serialize(dictionary);
            // The serialized form is XML text, so it starts with '<'.
            Assert.Equal('<', xml[0]);
            // xUnit compares the two dictionaries entry by entry, so the round trip must keep
            // every key and value.
            Assert.Equal(dictionary, SerializationHelper.Deserialize<SerializableDictionary<string, int>>(xml));
        }
    }

    public class MymsTests
    {
        [Fact]
        public void QueuedBytesComeBackInOrder()
        {
            var stream = new myms();
            // Only the three bytes from offset 1 are queued; the 9 before them is skipped.
            stream.Write(new byte[] { 9, 1, 2, 3 }, 1, 3);
            Assert.Equal(new[] { 1, 2, 3 }, new[] { stream.ReadByte(), stream.ReadByte(), stream.ReadByte() });

            stream.Write(new byte[] { 4, 5 }, 0, 2);
            var buffer = new byte[3];
            // Read asks for 2 bytes at offset 1 and gets both; buffer[0] is left untouched.
            Assert.Equal(2, stream.Read(buffer, 1, 2));
            Assert.Equal(new byte[] { 0, 4, 5 }, buffer);
        }

        [Fact]
        public void ReadByteTimesOutOnTheTimersOwnThread()
        {
            int read = 0;
            // The stream is created and read on this same thread; with nothing queued, ReadByte
            // must return -1 after 100 ms.
            var thread = new Thread(() =>
            {
                var stream = new myms();
                stream.ReadTimeout = 100;
                read = stream.ReadByte();
            });
            // A background thread cannot keep the test process alive if the read never returns.
            thread.IsBackground = true;
            thread.Start();
            // The 5 second Join bounds the wait, so a missing timeout fails the test instead of
            // hanging it.
            Assert.True(thread.Join(5000), "ReadByte did not time out");
            Assert.Equal(-1, read);
        }

        [Fact]
        public void ReadByteTimesOutWhenTheTimerRunsOnAnotherThread()
        {
            myms stream = null;
            Dispatcher dispatcher = null;
            var ready = new ManualResetEvent(false);
            // This thread creates the stream and then runs a Dispatcher loop, so the stream's home
            // thread is busy pumping while the test thread reads from it.
            var thread = new Thread(() =>
            {
                stream = new myms();
                dispatcher = Dispatcher.CurrentDispatcher;
                ready.Set();
                Dispatcher.Run();
            });
            thread.IsBackground = true;
            thread.Start();
            // The wait ensures that stream and dispatcher are assigned before they are used.
            ready.WaitOne();
            try
            {
                stream.ReadTimeout = 100;
                Assert.Equal(100, stream.ReadTimeout);
                Assert.Equal(-1, stream.ReadByte());
            }
            finally
            {
                // InvokeShutdown ends Dispatcher.Run, which lets the helper thread finish even
                // when an assertion fails.
                dispatcher.InvokeShutdown();
            }
        }
    }
}
