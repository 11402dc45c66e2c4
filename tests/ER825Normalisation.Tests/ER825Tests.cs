using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Threading;
using Xunit;

namespace ER825Normalisation.Tests
{
    public class ER825Tests
    {
        [Fact]
        public void EachLineFormOfTheDeviceReachesItsDelegate()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            CultureInfo.DefaultThreadCurrentCulture = Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");    // a decimal comma
            try
            {
                LineForms();
            }
            finally
            {
                CultureInfo.DefaultThreadCurrentCulture = null;
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        static void LineForms()
        {
            using (var sim = new Sim())
            {
                var got = new ConcurrentQueue<string>();
                var dev = new ER825(sim.Port);
                dev.VersionReceived += n => got.Enqueue("version " + n);
                dev.ChannelCount += n => got.Enqueue("channels " + n);
                dev.HeadType += (ch, type) => got.Enqueue("head " + ch + " " + type);
                dev.HeadInfoEnd += () => got.Enqueue("end");
                dev.E1E2 += (ch, w, e, s) => got.Enqueue(Line("E", ch, w, e, s));
                dev.K1K2 += (ch, k1, k2) => got.Enqueue(Line("K", ch, k1, k2));
                dev.OffsetReceived += (ch, p) => got.Enqueue(Line("offset", ch, p));
                dev.RawReading += (ch, v) => got.Enqueue(Line("raw", ch, v));
                dev.Reading += (ch, v) => got.Enqueue(Line("reading", ch, v));
                dev.Error += message => got.Enqueue(message);

                dev.GetVersion();
                dev.HInfo();
                dev.SetE(0, 1, 10);
                dev.GetE1();
                dev.GetK1K2();
                dev.SetOffset(1, 12.5);
                dev.GetOffset();
                dev.Info();
                dev.R();
                dev.Calc(0);

                var expected = new[] {
                    "version 32",
                    "channels 4", "head 0 Standard", "head 1 Standard", "head 2 None", "head 3 Standard", "end",
                    "E 0 1 1 10",
                    "E 0 1 1 10", "E 1 1 NaN NaN", "E 3 1 NaN NaN",
                    "K 0 2 0", "K 1 3 0.01", "K 3 5 0.03",
                    "offset 0 12.5", "offset 1 0", "offset 2 0", "offset 3 0",
                    "raw 0 0.375", "raw 1 1.5", "raw 2 2", "raw 3 2.5",
                    "reading 0 0.75", "reading 1 4.5685", "reading 2 0", "reading 3 13.5135",
                    "reading 4 0", "reading 5 0", "reading 6 0", "reading 7 0", "reading 8 23.5",
                    "ERROR norm calc channel 1",
                };
                App.Wait(() => got.Count >= expected.Length);
                Assert.Equal(expected, got.ToArray());
            }
        }

        static string Line(string what, int ch, params double[] values)
        {
            return what + " " + ch + " " + string.Join(" ", values.Select(v => v.ToString(CultureInfo.InvariantCulture)));
        }
    }
}
