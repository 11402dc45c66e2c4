using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ER825Normalisation.Tests
{
    public class DeviceTests
    {
        [Fact]
        public void ConnectingShowsEachChannelAndLiveReadings()
        {
            using (var sim = new Sim())
            {
                var app = new App(sim.Port);
                App.Wait(() => app.On(() => app.Table.RowCount == 5));
                App.Wait(() => app["colK1", 3] == "5.0000");
                Assert.Equal(new[] { "1", "2", "3", "4", "All" }, Enumerable.Range(0, 5).Select(r => app["colChannel", r]));
                Assert.Equal("None", app["colHeadType", 2]);
                Assert.Equal("False", app["colUpdate", 2]);
                Assert.Equal(Color.Gainsboro, app.On(() => app.Table["colK1", 2].Style.BackColor));
                Assert.Equal("0.00", app["colOffset", 0]);
                Assert.Equal("0.0300", app["colK2", 3]);

                sim.Type("raw 2 3.25");
                App.Wait(() => app["colRaw", 1] == "3.2500");
                Assert.Equal("10.0775", app["colCalculated", 1]);

                var temp = app.On(() => app.Form.Controls.Find("pnlTemp", true)[0]);
                App.Wait(() => app.On(() => temp.Visible));
                Assert.Equal("23.5°C", app.On(() => temp.Controls["txtTemperature"].Text));
                var save = app.On(() => app.Form.Controls.Find("bnSave", true)[0]);
                var close = app.On(() => app.Form.Controls.Find("bnClose", true)[0]);
                Assert.Same(save.Parent, temp.Parent);
                Assert.True(app.On(() => save.Right <= temp.Left && temp.Right <= close.Left));
                app.Close();
            }
        }

        [Fact]
        public void OldHardwareIsRefusedAndTheWindowDisabled()
        {
            using (var sim = new Sim("--version 31"))
            {
                var app = new App(sim.Port);
                app.CloseMessageBox();
                App.Wait(() => !app.On(() => app.Form.Enabled));
                app.On(app.Form, (MethodInvoker)Application.ExitThread);
                Assert.True(app.UI.Join(10000));
            }
        }
    }
}
