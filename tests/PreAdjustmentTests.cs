/*
 * Runs the pre-adjustment control PreAdjWr through its ICtlPreadjustment host interface and checks
 * the polling requests it raises and the per-slot results it leaves. Run shows the control on a
 * form, hands it the container of a TstContHlp setup, and calls PrepareAction and then
 * StartAction. It then answers each polled request until IsDone or IsOnError and returns every
 * recorded action in order. The tests read the outcome afterwards through the host passed out of
 * Run, after its form has been disposed.
 */
using System.Collections.Generic;
using PelmeZa;
using PelmeZa.DataPackage;
using Xunit;

public class PreAdjustmentTests
{
    /// <summary>The host's polling: answers flush and temperature requests until done or error.</summary>
    static List<PollingAction> Run(ITstCont setup, out ICtlPreadjustment host)
    {
        var control = new PreAdjWr();
        using (var form = Ui.Show(control))
        {
            host = control;
            host.SetTestSetupContainer(setup.GetContainer());
            host.PrepareAction(10, "de-DE");
            host.StartAction();
            var seen = new List<PollingAction>();
            // A lambda cannot capture an out parameter, so the host is copied into a local for the
            // polling lambda below.
            var polled = host;
            // Actions outside the four cases are neither recorded nor answered; if neither IsDone
            // nor IsOnError appears within WaitUntil's 30 s default, the assertion fails.
            Assert.True(Ui.WaitUntil(() =>
            {
                var action = polled.GetPollingAction();
                switch (action)
                {
                    case PollingAction.DoFlush:
                        seen.Add(action);
                        Assert.Equal(650, polled.GetFlushDurationS());
                        Assert.Equal(200, polled.GetFlushFlowrateQmH());
                        // The flush is acknowledged only after its duration and flow rate match
                        // the expected 650 and 200.
                        polled.SetFlushIsDone();
                        break;
                    case PollingAction.RequestTemp:
                        seen.Add(action);
                        polled.SetTestBenchTemp(21.5);
                        break;
                    case PollingAction.IsDone:
                    case PollingAction.IsOnError:
                        seen.Add(action);
                        return true;
                }
                return false;
            }));
            return seen;
        }
    }

    [Fact]
    public void GenesisMetersRunThroughFlushAndTemperature()
    {
        ITstCont setup = new TstContHlp();
        setup.SetTempSouceManually();
        setup.SetMeterTestSettings(1, "J23000101", false, 0, true, true, false, false, false, false);
        setup.SetMeterTestSettings(4, "J23000104", false, 0, true, true, false, false, false, false);
        setup.SetMeterTestSettings(3, "J23000103", false, 0, true, true, false, false, false, false);
        // an unused slot ("-") stays out of the run, though its meter would pass
        setup.SetMeterTestSettings(2, "-", false, 0, true, true, false, false, false, false);
        var seen = Run(setup, out ICtlPreadjustment done);
        // The expected order is one flush, then one temperature request, then done, with no error
        // in between.
        Assert.Equal(new[] { PollingAction.DoFlush, PollingAction.RequestTemp, PollingAction.IsDone }, seen.ToArray());
        Assert.True(done.GetMeterIsDone(1));
        Assert.True(done.GetMeterIsDone(4));
        Assert.False(done.GetMeterIsDone(3));
        Assert.False(done.GetMeterIsDone(2));
    }

    [Fact]
    public void MagFluxSlotMeasuresItsZeroFlow()
    {
        ITstCont setup = new TstContHlp();
        setup.SetDelayInSBeforStart(1);
        // Going by TestSetupTests, this slot asks for pre-adjustment without flow testing and sets
        // the MagFlux type flag; the run is expected to go straight to IsDone with no flush or
        // temperature request.
        setup.SetMeterTestSettings(6, "M23000106", false, 0, true, false, true, false, false, false);
        var seen = Run(setup, out ICtlPreadjustment done);
        Assert.Equal(new[] { PollingAction.IsDone }, seen.ToArray());
        // meterTestResults is indexed by slot minus one, so slot 6 is index 5.
        var result = ((TestSetupContainer)done.GetTestSetupContainer()).meterTestResults[5];
        Assert.Equal("M23000106", result.SerialNr);
        // Compared as exact doubles, with no precision argument.
        Assert.Equal(0.0042, result.Results[0].MeasuredDutFlowQmPerH);
        // The test expects a DutTimeS of 1 with the start delay set to 1 s above.
        Assert.Equal(1, result.Results[0].DutTimeS);
    }
}
