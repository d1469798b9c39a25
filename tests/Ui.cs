/*
 * Shared helpers that run on the test thread. Show puts a control filling a new 1000×700 form,
 * shows it and processes pending messages. WaitUntil and Pump keep processing messages while a
 * test waits, so the controls' queued UI work goes on meanwhile.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BenchStandIn;

/// <summary>Hosts a control in a shown form and pumps messages while a test waits.</summary>
static class Ui
{
    static PlantServices services;

    /// <summary>The plant's services stand-in, started once for the test run.</summary>
    public static void StartServices()
    {
        // The instance is kept in a static field for the whole test run and started on the first
        // call only.
        if (services == null)
        {
            services = PlantServices.Start("PlantServices.json");
        }
    }

    public static Form Show(Control control)
    {
        var form = new Form { Width = 1000, Height = 700 };
        control.Dock = DockStyle.Fill;
        form.Controls.Add(control);
        form.Show();
        Application.DoEvents();
        return form;
    }

    public static bool WaitUntil(Func<bool> condition, double timeoutS = 30)
    {
        var watch = Stopwatch.StartNew();
        // The condition is checked before the timeout, so one already true returns at once;
        // between checks, messages are processed and the thread sleeps 20 ms.
        while (!condition())
        {
            if (watch.Elapsed.TotalSeconds > timeoutS)
            {
                return false;
            }
            Application.DoEvents();
            Thread.Sleep(20);
        }
        return true;
    }

    public static void Pump(int milliseconds)
    {
        // The condition is never true, so this always waits the full time; dividing by 1000.0
        // keeps 500 ms as 0.5 s instead of integer 0.
        WaitUntil(() => false, milliseconds / 1000.0);
    }

    public static T Find<T>(Control parent, string name) where T : Control
    {
        // Single throws unless exactly one control of that name exists below parent, so repeated
        // row labels are looked up with Controls.Find and an index instead.
        return (T)parent.Controls.Find(name, true).Single();
    }
}
