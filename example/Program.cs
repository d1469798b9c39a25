// The bench software's part, in short: `BenchHost <job>` shows that job's control in a window,
// makes the host's calls on it and prints what the host reads back. Runs on the stand-ins in stubs/.
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BenchStandIn;
using PelmeZa;
using PelmeZa.DataPackage;
using PelmeZa.Enums;

static class Program
{
    /// <summary>
    /// Windows Forms controls are created and pumped on this thread, and they need it to be a
    /// single-threaded apartment.
    /// </summary>
    [STAThread]
    static int Main(string[] args)
    {
        // Makes relative file names such as "PlantServices.json" resolve next to the executable,
        // wherever the program is started from.
        Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
        // With no argument the job is empty, which reaches the default branch: usage is printed
        // and the exit code is 1.
        var job = args.Length > 0 ? args[0] : "";
        // Every job runs while the object returned by PlantServices.Start is alive; the using
        // block disposes it after any branch returns, the usage branch included.
        using (PlantServices.Start("PlantServices.json"))
        {
            switch (job)
            {
                case "testsetup": TestSetup(); return 0;
                case "autodetect": AutoDetect(); return 0;
                // Further arguments are parsed as slot numbers, so "ready 2 5" checks slots 2 and
                // 5; with none, slots 1 and 3 are used. A non-numeric argument makes int.Parse
                // throw.
                case "ready": Ready(args.Length > 1 ? args.Skip(1).Select(int.Parse).ToArray() : new[] { 1, 3 }); return 0;
                case "testbench": TestBench(); return 0;
                case "batch": Batch(); return 0;
                case "adjust": Adjust(); return 0;
                // Only the exact second argument "magflux" selects the single-slot magflux setup;
                // any other argument, or none, selects the three-slot setup.
                case "preadjust": PreAdjust(args.Skip(1).FirstOrDefault() == "magflux"); return 0;
                case "editor": Editor(); return 0;
                case "table": Table(); return 0;
                default:
                    Console.WriteLine("usage: BenchHost testsetup|autodetect|ready [slot...]|testbench|batch|adjust|preadjust [magflux]|editor|table");
                    return 1;
            }
        }
    }

    /// <summary>The test setup as the host fills it: setup, two slots, then read back.</summary>
    static TstContHlp FilledSetup()
    {
        // The setup is filled through the interface and then cast back at the end, which cannot
        // fail because it was created as TstContHlp.
        ITstCont setup = new TstContHlp();
        setup.SetTempSouceManually();
        setup.SetMetersize(25);
        setup.SetDelayInSBeforStart(30);
        setup.SetAllChanelsRequired(true);
        setup.SetProductionMode(true);
        setup.SetTestRun(3);
        setup.SetMeterTestSettings(1, "J23000101", true, 0.35, true, true, false, false, false, false);
        setup.SetMeterTestSettings(2, "M23000106", false, 0, true, true, true, false, false, true);
        return (TstContHlp)setup;
    }

    static void TestSetup()
    {
        ITstCont setup = FilledSetup();
        Console.WriteLine($"meter size {setup.GetMetersize()}, delay {setup.GetDelayInSBeforStart()} s, all channels {setup.GetAllChanelsRequired()}, production {setup.GetProductionMode()}, manual temperature {setup.GetTempSouceManually()}");
        // The loop includes slot 3, which FilledSetup never configures, so the third line shows
        // what the getters return for an unset slot.
        for (int slot = 1; slot <= 3; slot++)
        {
            Console.WriteLine($"slot {slot}: serial '{setup.GetMeterSerialNr(slot)}', flow adjustment {setup.GetFlowAdjustment(slot)} to {setup.GetFlowAdjustmentTarget(slot)} %, pre-adjustment {setup.GetPreAdjustment(slot)}, flow testing {setup.GetFlowTesting(slot)}");
        }
        Console.WriteLine("container: " + setup.GetContainer());
    }

