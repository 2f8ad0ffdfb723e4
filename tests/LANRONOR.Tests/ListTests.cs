/*
 * Checks that HomeInfo keeps its rows, the lstviews paths and the Start button in step. The first
 * test converts one row through w.Convert and then deletes the other. It expects renumbering, the
 * path gone from lstviews, and Start enabled again once no row waits. The second test clicks Start
 * with rows of mixed types under the window's initial function. It expects the .txt and .jpg rows
 * dropped from both list and lstviews, one form that is not a Prompt, and no run.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ListControls;
using Xunit;

namespace LANRONOR.Tests
{
    /// <summary>The file list (ListViewPlus, ItemInfomation, StatusType) as HomeInfo drives it.</summary>
    public class ListTests
    {
        [Fact]
        public void RowIsConvertedThenAnotherDeletedAndTheRestRenumbered()
        {
            string dir = Window.NewDir();
            string a = Make.Pdf(Path.Combine(dir, "a.pdf"), "alpha text");
            string b = Make.Pdf(Path.Combine(dir, "b.pdf"), "beta text");
            using (var w = new Window(dir, new[] { a, b }))
            {
                w.WaitForPageCounts();
                var start = Ui.Get<PictureBox>(w.Form, "pbStart");
                start.Enabled = false; // as a run leaves it
                // With File2TXT, row b converts to b.txt beside its source.
                Ui.Set(w.Form, "format", HomeInfo.FORMAT.File2TXT);

                // Only row 1 (b.pdf) is converted while row 0 still waits. Column 4 then reads 100
                // and the Tag's Status becomes Converted.
                Assert.True(w.Convert(1));
                ListViewItem converted = w.List.Items[1];
                Assert.Equal("100", converted.SubItems[4].Text);
                Assert.Equal(StatusType.Converted, ((ItemInfomation)converted.Tag).Status);
                Assert.Contains("beta text", File.ReadAllText(Path.Combine(dir, "b.txt")));
                Assert.False(start.Enabled); // row a still waits

                // Deleting row 0 leaves b.pdf renumbered to 1 in column 0, and its path is taken
                // out of lstviews too.
                Ui.Call(w.Form, "listViewPlus1_OnDeleteButtonClicked", 0);
                ListViewItem row = w.List.Items.Cast<ListViewItem>().Single();
                Assert.Equal(new[] { "1", "b.pdf" }, new[] { row.SubItems[0].Text, row.SubItems[1].Text });
                Assert.DoesNotContain(a, w.Form.lstviews);
                Assert.True(start.Enabled); // nothing left to convert
            }
        }

        [Fact]
        public void StartRemovesEveryRowOfATypeTheFunctionDoesNotTakeAndDoesNotRun()
        {
            string dir = Window.NewDir();
            var files = new[] { "a.pdf", "x.txt", "y.txt", "z.jpg", "b.pdf" }.Select(n => Path.Combine(dir, n)).ToArray();
            foreach (string f in files)
            {
                // Every file starts empty, then the two PDFs are overwritten with real content;
                // the .txt and .jpg files stay empty.
                File.WriteAllText(f, "");
            }
            Make.Pdf(files[0], "a");
            Make.Pdf(files[4], "b");
            using (var w = new Window(dir, files))
            {
                w.WaitForPageCounts();
                var shown = new List<Form>();
                using (Ui.Answer(f => { shown.Add(f); f.DialogResult = DialogResult.OK; }))
                {
                    Ui.Call(w.Form, "pbStart_MouseClick", w.Form, Ui.Left);
                }
                // The kept rows keep their original relative order, a then b.
                Assert.Equal(new[] { "a.pdf", "b.pdf" }, w.List.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
                Assert.Equal(new[] { files[0], files[4] }, w.Form.lstviews);
                Assert.IsNotType<Prompt>(Assert.Single(shown)); // the one message, and no run
            }
        }
    }
}
