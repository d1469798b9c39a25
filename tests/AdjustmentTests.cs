using System;
using System.Linq;
using System.Windows.Forms;
using BenchStandIn;
using PelmeZa;
using PelmeZa.Enums;
using Xunit;

public class AdjustmentTests
{
    const double RefTimeS = 36, RefVolume = 0.025, Target = 0.35;

    static ctlBatch Adjusted(params int[] slots)
    {
        ITstCont setup = new TstContHlp();
        setup.SetAllChanelsRequired(true);
        foreach (var slot in slots)
        {
            setup.SetMeterTestSettings(slot, "J230001" + slot.ToString("00"), true, Target, false, false, false, false, false, false);
        }
        var batch = BatchTests.Prepared(setup, true);
        ICtlBatch host = batch;
        Assert.Equal(LegacyCalibrationResult.Pending, host.GetCalibrationIsDone());
        BatchTests.Measure(host);
        host.StartStoreCalibrationAuto(RefVolume, RefTimeS);
        return batch;
    }

    [Fact]
    public void AutoStoreCalibratesBothMeters()
    {
        ICtlBatch host = Adjusted(2, 10);
        Assert.True(Ui.WaitUntil(() => host.GetCalibrationIsDone() != LegacyCalibrationResult.Pending));
        Assert.Equal(LegacyCalibrationResult.Good, host.GetCalibrationIsDone());
        Assert.Equal(LegacyCalibrationResult.Good, host.GetCalibrationResult(2));
        Assert.Equal(LegacyCalibrationResult.Good, host.GetCalibrationResult(10));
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
        ICtlBatch host = Adjusted(9);
        Assert.True(Ui.WaitUntil(() => host.GetCalibrationResult(9) != LegacyCalibrationResult.Pending));
        Assert.Equal(LegacyCalibrationResult.BadRetry, host.GetCalibrationResult(9));
        Form dialog = null;
        Assert.True(Ui.WaitUntil(() => (dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Retry")) != null));
        var retry = dialog.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Retry");
        dialog.Invoke(new Action(retry.PerformClick));
        Assert.True(Ui.WaitUntil(() => !Application.OpenForms.Cast<Form>().Contains(dialog)));
        Assert.Equal(LegacyCalibrationResult.BadRetry, host.GetCalibrationResult(9));
        Assert.Equal(1.0, SimulatedBench.GetCalibFactor(9));
        ((ctlBatch)host).Parent.Dispose();
    }
}
