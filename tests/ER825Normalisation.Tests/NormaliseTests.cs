using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ER825Normalisation.Tests
{
    public class NormaliseTests
    {
        /// <summary>
        /// Start the program on the stand-in and wait for its first raw readings.
        /// </summary>
        static App Connect(Sim sim)
        {
            var app = new App(sim.Port);
            App.Wait(() => app.On(() => app.Table.RowCount > 1));
            App.Wait(() => app["colRaw", 0] == "1.0000");
            return app;
        }

        static void Tick(App app, int row, bool ticked)
        {
            app.On(() => app.Table["colUpdate", row].Value = ticked);
        }

        [Fact]
        public void ReadE1E2ComputesK1K2AndTypedKClearsThePoints()
        {
            using (var sim = new Sim())
            {
                var app = Connect(sim);
                app.Click("bnReadE1");
                Assert.Equal("1.0000", app["colE1V", 0]);
                Assert.Equal("", app["colE1V", 2]);
                app["colE1cond", 0] = "10";
                sim.Type("raw 1 5");
                App.Wait(() => app["colRaw", 0] == "5.0000");
                app.Click("bnReadE2");
                app["colE2cond", 0] = "100";
                Assert.Equal("8.8889", app["colK1", 0]);
                Assert.Equal("0.1111", app["colK2", 0]);
                app.Click("bnApply");
                App.Wait(() => app["colCalculated", 0] == "99.9876");
                Assert.Equal("1.0000", app["colE1V", 0]);    // the device's K1/K2 keep the points they came from

                app["colK2", 0] = "0.2";
                Assert.Equal("", app["colE1V", 0]);
                Assert.Equal("", app["colE2cond", 0]);
                app.Close();
            }
        }

        [Fact]
        public void ApplySetsK1K2OnTheDevice()
        {
            using (var sim = new Sim())
            {
                var app = Connect(sim);
                app["colK1", 0] = "3";
                app["colK2", 0] = "0.02";
                app.Click("bnApply");
                App.Wait(() => app["colK1", 0] == "3.0000");
                Assert.Equal("0.0200", app["colK2", 0]);
                App.Wait(() => app["colCalculated", 0] == "3.0612");
                app.Close();
            }
        }

        [Fact]
        public void LoadBringsBackWhatSaveSaved()
        {
            using (var sim = new Sim("--heads Standard,Standard"))
            {
                var app = Connect(sim);
                Apply(app, "3");
                Tick(app, 1, false);
                app.Click("bnSave");    // channel 1 alone
                Apply(app, "4");
                app.Click("bnLoad");
                App.Wait(() => app["colK1", 0] == "3.0000");
                Assert.Equal("4.0000", app["colK1", 1]);

                Tick(app, 1, true);
                app.Click("bnSave");    // all channels
                Apply(app, "5");
                app.Click("bnLoad");
                App.Wait(() => app["colK1", 1] == "4.0000");
                Assert.Equal("3.0000", app["colK1", 0]);
                app.Close();
            }
        }

        static void Apply(App app, string k1)
        {
            app["colK1", 0] = app["colK1", 1] = k1;
            app.Click("bnApply");
            App.Wait(() => app["colK1", 0] == k1 + ".0000" && app["colK1", 1] == k1 + ".0000");
        }

        [Fact]
        public void TypedOffsetIsSetAndARefusedOneReported()
        {
            using (var sim = new Sim())
            {
                var app = Connect(sim);
                app["colOffset", 0] = "12.5";
                App.Wait(() => app["colRaw", 0] == "0.3750");
                app["colOffset", 0] = "none";
                app["colOffset", 0] = "150";
                app.CloseMessageBox();
                Thread.Sleep(500);
                Assert.Single(Application.OpenForms.Cast<Form>(), f => f.Text == app.Form.Text);
                Assert.Equal("0.3750", app["colRaw", 0]);
                app.Close();
            }
        }

        [Fact]
        public void AllRowFillsEveryTickedRowWithAHead()
        {
            using (var sim = new Sim())
            {
                var app = Connect(sim);
                app["colK1", 4] = "7";
                Assert.Equal(new[] { "7", "7", "", "7", "" }, new[] { 0, 1, 2, 3, 4 }.Select(r => app["colK1", r]));

                Tick(app, 4, false);
                Assert.Equal("False", app["colUpdate", 3]);
                Assert.True(app.On(() => app.Table["colK1", 3].ReadOnly));
                Assert.Equal(Color.Gainsboro, app.On(() => app.Table["colK1", 3].Style.BackColor));
                Tick(app, 4, true);
                Assert.False(app.On(() => app.Table["colK1", 3].ReadOnly));
                Assert.Equal("False", app["colUpdate", 2]);
                app.Close();
            }
        }

        [Fact]
        public void ZeroKeepsUntickedOffsetsAndRemoveZeroClearsTicked()
        {
            using (var sim = new Sim())
            {
                var app = Connect(sim);
                Tick(app, 1, false);
                sim.Type("raw 1 1.23456");
                App.Wait(() => app["colRaw", 0] == "1.2346");
                app.Click("bnZero");
                App.Wait(() => app["colRaw", 0] == "0.0000" && app["colRaw", 3] == "0.0000");    // the device's offset, not one rounded to the two decimals shown
                App.Wait(() => app["colOffset", 0] == "24.69" && app["colOffset", 1] == "0.00");
                Assert.Equal("1.5000", app["colRaw", 1]);

                var remove = (ToolStripMenuItem)typeof(Form1).GetField("removeZeroToolStripMenuItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(app.Form);
                app.On(app.Form, (System.Action)remove.PerformClick);
                App.Wait(() => app["colOffset", 0] == "0.00" && app["colRaw", 0] == "1.2346");
                app.Close();
            }
        }
    }
}
