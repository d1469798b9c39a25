/*
 * Checks TstContHlp on its own. Values the host sets through ITstCont come back through its
 * getters and through the TestSetupContainer, slots 0 and 14 are refused, the last meter type flag
 * set decides the type, and a slot never set answers with defaults. The assembly attribute here
 * turns off parallel test runs for the whole test assembly.
 */
using System;
using System.Linq;
using Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore;
using PelmeZa;
using PelmeZa.DataPackage;
using PelmeZa.Enums;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TestSetupTests
{
    [Fact]
    public void HostFilledSetupComesBackThroughGettersAndContainer()
    {
        ITstCont setup = new TstContHlp();
        setup.SetTempSouceFlansch();
        setup.SetMetersize(250);
        setup.SetDelayInSBeforStart(30);
        setup.SetAllChanelsRequired(true);
        setup.SetProductionMode(false);
        setup.SetTestRun(4);
        // Going by the asserts below, the arguments are slot, serial, flow adjustment, its target,
        // pre-adjustment, flow testing, three meter type flags and a reverse-only flag.
        setup.SetMeterTestSettings(1, "J23000101", true, 0.35, false, true, false, false, false, false);
        setup.SetMeterTestSettings(2, "M23000106", false, 0, true, false, true, false, false, true);

        Assert.True(setup.GetTempSouceFlansch());
        Assert.False(setup.GetTempSouceManually());
        Assert.Equal(250, setup.GetMetersize());
        Assert.Equal(30, setup.GetDelayInSBeforStart());
        Assert.True(setup.GetAllChanelsRequired());
        Assert.False(setup.GetProductionMode());
        Assert.Equal("J23000101", setup.GetMeterSerialNr(1));
        Assert.True(setup.GetFlowAdjustment(1));
        Assert.Equal(0.35, setup.GetFlowAdjustmentTarget(1));
        Assert.True(setup.GetPreAdjustment(2));
        Assert.False(setup.GetFlowTesting(2));
        Assert.True(setup.GetAnyMeterFlowAdjustment());
        Assert.True(setup.GetAnyMeterPreAdjustment());
        Assert.True(setup.GetAnyMeterFlowTesting());

        var container = (TestSetupContainer)setup.GetContainer();
        Assert.Equal(TempSouceType.TempFlansh, container.TempSouce);
        Assert.Equal(4, container.TestRunNumber);
        // meterTestSettings is indexed by slot minus one, so index 1 holds slot 2.
        var magFlux = container.meterTestSettings[1];
        Assert.Equal(MeterTypes.MagFlux, magFlux.meterType);
        Assert.True(magFlux.FlowTestingOnlyRevers);
        Assert.False(magFlux.FlowTestingOnlyForward);
        // With the reverse-only flag false, slot 1 is stored as forward-only instead.
        Assert.True(container.meterTestSettings[0].FlowTestingOnlyForward);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(14)]
    public void SlotOutsideTheBenchIsRefused(int slot)
    {
        var setup = new TstContHlp();
        // Assert.Throws<Exception> matches only the exact type System.Exception, so throwing a
        // derived exception type would fail this test.
        var e = Assert.Throws<Exception>(() => setup.SetMeterTestSettings(slot, "X", false, 0, false, true, false, false, false, false));
        Assert.Equal("Ungültiger Einbauplatz", e.Message);
    }

    [Fact]
    public void LastMeterTypeFlagWins()
    {
        var setup = new TstContHlp();
        // Slot 3 sets the MagFlux and Cordonel flags and gets Cordonel; slot 4 adds eRegister and
        // gets eRegister.
        setup.SetMeterTestSettings(3, "X", false, 0, false, true, true, true, false, false);
        setup.SetMeterTestSettings(4, "Y", false, 0, false, true, true, true, true, false);
        var settings = ((TestSetupContainer)setup.GetContainer()).meterTestSettings;
        Assert.Equal(MeterTypes.Cordonel, settings[2].meterType);
        Assert.Equal(MeterTypes.eRegister, settings[3].meterType);
    }

    [Fact]
    public void EmptySlotHasDefaults()
    {
        ITstCont setup = new TstContHlp();
        setup.SetMeterTestSettings(1, "J23000101", true, 0.35, true, false, false, false, false, false);
        // Slot 5 was never set; the test expects flow testing on and everything else off, empty or
        // zero for it.
        Assert.True(setup.GetFlowTesting(5));
        Assert.False(setup.GetFlowAdjustment(5));
        Assert.False(setup.GetPreAdjustment(5));
        Assert.Equal(0, setup.GetFlowAdjustmentTarget(5));
        Assert.Equal("", setup.GetMeterSerialNr(5));
    }
}
