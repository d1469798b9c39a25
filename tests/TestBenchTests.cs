using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BenchStandIn;
using Jaltelio.Common.Hardware.WaterMeter.Genesis.Registers;
using PelmeZa;
using PelmeZa.DataPackage;
using Xunit;

public class TestBenchTests
{
    static readonly Color DoneColor = Color.FromArgb(129, 199, 132);

    [Fact]
    public void RowsCheckTheirMetersAndStartEndsTheDecision()
    {
        Ui.StartServices();
        var bench = new ctlTestBench();
        using (Ui.Show(bench))
        {
            ICtlTestBench host = bench;
            SimulatedBench.WriteRegister(1, Register.Genesisflow.TriggerIdle.Name, new byte[] { 0, 0, 0x55, 0x55 });
            // With 3 as the first argument, the container ends up with settings for slots 1 to 3,
            // as asserted below.
            host.Init(3, 7, 42, false);
            // the operator clicks row 1's Display label while its check runs: no second check
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(bench.Controls.Find("lblDataDisplay", true)[0], new object[] { EventArgs.Empty });
            var overall = bench.Controls.Find("lblDataOverall", true);
            // Only two of the three rows are expected to finish, since slot 3 is asserted below to
            // have no meter present.
            Assert.True(Ui.WaitUntil(() => overall.Count(l => l.BackColor == DoneColor) == 2));
            // Half a second more of message processing before the getters are read.
            Ui.Pump(500);

            Assert.True(host.GetSlotPresent(1));
            Assert.True(host.GetSlotPresent(2));
            Assert.False(host.GetSlotPresent(3));
            Assert.Equal(DoneColor, bench.Controls.Find("lblFlowTest", true)[0].BackColor);
            Assert.Equal(new byte[] { 0, 0, 0x55, 0x55 }, SimulatedBench.ReadRegister(1, Register.Genesisflow.TriggerIdle.Name));
            // Index 2 is taken as slot 3's login label, which shows the failed-login colour.
            Assert.Equal(Color.FromArgb(239, 83, 80), bench.Controls.Find("lblLogin", true)[2].BackColor);
            Assert.Equal("J23000101", host.GetSlotSerialNr(1));
            Assert.Equal("-", host.GetSlotSerialNr(2));
            // slot 1 had a calibration run but no pre-adjustment; slot 2's meter is unknown, slot 3 empty
            Assert.True(host.GetPreAdjustment(1));
            Assert.False(host.GetSlotFlowAdjustment(1));
            Assert.False(host.GetPreAdjustment(2));
            Assert.False(host.GetSlotFlowAdjustment(2));
            Assert.False(host.GetPreAdjustment(3));
            Assert.False(host.GetSlotFlowAdjustment(3));
            Assert.False(host.GetSlotFlowAdjustmentAny());
            // The bench returns this target as a decimal, while TstContHlp's getter returns a
            // double; the m suffix keeps the comparison on the same type.
            Assert.Equal(0.35m, host.GetFlowAdjustmentTarget(2));
            Assert.True(host.GetFlowTesting(1));
            Assert.False(host.GetFlowTesting(3));
            Assert.Equal(25, host.GetMeterSize());
            Assert.True(host.GetProductionMode());

            var container = (TestSetupContainer)host.GetContainer();
            Assert.Equal(new[] { 1, 2, 3 }, container.meterTestSettings.Select(s => s.Slot));
            Assert.Equal("J23000101", container.meterTestSettings[0].SerialNr);
            Assert.True(container.WatingForDecision);

            int raised = 0;
            bench.OnUserInputDone += () => raised++;
            Assert.True(host.GetWatingForDecision());
            Ui.Find<Button>(bench, "btnStart").PerformClick();
            // PerformClick runs the handler synchronously, so the event count can be checked right
            // away.
            Assert.Equal(1, raised);
            Assert.False(host.GetWatingForDecision());
            Assert.True(host.GetDirectStart());
            host.Kill();
        }
    }

    [Fact]
    public void DisposingEndsTheRowsChecks()
    {
        Ui.StartServices();
        var bench = new ctlTestBench();
        using (Ui.Show(bench))
        {
            ICtlTestBench host = bench;
            host.Init(3, 7, 42, false);
            Ui.Pump(1000);
            host.Dispose();
            // a row's check left running ends about 12 s after Init in an error box
            Assert.False(Ui.WaitUntil(() => Application.OpenForms.Cast<Form>().Any(f => f.Text == "Error on check meter is ready"), 15));
        }
    }
}
