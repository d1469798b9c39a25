using System.Windows.Forms;
using PelmeZa;
using Xunit;

public class AutoDetectTests
{
    [Fact]
    public void SearchMapsFoundMetersAndReportsTheOthers()
    {
        Ui.StartServices();
        var detect = new ctlAutoDetect();
        using (Ui.Show(detect))
        {
            ICtlAutoDetect host = detect;
            // empty before Init and before any search
            Assert.Equal("", host.GetSerialNumber(1));
            Assert.Equal("", host.GetErrorText(1));
            host.Init(3);
            Assert.Equal("", host.GetSerialNumber(1));
            host.Start();
            var take = Ui.Find<Button>(detect, "btnTake");
            // The take button is expected to become enabled once the search has finished. IsDone
            // stays false until the operator clicks it.
            Assert.True(Ui.WaitUntil(() => take.Enabled));
            Assert.False(host.IsDone());

            take.PerformClick();

            Assert.True(host.IsDone());
            Assert.Equal("J23000101", host.GetSerialNumber(1));
            // Slot 2 has no serial and, per the grid, no mapping, yet its error text is expected
            // to be empty. Only slot 3 reports an error text.
            Assert.Equal("", host.GetSerialNumber(2));
            Assert.Equal("", host.GetSerialNumber(3));
            Assert.Equal("", host.GetErrorText(1));
            Assert.Equal("", host.GetErrorText(2));
            Assert.Contains("slot 3", host.GetErrorText(3));
            var grid = Ui.Find<DataGridView>(detect, "dgvDetect");
            Assert.Equal("found meter J23000101", grid.Rows[0].Cells[1].Value);
            Assert.Equal("no mapping found for PCBId 19876543", grid.Rows[1].Cells[1].Value);
            Assert.Equal("None[error]", grid.Rows[2].Cells[1].Value);
            host.Kill();
        }
    }
}