    static Form Show(Control control, string title)
    {
        var form = new Form { Text = title, Width = 1000, Height = 700 };
        // Only a control with no docking of its own is stretched to fill the window; one that
        // already docks keeps its setting.
        if (control.Dock == DockStyle.None)
        {
            control.Dock = DockStyle.Fill;
        }
        form.Controls.Add(control);
        form.Show();
        // Pumps pending messages once so the new window and its control are set up before the
        // caller makes its first call; ctlAutoDetect.Start, for one, calls Invoke, which needs the
        // control's handle.
        Application.DoEvents();
        return form;
    }

    /// <summary>Pumps the window's messages until the condition holds (or 60 s pass).</summary>
    static bool WaitFor(Func<bool> condition, int timeoutS = 60)
    {
        var watch = Stopwatch.StartNew();
        // Messages are pumped every 20 ms, so the window stays responsive; with a condition that
        // is always false this works as a responsive sleep of timeoutS seconds.
        while (!condition() && watch.Elapsed.TotalSeconds < timeoutS)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
        // The condition is checked once more after the loop, so the result matches the state at
        // return even when it turned true just as time ran out.
        return condition();
    }

    /// <summary>Keeps the window up for BENCHHOST_HOLD seconds, e.g. for a screenshot.</summary>
    static void Hold()
    {
        // If the variable is missing or not a number, seconds stays 0 and WaitFor returns at once,
        // so Hold does not wait at all.
        int.TryParse(Environment.GetEnvironmentVariable("BENCHHOST_HOLD"), out var seconds);
        WaitFor(() => false, seconds);
    }

    static T Find<T>(Control parent, string name) where T : Control
    {
        // Searches all nested controls; Single throws if the name is missing or occurs more than
        // once, and the cast throws if the type differs.
        return (T)parent.Controls.Find(name, true).Single();
    }

    static void AutoDetect()
    {
        var control = new ctlAutoDetect();
        using (Show(control, "Auto-detect"))
        {
            ICtlAutoDetect host = control;
            // Init(3) sets up slots 1 to 3; Start comes after Show because it needs the control's
            // handle.
            host.Init(3);
            host.Start();
            var take = Find<Button>(control, "btnTake");
            // The search enables btnTake again only after all slot tasks finish, so this waits for
            // the end of the search, for at most 60 s.
            WaitFor(() => take.Enabled);
            Console.WriteLine($"search done, IsDone {host.IsDone()}; the operator presses {take.Text}");
            // btnTake_Click sets the done flag, so the first IsDone line prints False and the
            // following one prints True.
            take.PerformClick();
            Console.WriteLine($"IsDone {host.IsDone()}");
            for (int slot = 1; slot <= 3; slot++)
            {
                Console.WriteLine($"slot {slot}: serial '{host.GetSerialNumber(slot)}', error '{host.GetErrorText(slot)}'");
            }
            Hold();
            // Kill disposes the control; leaving the using block then disposes the form.
            host.Kill();
        }
    }

