/*
 * Fills a TstContHlp setup, hands it to TestSettingEditor on a shown form, and checks what the
 * editor's check boxes, labels, numeric fields, combo boxes and register grid show. It also checks
 * that getMainSettingContainer returns the very setup object. Setting the same setup a second time
 * must keep the container's PreAdjustmentSettingsContainer object and leave the grid at three rows
 * rather than appending.
 */
using System.Linq;
using System.Windows.Forms;
using Jaltelio.Common.Logic.ProductionOrderCore.OrderData;
using PelmeZa;
using PelmeZa.DataPackage;
using PelmeZa.Enums;
using Xunit;

public class SettingEditorTests
{
    [Fact]
    public void EditorShowsTheSetup()
    {
        Ui.StartServices();
        ITstCont setup = new TstContHlp();
        setup.SetTempSouceFlansch();
        // The test expects meter size 25 to appear in the combo box as MeterSize.LND_2_5.
        setup.SetMetersize(25);
        setup.SetDelayInSBeforStart(60);
        setup.SetAllChanelsRequired(true);
        setup.SetProductionMode(true);
        setup.SetWatingForDecision(false);
        setup.SetTestRun(7);
        var editor = new TestSettingEditor();
        using (Ui.Show(editor))
        {
            editor.SetContainer(setup);

            Assert.Same(setup, editor.getMainSettingContainer());
            Assert.True(Ui.Find<CheckBox>(editor, "cbProductionMode").Checked);
            Assert.True(Ui.Find<CheckBox>(editor, "cbMainAllChanelsRequired").Checked);
            Assert.False(Ui.Find<CheckBox>(editor, "cbMainWatingForDecision").Checked);
            Assert.Equal("7", Ui.Find<Label>(editor, "lblTestRunNr").Text);
            Assert.Equal(60, Ui.Find<NumericUpDown>(editor, "nudMainDelayInSBeforStart").Value);
            // SelectedItem is compared with enum values, so the combo boxes are expected to hold
            // the enum values themselves, not their text.
            Assert.Equal(MeterSize.LND_2_5, Ui.Find<ComboBox>(editor, "cbMetersize").SelectedItem);
            Assert.Equal(TempSouceType.TempFlansh, Ui.Find<ComboBox>(editor, "cbTempSource").SelectedItem);
            // The grid's trailing new-row placeholder is skipped; ToDictionary throws on a
            // repeated register name, so duplicate rows fail the test here.
            var registers = Ui.Find<DataGridView>(editor, "dataGridView2").Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                .ToDictionary(r => (string)r.Cells[0].Value, r => r.Cells[1].Value);
            Assert.Equal(3, registers.Count);
            // The dictionary holds object values, so Assert.Equal compares boxed values and the
            // cell must hold a uint; an int 2500 would not be equal.
            Assert.Equal(2500u, registers["GENESISFLOW_Q3"]);
            Assert.Equal(10, Ui.Find<NumericUpDown>(editor, "nUD_Settings_Samplerate").Value);
            Assert.Equal(300, Ui.Find<NumericUpDown>(editor, "nUD_Settings_ZeroflowOffsetTestOffsetLimit").Value);
            Assert.Equal(2, Ui.Find<NumericUpDown>(editor, "nUD_Settings_AmplitudeActivityCheckInterval").Value);
            Assert.Equal(0.5m, Ui.Find<NumericUpDown>(editor, "nUD_SettingsTempMonitorDeviation").Value);
            Assert.Equal(650, Ui.Find<NumericUpDown>(editor, "nUD_Settings_ZeroflowOffsetTestUpperLimit").Value);

            // shown again: the container keeps its pre-adjustment settings, the grid its three rows
            var container = (TestSetupContainer)setup.GetContainer();
            var preAdjustment = container.PreAdjustmentSettingsContainer;
            editor.SetContainer(setup);
            // Assert.Same checks reference identity, so a second SetContainer that built a new
            // pre-adjustment settings object would fail here even with equal contents.
            Assert.Same(preAdjustment, container.PreAdjustmentSettingsContainer);
            Assert.Equal(3, Ui.Find<DataGridView>(editor, "dataGridView2").Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
        }
    }
}
