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

static class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
        var job = args.Length > 0 ? args[0] : "";
        using (PlantServices.Start("PlantServices.json"))
        {
            switch (job)
            {
                case "testsetup": TestSetup(); return 0;
                case "autodetect": AutoDetect(); return 0;
                case "ready": Ready(args.Skip(1).Select(int.Parse).DefaultIfEmpty(1).ToArray()); return 0;
                case "testbench": TestBench(); return 0;
                default:
                    Console.WriteLine("usage: BenchHost testsetup|autodetect|ready [slot...]|testbench");
                    return 1;
            }
        }
    }

    /// <summary>The test setup as the host fills it: setup, two slots, then read back.</summary>
    static TstContHlp FilledSetup()
    {
        ITstCont setup = new TstContHlp();
        setup.SetTempSouceManually();
        setup.SetMetersize(25);
        setup.SetDelayInSBeforStart(1);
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
        for (int slot = 1; slot <= 3; slot++)
        {
            Console.WriteLine($"slot {slot}: serial '{setup.GetMeterSerialNr(slot)}', flow adjustment {setup.GetFlowAdjustment(slot)} to {setup.GetFlowAdjustmentTarget(slot)} %, pre-adjustment {setup.GetPreAdjustment(slot)}, flow testing {setup.GetFlowTesting(slot)}");
        }
        Console.WriteLine("container: " + setup.GetContainer());
    }

    static Form Show(Control control, string title)
    {
        var form = new Form { Text = title, Width = 1000, Height = 700 };
        control.Dock = DockStyle.Fill;
        form.Controls.Add(control);
        form.Show();
        Application.DoEvents();
        return form;
    }

    /// <summary>Pumps the window's messages until the condition holds (or 60 s pass).</summary>
    static bool WaitFor(Func<bool> condition, int timeoutS = 60)
    {
        var watch = Stopwatch.StartNew();
        while (!condition() && watch.Elapsed.TotalSeconds < timeoutS)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
        return condition();
    }

    /// <summary>Keeps the window up for BENCHHOST_HOLD seconds, e.g. for a screenshot.</summary>
    static void Hold()
    {
        int.TryParse(Environment.GetEnvironmentVariable("BENCHHOST_HOLD"), out var seconds);
        WaitFor(() => false, seconds);
    }

    static T Find<T>(Control parent, string name) where T : Control
    {
        return (T)parent.Controls.Find(name, true).Single();
    }

    static void AutoDetect()
    {
        var control = new ctlAutoDetect();
        using (Show(control, "Auto-detect"))
        {
            ICtlAutoDetect host = control;
            host.Init(3);
            host.Start();
            var take = Find<Button>(control, "btnTake");
            WaitFor(() => take.Enabled);
            Console.WriteLine($"search done, IsDone {host.IsDone()}; the operator presses {take.Text}");
            take.PerformClick();
            Console.WriteLine($"IsDone {host.IsDone()}");
            for (int slot = 1; slot <= 3; slot++)
            {
                Console.WriteLine($"slot {slot}: serial '{host.GetSerialNumber(slot)}', error '{host.GetErrorText(slot)}'");
            }
            Hold();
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
                control.Init(slot);
                panel.Controls.Add(control);
                return control;
            }).ToList();
            Application.DoEvents();
            controls.ForEach(c => ((ICRdy)c).Start());
            // a slot without a meter never finishes its detection: its login label turns red
            WaitFor(() => controls.All(c => c.DetectIsDone), 20);
            for (int i = 0; i < slots.Length; i++)
            {
                controls[i].GetAllInfos(out var pcbId, out var serial, out var preadjustment, out var warnings, out var lut);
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
            control.OnUserInputDone += () => Console.WriteLine("OnUserInputDone");
            host.Init(3, 7, 42, false);
            // the rows check their meters for about 10 s
            WaitFor(() => false, 13);
            Hold();
            Console.WriteLine("the operator presses Start");
            Find<Button>(control, "btnStart").PerformClick();
            Console.WriteLine($"waiting for decision {host.GetWatingForDecision()}, direct start {host.GetDirectStart()}, meter size {host.GetMeterSize()}, production {host.GetProductionMode()}");
            foreach (var s in ((TestSetupContainer)host.GetContainer()).meterTestSettings)
            {
                Console.WriteLine($"slot {s.Slot}: present {host.GetSlotPresent(s.Slot)}, serial '{s.SerialNr}', flow testing {s.FlowTesting}, pre-adjustment {s.PreAdjustment}, flow adjustment {s.FlowAdjustment} to {s.FlowAdjustmentTarget} %");
            }
            host.Kill();
        }
    }
}
