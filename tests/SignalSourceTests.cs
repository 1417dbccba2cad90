/*
 * Tests for SignalSource that run it from settings files written to a fresh temporary folder and
 * watch what it delivers. Start adds a listener that copies each delivery's BeginTime and values
 * into a blocking queue, and Next waits for and takes them in order. Most tests use FastCfg, whose
 * interval of 100 ms per value makes each delivery ten values. xUnit creates a new instance for
 * each test, so every test gets its own folder and queue.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using UniLib.DataDef;
using UniLib.Modules;
using Xunit;

namespace UniLib.Modules.Tests
{
    public class SignalSourceTests
    {
        readonly string dir = Directory.CreateTempSubdirectory().FullName;
        /// <summary>
        /// The values are copied with ToArray because the source's Datas list can change after the
        /// listener returns.
        /// </summary>
        readonly BlockingCollection<(long BeginTime, double[] Datas)> deliveries = new BlockingCollection<(long, double[])>();

        /// <summary>
        /// With 100 ms per value, one second of values is ten values; the refresh interval is short
        /// so deliveries follow quickly.
        /// </summary>
        const string FastCfg = "<SignalProcessorCfg><IntervalTime>100</IntervalTime><RefreshInterval>0.05</RefreshInterval></SignalProcessorCfg>";

        /// <summary>
        /// Inits a module from the given settings file text.
        /// </summary>
        SignalSource Load(string xml)
        {
            var path = Path.Combine(dir, "cfg.xml");
            File.WriteAllText(path, xml);
            var source = new SignalSource();
            Assert.True(source.Init(path, ""));
            return source;
        }

        /// <summary>
        /// Inits a module from the given settings file text, with a listener that copies each delivery.
        /// </summary>
        SignalSource Start(string xml)
        {
            var source = Load(xml);
            source.SignalReceived += s => deliveries.Add((s.BeginTime, s.Datas.ToArray()));
            return source;
        }

        SignalSource StartFast()
        {
            return Start(FastCfg);
        }

        (long BeginTime, double[] Datas) Next()
        {
            // Waits at most five seconds, so a delivery that never comes fails the test instead of
            // hanging it.
            Assert.True(deliveries.TryTake(out var delivery, TimeSpan.FromSeconds(5)), "no delivery");
            return delivery;
        }

        static void Add(SignalSource source, int first, int count)
        {
            foreach (var value in Range(first, count))
            {
                source.AddValue(value);
            }
        }

        static double[] Range(int first, int count)
        {
            return Enumerable.Range(first, count).Select(i => (double)i).ToArray();
        }

        [Fact]
        public void Init_MissingFile_WritesDefaultsThatAreReadBack()
        {
            var path = Path.Combine(dir, "new.xml");
            // The first Init finds no file and writes one with the defaults; the second Init reads
            // that file back.
            Assert.True(new SignalSource().Init(path, ""));
            var source = new SignalSource();
            Assert.True(source.Init(path, ""));
            Assert.Equal("模块名称", source.GetName());
            Assert.Equal(50, source.IntervalTime);
        }

        [Fact]
        public void Init_EditedFile_IsReadAsIsAndDescribesTheModule()
        {
            var source = Start("<SignalProcessorCfg><ModuleName>M1</ModuleName><SignalName>S1</SignalName><IntervalTime>100</IntervalTime></SignalProcessorCfg>");
            Assert.Equal("M1", source.GetName());
            Assert.Equal("S1", source.SignalName);
            Assert.Equal(100, source.IntervalTime);
            Assert.Equal("V20240105", source.GetVersion());
            Assert.Equal(ModuleState.RUN, source.GetState());
        }

        /// <summary>
        /// The cases are a truncated file and IntervalTime values of 0 and 1001; Init is expected
        /// to return false for each of them.
        /// </summary>
        [Theory]
        [InlineData("<SignalProcessorCfg><IntervalTime>")]
        [InlineData("<SignalProcessorCfg><IntervalTime>0</IntervalTime></SignalProcessorCfg>")]
        [InlineData("<SignalProcessorCfg><IntervalTime>1001</IntervalTime></SignalProcessorCfg>")]
        public void Init_UnusableFile_ReturnsFalse(string xml)
        {
            var path = Path.Combine(dir, "bad.xml");
            File.WriteAllText(path, xml);
            Assert.False(new SignalSource().Init(path, ""));
        }

        [Fact]
        public void Run_DeliversEachSecondOfValues()
        {
            var source = StartFast();
            source.Run();
            // 25 values make two full seconds (1 to 10 at 1000 ms, 11 to 20 at 2000 ms); the last
            // five are not checked.
            Add(source, 1, 25);
            var first = Next();
            Assert.Equal(1000, first.BeginTime);
            Assert.Equal(Range(1, 10), first.Datas);
            var second = Next();
            Assert.Equal(2000, second.BeginTime);
            Assert.Equal(Range(11, 10), second.Datas);
        }

        [Fact]
        public void Run_WithoutListener_KeepsOnlyTheNewestSecond()
        {
            var source = Load(FastCfg);
            source.Run();
            Add(source, 1, 30);
            // 30 values reach BeginTime 3000, and the list is expected to keep only the last ten,
            // 21 to 30.
            Assert.True(SpinWait.SpinUntil(() => source.BeginTime == 3000 && source.Datas.Count <= 10, TimeSpan.FromSeconds(5)), "list not trimmed");
            Assert.Equal(Range(21, 10), source.Datas);
        }

        [Fact]
        public void Run_ListenerThrowsOnce_LaterValuesStillDelivered()
        {
            var source = StartFast();
            var thrown = false;
            // The copying listener was added first, so this listener's single throw on the first
            // delivery must not stop the second delivery from being copied.
            source.SignalReceived += s =>
            {
                if (!thrown)
                {
                    thrown = true;
                    throw new InvalidOperationException("listener fault");
                }
            };
            source.Run();
            Add(source, 1, 20);
            Assert.Equal(Range(1, 10), Next().Datas);
            Assert.Equal(Range(11, 10), Next().Datas);
        }

        [Fact]
        public void SetBaseLine_SubtractsLastRawValueOnceDelivered()
        {
            var source = StartFast();
            // Turning the baseline on before any value has been delivered leaves the first ten
            // values raw.
            source.SetBaseLine(true);
            source.Run();
            Add(source, 1, 10);
            Assert.Equal(Range(1, 10), Next().Datas);
            // The last raw value delivered is now 10, so values 11 to 20 arrive as 1 to 10.
            source.SetBaseLine(true);
            Add(source, 11, 10);
            Assert.Equal(Range(1, 10), Next().Datas);
            source.SetBaseLine(false);
            Add(source, 21, 10);
            Assert.Equal(Range(21, 10), Next().Datas);
        }

        [Fact]
        public void AddValue_FullQueue_DropsOldest()
        {
            var source = StartFast();
            // 1100 values are queued before Run; the first delivery is expected to be 100 to 109,
            // so the 99 oldest values are dropped.
            Add(source, 1, 1100);
            source.Run();
            Assert.Equal(Range(100, 10), Next().Datas);
        }
    }
}
