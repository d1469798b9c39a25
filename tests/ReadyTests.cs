using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using BenchStandIn;
using Jaltelio.Common.Hardware.WaterMeter.Genesis.Registers;
using PelmeZa;
using PelmeZa.Enums;
using Xunit;

public class ReadyTests
{
    /// <summary>
    /// Same RGB as the failed-login colour checked on lblLogin in TestBenchTests.
    /// </summary>
    static readonly Color ErrorColor = Color.FromArgb(239, 83, 80);

    static ctlCRdy Started(int slot, Control parent)
    {
        var ready = new ctlCRdy();
        ready.Init(slot);
        parent.Controls.Add(ready);
        // Pending messages are processed after adding the control, so it is set up on the shown
        // form before its check starts.
        Application.DoEvents();
        ready.Start();
        return ready;
    }

    static bool Done(ICRdy ready, out string pcbId, out string serial, out bool preadjustment, out bool warnings, out string lut)
    {
        var done = ready.GetAllInfos(out pcbId, out serial, out preadjustment, out warnings, out lut);
        // Every call writes the out values, so after WaitUntil the caller's locals hold the values
        // from the last, successful call.
        return done && pcbId != "";
    }

    [Fact]
    public void GoodSlotReportsItsInfos()
    {
        Ui.StartServices();
        var panel = new FlowLayoutPanel();
        using (Ui.Show(panel))
        {
            var ready = Started(1, panel);
            string pcbId = null, serial = null, lut = null;
            // warnings starts true, so the Assert.False below passes only if GetAllInfos actually
            // reported no warnings.
            bool preadjustment = false, warnings = true;
            Assert.True(Ui.WaitUntil(() => Done(ready, out pcbId, out serial, out preadjustment, out warnings, out lut)));
            Assert.Equal("10234561", pcbId);
            Assert.Equal("J23000101", serial);
            Assert.True(preadjustment);
            Assert.False(warnings);
            Assert.Equal("3A7F", lut);
            // a calibration run (flow test) but no pre-adjustment in the bench state
            Assert.Equal(Color.LightGray, Ui.Find<Label>(ready, "lblPreadjustment").BackColor);
        }
    }

    [Fact]
    public void InvalidPathWarnsAndMissingMeterFailsTheLogin()
    {
        Ui.StartServices();
        var panel = new FlowLayoutPanel();
        using (Ui.Show(panel))
        {
            var invalidPath = Started(4, panel);
            // noMeter is not waited on; its login label is read once invalidPath has reported, so
            // the test expects its failure colour to be set by then.
            var noMeter = Started(3, panel);
            string pcbId = null, serial = null, lut = null;
            // Here warnings starts false, so Assert.True(warnings) below needs the control to have
            // reported warnings.
            bool preadjustment = false, warnings = false;
            Assert.True(Ui.WaitUntil(() => Done(invalidPath, out pcbId, out serial, out preadjustment, out warnings, out lut)));
            Assert.True(warnings);
            Assert.Equal(ErrorColor, Ui.Find<Label>(noMeter, "lblLogin").BackColor);
        }
    }

    [Fact]
    public void MixedFlowRecordsShowOrange()
    {
        Ui.StartServices();
        var panel = new FlowLayoutPanel();
        using (Ui.Show(panel))
        {
            var mixed = Started(11, panel);
            // the flow state that the Display label shows at the end, watched while the check runs
            var flowState = typeof(ctlCRdy).GetField("FlowState", BindingFlags.NonPublic | BindingFlags.Instance);
            bool wasMixed = false, flipped = false;
            string pcbId = null, serial = null, lut = null;
            bool preadjustment = false, warnings = false;
            Assert.True(Ui.WaitUntil(() =>
            {
                var state = (MeterReadyResults)flowState.GetValue(mixed);
                // flipped is updated before wasMixed, so the poll that first sees
                // MixedInvalidRecords cannot count as a flip; for a sequence of some other state,
                // then Mixed, then Mixed, flipped stays false, while other, Mixed, other sets it.
                flipped |= wasMixed && state != MeterReadyResults.MixedInvalidRecords;
                wasMixed |= state == MeterReadyResults.MixedInvalidRecords;
                return Done(mixed, out pcbId, out serial, out preadjustment, out warnings, out lut);
            }));
            Assert.True(wasMixed);
            // The state, once reached, is expected to stay MixedInvalidRecords for every later
            // poll.
            Assert.False(flipped);
            Assert.True(warnings);
            Assert.Equal(Color.Orange, Ui.Find<Label>(mixed, "lblDataDisplay").BackColor);
        }
    }

    [Fact]
    public void ClicksDuringARunStartNothing()
    {
        Ui.StartServices();
        var panel = new FlowLayoutPanel();
        using (Ui.Show(panel))
        {
            // Seeded before the check starts; reading the same bytes back after the run shows that
            // neither the second start nor the LED request wrote these registers.
            SimulatedBench.WriteRegister(1, Register.Genesisflow.TriggerIdle.Name, new byte[] { 0, 0, 0x55, 0x55 });
            SimulatedBench.WriteRegister(1, Register.Genesisflow.LedMode.Name, new byte[] { 0, 0, 0, 1 });
            var ready = Started(1, panel);
            // the operator clicks the Display label (a run that clears the display), then the LED label
            ready.Start(true);
            // LedOff during a running check is expected to leave LedMode alone, unlike
            // LedOffWritesLedModeAndSampleRate below, where no check was started.
            ready.LedOff();
            string pcbId = null, serial = null, lut = null;
            bool preadjustment = false, warnings = true;
            Assert.True(Ui.WaitUntil(() => Done(ready, out pcbId, out serial, out preadjustment, out warnings, out lut)));
            Assert.Equal(new byte[] { 0, 0, 0x55, 0x55 }, SimulatedBench.ReadRegister(1, Register.Genesisflow.TriggerIdle.Name));
            Assert.Equal(new byte[] { 0, 0, 0, 1 }, SimulatedBench.ReadRegister(1, Register.Genesisflow.LedMode.Name));
        }
    }

    [Fact]
    public void LedOffWritesLedModeAndSampleRate()
    {
        var panel = new FlowLayoutPanel();
        using (Ui.Show(panel))
        {
            SimulatedBench.WriteRegister(1, Register.Genesisflow.LedMode.Name, new byte[] { 0, 0, 0, 1 });
            var ready = new ctlCRdy();
            ready.Init(1);
            panel.Controls.Add(ready);
            ready.LedOff();
            // The write is awaited by polling the last byte rather than read at once; this test
            // starts no services and never starts the control's check.
            Assert.True(Ui.WaitUntil(() => SimulatedBench.ReadRegister(1, Register.Genesisflow.LedMode.Name)[3] == 0));
            Assert.Equal(new byte[] { 0, 0, 0, 2 }, SimulatedBench.ReadRegister(1, Register.Genesisflow.SampleRate.Name));
        }
    }
}