    static void Ready(int[] slots)
    {
        var panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown };
        using (Show(panel, "Check one slot"))
        {
            var controls = slots.Select(slot =>
            {
                var control = new ctlCRdy();
                // Each control gets its slot number before it is added to the panel.
                control.Init(slot);
                panel.Controls.Add(control);
                return control;
            }).ToList();
            // Pumps messages after all controls are added and before any of them is started.
            Application.DoEvents();
            controls.ForEach(c => ((ICRdy)c).Start());
            // a slot without a meter never finishes its detection: its login label turns red
            WaitFor(() => controls.All(c => c.DetectIsDone), 20);
            for (int i = 0; i < slots.Length; i++)
            {
                // Results are read for every slot, whether or not its detection finished within
                // the 20 s.
                controls[i].GetAllInfos(out var pcbId, out var serial, out var preadjustment, out var warnings, out var lut);
                // Color.Name gives a known name such as "Red", or a hex value for a colour without
                // one.
                var login = Find<Label>(controls[i], "lblLogin").BackColor;
                Console.WriteLine($"slot {slots[i]}: PCB id '{pcbId}', serial '{serial}', pre-adjustment {preadjustment}, warnings {warnings}, LUT '{lut}', login label {login.Name}");
            }
            Hold();
        }
    }

    static void TestBench()
    {
        var control = new ctlTestBench();
        using (Show(control, "Test bench"))
        {
            ICtlTestBench host = control;
            // The handler is attached before Init, so an event raised during Init or during the
            // row checks is printed too.
            control.OnUserInputDone += () => Console.WriteLine("OnUserInputDone");
            host.Init(3, 7, 42, false);
            // the rows check their meters for about 10 s
            WaitFor(() => false, 13);
            Hold();
            Console.WriteLine("the operator presses Start");
            Find<Button>(control, "btnStart").PerformClick();
            Console.WriteLine($"waiting for decision {host.GetWatingForDecision()}, direct start {host.GetDirectStart()}, meter size {host.GetMeterSize()}, production {host.GetProductionMode()}");
            // GetContainer's result is cast to TestSetupContainer; a different type throws
            // InvalidCastException.
            foreach (var s in ((TestSetupContainer)host.GetContainer()).meterTestSettings)
            {
                Console.WriteLine($"slot {s.Slot}: present {host.GetSlotPresent(s.Slot)}, serial '{s.SerialNr}', flow testing {s.FlowTesting}, pre-adjustment {s.PreAdjustment}, flow adjustment {s.FlowAdjustment} to {s.FlowAdjustmentTarget} %");
            }
            host.Kill();
        }
    }

    /// <summary>The host's part of a flow test or adjustment up to MetersArePrepared.</summary>
    static ctlBatch PreparedBatch(ITstCont setup, bool isAdjustment)
    {
        var control = new ctlBatch();
        // The window is not disposed here; callers dispose it later through control.Parent.
        Show(control, isAdjustment ? "Flow adjustment" : "Flow test");
        ICtlBatch host = control;
        // The same DN15, 1, 2.5, 36, 0 values go to Init and again to AddAllMeters.
        control.Init("DN15", 1, 2.5, 36, 0);
        // The setup container is handed over before PrepareBatch and AddAllMeters run.
        host.SetTestSetupContainer(setup.GetContainer());
        host.PrepareBatch("JustToCheckUpdate");
        host.AddAllMeters("DN15", 1, 2.5, 36, 0, isAdjustment, true, 1);
        // The method group serves as the wait condition; if the meters are not prepared within 60
        // s this prints False, and the batch is returned anyway.
        Console.WriteLine($"MetersArePrepared {WaitFor(host.MetersArePrepared)}, version {host.GetVersion()}");
        return control;
    }

    /// <summary>The reference runs 36 s at 2.5 m³/h, here in six quick steps.</summary>
    static void RunReference(ICtlBatch host)
    {
        host.StartMeasurement();
        Console.WriteLine($"MeasurementIsActive {WaitFor(host.MeasurementIsActive)}");
        for (int step = 1; step <= 6; step++)
        {
            // For step k the second value is 6k and the fourth 100k, while the sixth is 600 −
            // 100k; at step 6 they reach 36, 600 and 0, in about 6 s of real time.
            host.SetBatchInfos(2.5, 6 * step, 2.5, 100 * step, 0, 600 - 100 * step, "1s");
            WaitFor(() => false, 1);
        }
        host.StopMeasurement();
        Console.WriteLine($"MeasurementIsCompleted {WaitFor(host.MeasurementIsCompleted)}");
    }

    static void Batch()
    {
        ITstCont setup = new TstContHlp();
        setup.SetAllChanelsRequired(true);
        // Only slots 1, 4 and 5 are configured; the slot lists in the loops below must name the
        // same slots.
        setup.SetMeterTestSettings(1, "J23000101", false, 0, false, true, false, false, false, false);
        setup.SetMeterTestSettings(4, "J23000104", false, 0, false, true, false, false, false, false);
        setup.SetMeterTestSettings(5, "J23000105", false, 0, false, true, false, false, false, true);
        var control = PreparedBatch(setup, false);
        ICtlBatch host = control;
        foreach (var slot in new[] { 1, 4, 5 })
        {
            host.SetErrorFrame(slot, 0.5);
        }
        host.SetLoggerActionText("FlowTest Q3");
        host.LogMeter(1, "flow test at Q3");
        Find<CheckBox>(control, "cbxExpert").Checked = true;
        RunReference(host);
        Find<Button>(control, "btnUpdate").PerformClick();
        // Each call that changes the batch is followed by waiting until IsBusy turns false, so the
        // next step starts once that work is done.
        WaitFor(() => !host.IsBusy());
        foreach (var slot in new[] { 1, 4, 5 })
        {
            // 2.5 m³/h over 36 s is 2.5 × 36 / 3600 = 0.025 m³, the expected volume; a measured
            // 0.0255 m³ prints a deviation of (0.0255 − 0.025) / 0.025 × 100 = 2.00 %.
            var result = host.GetResults(slot, 0, 0.025, 36);
            Console.WriteLine($"slot {slot}: volume {result.GetDutVolumeCm():F6} m³ in {result.GetTimeS()} s, deviation {(result.GetDutVolumeCm() - 0.025) / 0.025 * 100:F2} %");
        }
        host.MeterDone(4, false);
        host.MeterDoneWithDetails(1, true);
        WaitFor(() => !host.IsBusy());
        Console.WriteLine($"slot 1: LUT {host.LutCrc(1)}, pre-adjustment {host.MeterHasPreadjustment(1)}");
        host.AddMeter("J23000109", 9);
        WaitFor(() => !host.IsBusy());
        host.RemoveMeter(4);
        WaitFor(() => !host.IsBusy());
        Console.WriteLine("meters in the batch: " + string.Join(", ", control.batch.ListOfMeters.Select(m => m.Slot)));
        Hold();
        // The parent is the form created by Show; disposing it also disposes the control.
        control.Parent.Dispose();
    }

    static void Adjust()
    {
        ITstCont setup = new TstContHlp();
        setup.SetAllChanelsRequired(true);
        setup.SetMeterTestSettings(1, "J23000101", true, 0.35, false, false, false, false, false, false);
        setup.SetMeterTestSettings(4, "J23000104", true, 0.2, false, false, false, false, false, false);
        var control = PreparedBatch(setup, true);
        ICtlBatch host = control;
        Console.WriteLine($"calibration {host.GetCalibrationIsDone()}");
        Find<CheckBox>(control, "cbxExpert").Checked = true;
        RunReference(host);
        host.StartStoreCalibration(0.025, 36);
        WaitFor(() => !host.IsBusy());
        var grid = Find<DataGridView>(control, "dgvBatch");
        // Reads row 9 of the grid at the column whose index equals the slot number, here columns 1
        // and 4.
        Console.WriteLine($"calibration panel visible {Find<Panel>(control, "pnlCalibration").Visible}; targets: slot 1 {grid.Rows[9].Cells[1].Value} %, slot 4 {grid.Rows[9].Cells[4].Value} %");
        Hold();
        Console.WriteLine("the operator presses +0,1% and OK");
        Find<Button>(control, "btnPlus01").PerformClick();
        Find<Button>(control, "btnOk").PerformClick();
        // Waits up to 60 s for the result to leave Pending after OK is pressed.
        WaitFor(() => host.GetCalibrationIsDone() != LegacyCalibrationResult.Pending);
        Console.WriteLine($"calibration {host.GetCalibrationIsDone()}");
        foreach (var slot in new[] { 1, 4 })
        {
            // SimulatedBench reads the factor from the meter side, to compare with the calibration
            // result the control reports.
            Console.WriteLine($"slot {slot}: {host.GetCalibrationResult(slot)}, factor stored in the meter {SimulatedBench.GetCalibFactor(slot):F6}");
        }
        control.Parent.Dispose();
    }

    static void PreAdjust(bool magFlux)
    {
        ITstCont setup = new TstContHlp();
        setup.SetTempSouceManually();
        setup.SetDelayInSBeforStart(2);
        if (magFlux)
        {
            setup.SetMeterTestSettings(6, "M23000106", false, 0, true, false, true, false, false, false);
        }
        else
        {
            setup.SetMeterTestSettings(1, "J23000101", false, 0, true, true, false, false, false, false);
            setup.SetMeterTestSettings(4, "J23000104", false, 0, true, true, false, false, false, false);
            setup.SetMeterTestSettings(3, "J23000103", false, 0, true, true, false, false, false, false);
        }
        var control = new PreAdjWr();
        var form = Show(control, "Pre-adjustment");
        ICtlPreadjustment host = control;
        host.SetTestSetupContainer(setup.GetContainer());
        host.PrepareAction(10, "de-DE");
        host.StartAction();
        // Starting from IsBusy means the first line is printed only once the action differs from
        // IsBusy.
        var last = PollingAction.IsBusy;
        WaitFor(() =>
        {
            // On every poll the current action is read and answered: a flush request is confirmed
            // as done, and a temperature request gets 21.5 °C.
            var action = host.GetPollingAction();
            if (action != last)
            {
                Console.WriteLine($"polling action {action}");
                last = action;
            }
            switch (action)
            {
                case PollingAction.DoFlush:
                    Console.WriteLine($"flushing {host.GetFlushDurationS()} s at {host.GetFlushFlowrateQmH()} m³/h");
                    host.SetFlushIsDone();
                    break;
                case PollingAction.RequestTemp:
                    Console.WriteLine("bench temperature 21.5 °C");
                    host.SetTestBenchTemp(21.5);
                    break;
            }
            // Polling ends on IsDone or IsOnError, or after 60 s; the results are printed in any
            // of these cases.
            return action == PollingAction.IsDone || action == PollingAction.IsOnError;
        });
        // The slots match the ones configured above: 6 for magflux, otherwise 1, 3 and 4.
        foreach (var slot in magFlux ? new[] { 6 } : new[] { 1, 3, 4 })
        {
            Console.WriteLine($"slot {slot}: done {host.GetMeterIsDone(slot)}");
        }
        var results = ((TestSetupContainer)host.GetTestSetupContainer()).meterTestResults;
        // Null entries in the results are skipped; only the first result of each meter is printed.
        foreach (var result in results.Where(r => r != null))
        {
            Console.WriteLine($"slot {result.Slot} {result.SerialNr}: zero flow {result.Results[0].MeasuredDutFlowQmPerH} m³/h over {result.Results[0].DutTimeS} s");
        }
        form.Dispose();
    }

    static void Editor()
    {
        var setup = FilledSetup();
        var editor = new TestSettingEditor();
        using (Show(editor, "Setting editor"))
        {
            editor.SetContainer(setup);
            // ReferenceEquals checks that the editor keeps the very instance it was given, not a
            // copy.
            Console.WriteLine($"editor holds the setup: {ReferenceEquals(editor.getMainSettingContainer(), setup)}");
            Console.WriteLine($"meter size {Find<ComboBox>(editor, "cbMetersize").SelectedItem}, temperature source {Find<ComboBox>(editor, "cbTempSource").SelectedItem}");
            foreach (DataGridViewRow row in Find<DataGridView>(editor, "dataGridView2").Rows)
            {
                // Skips the blank placeholder row that DataGridView adds at the end while adding
                // rows is allowed.
                if (!row.IsNewRow)
                {
                    Console.WriteLine($"register {row.Cells[0].Value} = {row.Cells[1].Value}");
                }
            }
            Hold();
        }
    }

    static void Table()
    {
        var table = new MeterTable();
        using (Show(table, "Meter table"))
        {
            table.AddMeter(1, 7340101, "J23000101");
            table.AddMeter(2, 7340102, "J23000102");
            table.AddMeter(4, 7340104, "J23000104");
            // Slot 2 is added a second time with another id and serial, so the printed table shows
            // how a repeated slot is handled.
            table.AddMeter(2, 7340112, "J23000112");
            WaitFor(() => false, 1);
            // Child controls are grouped by grid row, leaving out row 0, and each row's texts are
            // printed in column order.
            foreach (var row in table.Controls.Cast<Control>().Where(c => table.GetRow(c) > 0).GroupBy(table.GetRow).OrderBy(g => g.Key))
            {
                Console.WriteLine($"row {row.Key}: " + string.Join(" | ", row.OrderBy(table.GetColumn).Select(c => c.Text)));
            }
            Hold();
        }
    }
}
