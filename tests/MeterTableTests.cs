/*
 * Checks that MeterTable lays out one row per slot below the heading row. Adding a slot again is
 * expected to replace its row, and ClearComponent leaves only the four heading labels. Rows
 * renders each row as "column:text" parts joined by "|".
 */
using System.Linq;
using System.Windows.Forms;
using PelmeZa;
using Xunit;

public class MeterTableTests
{
    /// <summary>Slot, address and serial of each row under the heading, by row.</summary>
    static string[] Rows(MeterTable table)
    {
        // Row 0 holds the headings, so only controls in rows above 0 count as meter rows.
        return table.Controls.Cast<Control>().Where(c => table.GetRow(c) > 0)
            .GroupBy(c => table.GetRow(c)).OrderBy(g => g.Key)
            .Select(g => string.Join("|", g.OrderBy(c => table.GetColumn(c)).Select(c => $"{table.GetColumn(c)}:{c.Text}")))
            .ToArray();
    }

    [Fact]
    public void TableShowsOneRowPerStoredMeter()
    {
        var table = new MeterTable();
        // the first meter comes before the panel has a window handle
        table.AddMeter(1, 4097, "J23000101");
        using (Ui.Show(table))
        {
            table.AddMeter(2, 4098, "J23000102");
            Ui.Pump(300);
            Assert.Equal(new[] { "0:1|1:4097|2:J23000101", "0:2|1:4098|2:J23000102" }, Rows(table).OrderBy(r => r));
            // Exactly rows 1 and 2 must exist, which rules out a stray extra row.
            Assert.Equal(new[] { 1, 2 }, table.Controls.Cast<Control>().Where(c => table.GetRow(c) > 0).Select(table.GetRow).Distinct().OrderBy(r => r));

            // Slot 1 is added a second time and must replace its address and serial, not add a
            // third row.
            table.AddMeter(1, 8193, "J23000111");
            Ui.Pump(300);
            Assert.Equal(new[] { "0:1|1:8193|2:J23000111", "0:2|1:4098|2:J23000102" }, Rows(table).OrderBy(r => r));

            table.ClearComponent();
            Ui.Pump(300);
            Assert.Empty(Rows(table));
            Assert.Equal(new[] { "Einbauplatz", "Radio Address", "Serial Nr.", "Ablauf" }, table.Controls.Cast<Control>().Select(c => c.Text));
        }
    }
}
