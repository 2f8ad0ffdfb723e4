/*
 * Checks how HomeInfo fills, guards and empties its file list, reading the rows back through
 * Names. Rows arrive in two ways: GetFolder walks a folder tree, and FileDrop data is handed to
 * the drop handler. A repeat drop of the same path must leave one row and raise one form with the
 * checked caption. The last test covers the page cell. A click opens the pltext editor only once
 * isReg is true, Enter commits a typed range, and leaving with a reversed range resets the cell.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LANRONOR.Tests
{
    /// <summary>Adding files and folders, dropping them, clearing the list, the page choice.</summary>
    public class FileListTests
    {
        /// <summary>
        /// SubItems[1] is the name column. Sorting makes the comparison ignore insertion order, so
        /// a tree walked as sub/e.pdf first still yields a.pdf, b.docx, d.xlsx, e.pdf.
        /// </summary>
        private static string[] Names(Window w) => w.List.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).OrderBy(n => n).ToArray();

        [Fact]
        public void AddedFolderListsEachFileOfTheTreeThatTheFunctionTakes()
        {
            using (var w = new Window())
            {
                // The list starts empty, so only the tree's files are counted.
                Ui.Call(w.Form, "btnClear_MouseClick", w.Form, Ui.Left);
                string tree = Directory.CreateDirectory(w.File("tree")).FullName;
                Directory.CreateDirectory(Path.Combine(tree, "sub"));
                // c.txt is the one name expected to be left out. sub/e.pdf checks that nested
                // folders are walked and listed by file name only.
                foreach (string name in new[] { "a.pdf", "b.docx", "c.txt", "d.xlsx", "sub/e.pdf" })
                {
                    File.WriteAllText(Path.Combine(tree, name), "x");
                }
                Ui.Call(w.Form, "GetFolder", tree);
                Assert.Equal(new[] { "a.pdf", "b.docx", "d.xlsx", "e.pdf" }, Names(w));
            }
        }

        [Fact]
        public void DroppedFilesAreListedAndADuplicateIsRefused()
        {
            using (var w = new Window())
            {
                string pdf = Make.Pdf(w.File("drop.pdf"), "one", "two");
                File.WriteAllText(w.File("notes.odt"), "x");
                // notes.odt is dropped in the same batch as the PDF and is expected to be skipped,
                // while the PDF is still added.
                var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { pdf, w.File("notes.odt") }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
                Ui.Call(w.Form, "listViewPlus1_DragDrop", w.List, drop);
                // The page count in column 2 fills in after the drop, hence the wait before
                // reading "2".
                w.WaitForPageCounts();
                Assert.Equal(new[] { "drop.pdf" }, Names(w));
                Assert.Equal("2", w.List.Items[0].SubItems[2].Text);

                var said = new List<string>();
                // A second drop of the same path must not add a row. The single recorded caption
                // shows exactly one message was raised for it.
                using (Ui.Answer(f => { said.Add(f.Text); f.Close(); }))
                {
                    Ui.Call(w.Form, "listViewPlus1_DragDrop", w.List, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { pdf }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                }
                Assert.Single(w.List.Items);
                Assert.Equal(new[] { "提示" }, said);
            }
        }

        [Fact]
        public void ClearLinkEmptiesTheListAndAFileCanBeAddedAgain()
        {
            string pdf = Make.Pdf(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pdf"), "one");
            using (var w = new Window(pdf))
            {
                w.WaitForPageCounts();
                Ui.Call(w.Form, "btnClear_MouseClick", w.Form, Ui.Left);
                Assert.Empty(w.List.Items);
                // Clearing also switches the view back to List and hides the clear link, not just
                // the rows.
                Assert.Equal(View.List, w.List.View);
                Assert.False(Ui.Get<LinkLabel>(w.Form, "lkbClear").Visible);

                // Dropping the cleared path again is accepted, so the duplicate check no longer
                // counts rows that were cleared.
                Ui.Call(w.Form, "listViewPlus1_DragDrop", w.List, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { pdf }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                Assert.Single(w.List.Items);
            }
        }

        [Fact]
        public void MembersChooseTheRowsPagesInItsPageCell()
        {
            string pdf = Make.Pdf(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pdf"), "one", "two", "three");
            using (var w = new Window(pdf))
            {
                w.WaitForPageCounts();
                var editor = Ui.Get<ucTextBoxListView>(w.Form, "comboBoxPage1");
                // SubItems[3] is the page cell. The click point sits 5 pixels inside its bounds so
                // that it falls within that cell.
                var cell = w.List.Items[0].SubItems[3].Bounds;
                var click = new MouseEventArgs(MouseButtons.Left, 1, cell.X + 5, cell.Y + 5, 0);
                w.List.Items[0].Selected = true;

                // Non-members keep the trial's pages: the cell opens no editor.
                Ui.Call(w.Form, "listViewPlus1_MouseClick", w.List, click);
                Assert.False(Ui.Get<Panel>(w.Form, "pltext").Visible);

                // isReg is static, so this value carries over to any later test in the same
                // process that does not set it.
                HomeInfo.isReg = true;
                Ui.Call(w.Form, "listViewPlus1_MouseClick", w.List, click);
                Assert.True(Ui.Get<Panel>(w.Form, "pltext").Visible);
                editor.Text = "2-3";
                // Enter in KeyUp commits the typed range into the row's page cell.
                Ui.Call(w.Form, "comboBoxPage1_KeyUp", editor, new KeyEventArgs(Keys.Return));
                Assert.Equal("2-3", w.List.Items[0].SubItems[3].Text);

                // A reversed range is refused on leaving, and the row goes back to all pages.
                editor.Text = "3-1";
                // Any form opened on leaving is closed unanswered; only the reset cell text is
                // checked afterwards.
                using (Ui.Answer(f => f.Close()))
                {
                    Ui.Call(w.Form, "comboBoxPage1_Leave", editor, System.EventArgs.Empty);
                }
                Assert.Equal("所有", w.List.Items[0].SubItems[3].Text);
            }
        }
    }
}
