/*
 * Tests the storing of calibration factors after a measured adjustment batch. Adjusted builds a
 * setup with the chosen slots flagged for adjustment at Target, then prepares and measures it with
 * the BatchTests helpers. Each test then stores the calibration, automatically or through the
 * operator's buttons, and checks the per-slot results and the factors the simulated bench holds.
 * Every test disposes the batch's parent form at the end, and the German test puts the thread
 * culture back in a finally block.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BenchStandIn;
using PelmeZa;
using PelmeZa.DataPackage;
using PelmeZa.Enums;
using Xunit;

public class AdjustmentTests
{
    /// <summary>
    /// 36 s at 2.5 m³/h gives 2.5 × 36 / 3600 = 0.025 m³, the reference volume used in BatchTests.
    /// Target is a percentage: the expected factor is (1 + Target / 100) divided by (1 + the slot's
    /// error).
    /// </summary>
    const double RefTimeS = 36, RefVolume = 0.025, Target = 0.35;

    /// <summary>The given slots of the sample bench, measured for an adjustment; slot 6 holds its MagFlux meter.</summary>
    static ctlBatch Adjusted(params int[] slots)
    {
        ITstCont setup = new TstContHlp();
        setup.SetAllChanelsRequired(true);
        foreach (var slot in slots)
        {
            // The serial is "J230001" plus the slot as two digits (slot 6 gives "J23000106"). The
            // seventh argument is true only for slot 6.
            setup.SetMeterTestSettings(slot, "J230001" + slot.ToString("00"), true, Target, false, false, slot == 6, false, false, false);
        }
        var batch = BatchTests.Prepared(setup, true);
        ICtlBatch host = batch;
        // Before any measurement, the overall calibration state is expected to be Pending.
        Assert.Equal(LegacyCalibrationResult.Pending, host.GetCalibrationIsDone());
        BatchTests.Measure(host);
        return batch;
    }

    [Fact]
    public void AutoStoreCalibratesBothMeters()
    {
        ICtlBatch host = Adjusted(2, 10);
        host.StartStoreCalibrationAuto(RefVolume, RefTimeS);
        // The store runs in the background, so the test polls until the overall state leaves
        // Pending before it checks the outcome.
        Assert.True(Ui.WaitUntil(() => host.GetCalibrationIsDone() != LegacyCalibrationResult.Pending));
        Assert.Equal(LegacyCalibrationResult.Good, host.GetCalibrationIsDone());
        Assert.Equal(LegacyCalibrationResult.Good, host.GetCalibrationResult(2));
        Assert.Equal(LegacyCalibrationResult.Good, host.GetCalibrationResult(10));
        // Slot 3 was not part of the adjusted set and is expected to report CheckAllMeters.
        Assert.Equal(LegacyCalibrationResult.CheckAllMeters, host.GetCalibrationResult(3));
        // the configured errors of slots 2 and 10: 0.1 % and 0.2 %
        Assert.Equal((1 + Target / 100) / 1.001, SimulatedBench.GetCalibFactor(2), 9);
        Assert.Equal((1 + Target / 100) / 1.002, SimulatedBench.GetCalibFactor(10), 9);
        ((ctlBatch)host).Parent.Dispose();
    }

    /// <summary>The refusal opens a MessageBox on a worker task: the operator answers Retry.</summary>
    [Fact]
    public void RefusedFactorEndsBadRetry()
    {
        ICtlBatch host = Adjusted(9, 6);
        // the MagFlux meter's calibration point is the flow it counted, not its zero-flow offset
        host.GetResults(6, 0, RefVolume, RefTimeS);
        // Results of slot 6 are at index 5 of meterTestResults. The expected flow is 2.5 × 1.002 =
        // 2.505 m³/h.
        var point = ((TestSetupContainer)host.GetTestSetupContainer()).meterTestResults[5].Results.Single();
        Assert.Equal(2.5 * 1.002, point.MeasuredDutFlowQmPerH, 9);
        host.StartStoreCalibrationAuto(RefVolume, RefTimeS);
        Assert.True(Ui.WaitUntil(() => host.GetCalibrationResult(9) != LegacyCalibrationResult.Pending));
        Assert.Equal(LegacyCalibrationResult.BadRetry, host.GetCalibrationResult(9));
        Form dialog = null;
        // The dialog is found by its title "Retry". Polling is needed because it opens on a worker
        // task and may not exist yet.
        Assert.True(Ui.WaitUntil(() => (dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Retry")) != null));
        // The button text may carry an "&" mnemonic, so it is removed before comparing.
        var retry = dialog.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Retry");
        // The click is run on the dialog's own thread through Invoke.
        dialog.Invoke(new Action(retry.PerformClick));
        Assert.True(Ui.WaitUntil(() => !Application.OpenForms.Cast<Form>().Contains(dialog)));
        Assert.Equal(LegacyCalibrationResult.BadRetry, host.GetCalibrationResult(9));
        // A refused factor leaves slot 9's factor at 1.0 on the bench.
        Assert.Equal(1.0, SimulatedBench.GetCalibFactor(9));
        ((ctlBatch)host).Parent.Dispose();
    }

    /// <summary>On a German bench the operator's "+0,1%" then Ok stores the factors for a 0.1 % target.</summary>
    [Fact]
    public void TargetButtonThenOkStoresInGerman()
    {
        var culture = Thread.CurrentThread.CurrentCulture;
        // de-DE uses a comma as the decimal separator, so this checks that the "+0,1%" path does
        // not depend on the invariant culture.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            var batch = Adjusted(2, 10);
            ICtlBatch host = batch;
            host.StartStoreCalibration(RefVolume, RefTimeS);
            Ui.Find<Button>(batch, "btnPlus01").PerformClick();
            Ui.Find<Button>(batch, "btnOk").PerformClick();
            Assert.True(Ui.WaitUntil(() => host.GetCalibrationIsDone() != LegacyCalibrationResult.Pending));
            Assert.Equal(LegacyCalibrationResult.Good, host.GetCalibrationIsDone());
            Assert.Equal(LegacyCalibrationResult.Good, host.GetCalibrationResult(2));
            Assert.Equal(LegacyCalibrationResult.Good, host.GetCalibrationResult(10));
            // For a 0.1 % target: slot 2 gives 1.001 / 1.001 = 1, and slot 10 gives 1.001 / 1.002
            // ≈ 0.9990020.
            Assert.Equal(1.001 / 1.001, SimulatedBench.GetCalibFactor(2), 9);
            Assert.Equal(1.001 / 1.002, SimulatedBench.GetCalibFactor(10), 9);
            batch.Parent.Dispose();
        }
        finally
        {
            // Restores the culture so that later tests on this thread see the original one.
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }
}
