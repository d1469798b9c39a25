/*
 * Tests ctlBatch through its ICtlBatch host interface. Prepared and Measure are shared with
 * AdjustmentTests: Prepared shows a batch, hands it the setup container, prepares it, adds all
 * meters and waits for MetersArePrepared. Measure starts the measurement, feeds two batch-info
 * updates, stops and waits until the measurement is completed. The tests then check the results,
 * the grid cells and their colours, and the registers the simulated bench holds afterwards.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BenchStandIn;
using Jaltelio.Common.Hardware.WaterMeter.Genesis.GenesisCore;
using Jaltelio.Common.Hardware.WaterMeter.Genesis.Registers;
using PelmeZa;
using Xunit;

public class BatchTests
{
    // 36 s at 2.5 m³/h through the bench: the reference's volume
    const double RefTimeS = 36, RefVolume = 0.025;

    /// <summary>The host's part up to MetersArePrepared, on a setup from TstContHlp.</summary>
    internal static ctlBatch Prepared(ITstCont setup, bool isAdjustment)
    {
        var batch = new ctlBatch();
        Ui.Show(batch);
        ICtlBatch host = batch;
        host.SetTestSetupContainer(setup.GetContainer());
        host.PrepareBatch("JustToCheckUpdate");
        host.AddAllMeters("DN15", 1, 2.5, RefTimeS, 0, isAdjustment, true, 1);
        Assert.True(Ui.WaitUntil(host.MetersArePrepared));
        return batch;
    }

    internal static void Measure(ICtlBatch host, Action betweenInfos = null)
    {
        host.StartMeasurement();
        Assert.True(Ui.WaitUntil(host.MeasurementIsActive));
        // The first update comes at half time (18 s, 50); the second at full time (36 s, 100).
        // betweenInfos runs between them, so a caller can watch the control in the middle of a
        // measurement.
        host.SetBatchInfos(2.5, RefTimeS / 2, 2.5, 50, 0, 50, "1s");
        betweenInfos?.Invoke();
        host.SetBatchInfos(2.5, RefTimeS, 2.5, 100, 0, 0, "1s");
        host.StopMeasurement();
        Assert.True(Ui.WaitUntil(host.MeasurementIsCompleted));
    }

    static string Cell(ctlBatch batch, int row, int slot)
    {
        return (string)Ui.Find<DataGridView>(batch, "dgvBatch").Rows[row].Cells[slot].Value;
    }

    [Fact]
    public void HostSequenceMeasuresTheBatch()
    {
        Ui.StartServices();
        ITstCont setup = new TstContHlp();
        setup.SetAllChanelsRequired(true);
        setup.SetMeterTestSettings(1, "J23000101", false, 0, false, true, false, false, false, false);
        setup.SetMeterTestSettings(4, "J23000104", false, 0, false, true, false, false, false, false);
        // Zeroing TriggerIdle of slot 4 first lets the test later see the value that MeterDone
        // writes.
        SimulatedBench.WriteRegister(4, Register.Genesisflow.TriggerIdle.Name, new byte[4]);
        var batch = Prepared(setup, false);
        ICtlBatch host = batch;
        Assert.False(host.MeasurementIsActive());
        // An error frame of ±0.5 % for both slots decides the cell colours checked below.
        host.SetErrorFrame(1, 0.5);
        host.SetErrorFrame(4, 0.5);
        // the refresh bar shows the time since the last update
        var refresh = Ui.Find<ProgressBar>(batch, "pgbUpdate");
        Measure(host, () =>
        {
            // The messages are pumped twice so the refresh bar can advance; its value must grow
            // across the 500 ms.
            Ui.Pump(300);
            var value = refresh.Value;
            Ui.Pump(500);
            Assert.True(refresh.Visible);
            Assert.True(refresh.Value > value);
        });

        var result = host.GetResults(1, 0, RefVolume, RefTimeS);
        // Slot 1 is expected to read 0.4 % high: 0.025 × 1.004 = 0.0251 m³.
        Assert.Equal(RefVolume * 1.004, result.GetDutVolumeCm(), 9);
        Assert.Equal(RefTimeS, result.GetTimeS());
        var grid = Ui.Find<DataGridView>(batch, "dgvBatch");
        // The N2 format follows the current culture. +0.40 lies inside the ±0.5 frame and is
        // expected green; −0.60 lies outside it and is expected light yellow.
        Assert.Equal(0.4.ToString("N2"), Cell(batch, 4, 1));
        Assert.Equal(Color.Green, grid.Rows[4].Cells[1].Style.BackColor);
        Assert.Equal((-0.6).ToString("N2"), Cell(batch, 4, 4));
        Assert.Equal(Color.LightYellow, grid.Rows[4].Cells[4].Style.BackColor);

        host.MeterDone(4, true);
        // On success, TriggerIdle is expected to become 00 00 55 55. On failure, the third byte is
        // FF instead.
        Assert.True(Ui.WaitUntil(() => SimulatedBench.ReadRegister(4, Register.Genesisflow.TriggerIdle.Name).SequenceEqual(new byte[] { 0, 0, 0x55, 0x55 })));
        host.MeterDoneWithDetails(1, true);
        Assert.Equal("3A7F", host.LutCrc(1));
        Assert.True(host.MeterHasPreadjustment(1));
        // This wait is not asserted; it only gives the batch time to finish before disposal.
        Ui.WaitUntil(() => !host.IsBusy());
        batch.Parent.Dispose();
    }

    [Fact]
    public void DirectionAndParticipationFollowTheSetup()
    {
        Ui.StartServices();
        ITstCont setup = new TstContHlp();
        setup.SetAllChanelsRequired(true);
        // Slot 5 is set up with its last flag true, and slot 2 gets serial "-" with its fifth flag
        // true. Only slot 5 is expected in the batch, reading 0.8 % high.
        setup.SetMeterTestSettings(5, "J23000105", false, 0, false, true, false, false, false, true);
        setup.SetMeterTestSettings(2, "-", false, 0, true, false, false, false, false, false);
        var batch = Prepared(setup, false);
        ICtlBatch host = batch;
        Assert.Equal(RefVolume * 1.008, host.GetResults(5, 0, RefVolume, RefTimeS).GetDutVolumeCm(), 9);
        Assert.Equal(new[] { 5 }, batch.batch.ListOfMeters.Select(m => m.Slot));
        var notInBatch = host.GetResults(2, 0, RefVolume, RefTimeS);
        // A slot outside the batch is expected to give zero volume and zero time.
        Assert.Equal(0, notInBatch.GetDutVolumeCm());
        Assert.Equal(0, notInBatch.GetTimeS());
        batch.Parent.Dispose();
    }

    [Fact]
    public void MeterAddedByTheHostWithoutSlotSettings()
    {
        Ui.StartServices();
        var batch = new ctlBatch();
        Ui.Show(batch);
        ICtlBatch host = batch;
        // a container before any per-slot setting: its JSON text is taken as it is
        host.SetTestSetupContainer(new TstContHlp().GetContainer());
        host.PrepareBatch("JustToCheckUpdate");
        // This calls ctlBatch's own three-argument AddMeter; slot 4 below goes through the host's
        // two-argument AddMeter.
        batch.AddMeter("J23000101", 1, true);
        Assert.True(Ui.WaitUntil(() => !host.IsBusy()));
        Assert.Equal(RefVolume * 1.004, host.GetResults(1, 0, RefVolume, RefTimeS).GetDutVolumeCm(), 9);
        host.AddMeter("J23000104", 4);
        Assert.True(Ui.WaitUntil(() => !host.IsBusy()));
        // Slot 4 is expected to read 0.6 % low: 0.025 × 0.994 = 0.02485 m³.
        Assert.Equal(RefVolume * 0.994, host.GetResults(4, 0, RefVolume, RefTimeS).GetDutVolumeCm(), 9);

        // a failed meter whose session has ended gets the failure code, not the success code
        SimulatedBench.WriteRegister(1, Register.Genesisflow.TriggerIdle.Name, new byte[4]);
        ((GenesisMeter)batch.batch.GetMeter(1)).Logout();
        // The session is ended before MeterDone, and the failure code must still reach the
        // register.
        host.MeterDone(1, false);
        Assert.True(Ui.WaitUntil(() => !host.IsBusy()));
        Assert.Equal(new byte[] { 0, 0, 0xFF, 0x55 }, SimulatedBench.ReadRegister(1, Register.Genesisflow.TriggerIdle.Name));
        batch.Parent.Dispose();
    }
}
