using Xunit;

namespace ER825Normalisation.Tests
{
    public class OfflineTests
    {
        [Fact]
        public void OfflineRowComputesK1K2FromTwoPoints()
        {
            var app = new App("Offline");
            App.Wait(() => app.On(() => app.Table.RowCount == 1));
            Assert.Equal("Offline", app["colChannel", 0]);
            app["colE1cond", 0] = "10";
            app["colE1V", 0] = "1.0";
            app["colE2cond", 0] = "100";
            app["colE2V", 0] = "5.0";
            Assert.Equal("8.8889", app["colK1", 0]);
            Assert.Equal("0.1111", app["colK2", 0]);

            app["colE2V", 0] = "";
            Assert.Equal("", app["colK1", 0]);
            Assert.Equal("", app["colK2", 0]);
            app.Close();
        }

        [Fact]
        public void CancelInDeviceDialogEndsTheProgram()
        {
            var app = new App(null);
            Assert.True(app.UI.Join(10000));
        }
    }
}
