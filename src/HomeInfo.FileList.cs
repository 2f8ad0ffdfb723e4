/*
 * Manages the form's file list: a left click on the empty list opens a file dialog, and the clear
 * button empties it again. The dialog filter depends on format and functionStatus. Each chosen
 * path not already in lstviews is added to that list and to listViewPlus1, and a background
 * Page_Thread is started with the path. Adding a file switches the view from List to Details, so
 * later clicks no longer open the dialog. Clearing empties path_list, lstviews and the items, then
 * restores List view, the background image and the start button.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using ListControls;
using System.Drawing;
namespace LANRONOR
{
    public partial class HomeInfo : Form
    {
        /// <summary>
        /// Opens the dialog only while the list is in List view and moveflag is 1. Because moveflag
        /// is set only at the end of this handler, a left release while it is not yet 1 just sets
        /// it for the next click.
        /// </summary>
        private void listViewPlus1_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (listViewPlus1.View == View.List && moveflag == 1)
                {
                    this.openFileDialog.FileName = "";
                    // A functionStatus of 2 forces a PDF-only filter whatever the format. For the
                    // other formats, status 0 allows the broad mixed list and status 1 allows only
                    // the target type. Any format and status pair not matched below leaves Filter
                    // as it was on the previous open.
                    if (this.functionStatus == 2)
                    {
                        this.openFileDialog.Filter = "Adobe PDF Files(*.pdf)|*.pdf;";
                    }
                    else if (this.format == HomeInfo.FORMAT.File2WORD)
                    {
                        if (this.functionStatus == 0)
                        {
                            this.openFileDialog.Filter = "File(*.pdf,*.xls,*.xlsx,*.ppt,*.pptx,*.doc,*.docx)|*.pdf;*.xls;*.xlsx;*.ppt;*.pptx;*.doc;*.docx";
                        }
                        else if (this.functionStatus == 1)
                        {
                            this.openFileDialog.Filter = "Word(*.doc,*.docx)|*.doc;*.docx";
                        }
                    }
                    else if (this.format == HomeInfo.FORMAT.File2EXCEL)
                    {
                        if (this.functionStatus == 0)
                        {
                            this.openFileDialog.Filter = "File(*.pdf,*.xls,*.xlsx,*.ppt,*.pptx,*.doc,*.docx)|*.pdf;*.xls;*.xlsx;*.ppt;*.pptx;*.doc;*.docx";
                        }
                        else if (this.functionStatus == 1)
                        {
                            this.openFileDialog.Filter = "Excel(*.xls,*.xlsx)|*.xls;*.xlsx";
                        }
                    }
                    else if (this.format == HomeInfo.FORMAT.File2PPT)
                    {
                        if (this.functionStatus == 0)
                        {
                            this.openFileDialog.Filter = "File(*.pdf,*.xls,*.xlsx,*.ppt,*.pptx,*.doc,*.docx)|*.pdf;*.xls;*.xlsx;*.ppt;*.pptx;*.doc;*.docx";
                        }
                        else if (this.functionStatus == 1)
                        {
                            this.openFileDialog.Filter = "PowerPoint(*.ppt,*.pptx)|*.ppt;*.pptx";
                        }
                    }
                    else if (this.format == HomeInfo.FORMAT.File2IMG)
                    {
                        if (this.functionStatus == 0)
                        {
                            this.openFileDialog.Filter = "File(*.pdf,*.xls,*.xlsx,*.ppt,*.pptx,*.doc,*.docx,*.jpg,*.jpeg,*.gif,*.bmp,*.png,*.tif,*.tiff)|*.pdf;*.xls;*.xlsx;*.ppt;*.pptx;*.doc;*.docx;*.jpg;*.jpeg;*.gif;*.bmp;*.png;*.tif;*.tiff";
                        }
                        else if (this.functionStatus == 1)
                        {
                            this.openFileDialog.Filter = "Image File(*.jpg,*.jpeg,*.gif,*.bmp,*.png,*.tif,*.tiff)|*.jpg;*.jpeg;*.gif;*.bmp;*.png;*.tif;*.tiff";
                        }
                    }
                    else if (this.format == HomeInfo.FORMAT.File2TXT)
                    {
                        if (this.functionStatus == 0)
                        {
                            this.openFileDialog.Filter = "File(*.pdf,*.xls,*.xlsx,*.ppt,*.pptx,*.doc,*.docx,*.txt)|*.pdf;*.xls;*.xlsx;*.ppt;*.pptx;*.doc;*.docx;*.txt";
                        }
                        else if (this.functionStatus == 1)
                        {
                            // Label reads "Notepad", for plain text files.
                            this.openFileDialog.Filter = "记事本(*.txt)|*.txt;";
                        }
                    }
                    else if (this.format == HomeInfo.FORMAT.File2HTML)
                    {
                        this.openFileDialog.Filter = "File(*.pdf,*.xls,*.xlsx,*.ppt,*.pptx,*.doc,*.docx)|*.pdf;*.xls;*.xlsx;*.ppt;*.pptx;*.doc;*.docx";
                    }
                    else if (this.format == HomeInfo.FORMAT.File2XML
                        || this.format == HomeInfo.FORMAT.File2EPUB || this.format == HomeInfo.FORMAT.Compress
                        || this.format == HomeInfo.FORMAT.Artifacts
                        || this.format == HomeInfo.FORMAT.Merge || this.format == HomeInfo.FORMAT.Split)
                    {
                        this.openFileDialog.Filter = "Adobe PDF Files(*.pdf)|*.pdf;";
                    }
                    // Ensures at most one duplicate message appears per dialog, however many
                    // selected paths are already listed.
                    bool notify = true;
                    if (this.openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        
                        foreach (string path in this.openFileDialog.FileNames)
                        {
                            // lstviews is the duplicate check, so a path added earlier is skipped
                            // and never given a second thread or list item.
                            if (this.lstviews.Contains(path))
                            {
                                // With a single selection the message names the file ("already
                                // exists, cannot be added again"). With several it shows one
                                // general notice that duplicates are dropped, and the rest of the
                                // loop continues without it.
                                if (notify && this.openFileDialog.FileNames.Length == 1)
                                {
                                    notify = false;
                                    MessageBox.Show(Path.GetFileName(path) + " 文件已经存在，不能重复添加", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                                else if (notify && this.openFileDialog.FileNames.Length != 1)
                                {
                                    notify = false;
                                    MessageBox.Show("系统将自动删除重复的文件", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                            } 
                            else
                            {
                                ItemInfomation info = new ItemInfomation(path);
                                // A new thread is started for every added path, but the field
                                // keeps only the most recently started one.
                                this.page_thread = new Thread(new ParameterizedThreadStart(this.Page_Thread));
                                this.page_thread.IsBackground = true;
                                this.page_thread.Start(path);

                                // Placeholder text meaning "reading", set before the item is
                                // added.
                                info.FileSize = "正在读取";
                                // When isReg is true the page text is "所有" (all). Otherwise it is
                                // "first N pages", e.g. pageSizeNum 5 gives "前5页". It is set
                                // before each AddFile call.
                                if (isReg == true)
                                {
                                    this.listViewPlus1.ConversionPageDefaultText = "所有";
                                }
                                else
                                {
                                    this.listViewPlus1.ConversionPageDefaultText = "前" + pageSizeNum + "页";
                                }
                                this.listViewPlus1.AddFile(info);

                                // Recording the path here makes it count as a duplicate on later
                                // opens until the clear button empties lstviews.
                                this.lstviews.Add(path);
                                // Switching to Details takes the list out of the empty state that
                                // the List-view check above requires.
                                this.listViewPlus1.View = View.Details;
                                this.listViewPlus1.BackgroundImage = null;
                                UpdateListViewStatus();
                            } 
                        }
                    }
                }
                // Runs after every left release, whether or not the dialog opened.
                this.moveflag = 1;
            }
        }

        private void btnClear_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Both path collections and the visible items are cleared together, so the
                // duplicate check starts fresh.
                path_list.Clear();
                lstviews.Clear();
                this.listViewPlus1.Items.Clear();

                // Puts the start button back to its enabled state and its start image, and hides
                // pltext.
                this.pbStart.Enabled = true;
                this.pltext.Visible = false;
                this.pbStart.Image = global::LANRONOR.Properties.Resources.start;
                UpdateListViewClear();
                this.listViewPlus1.BackgroundImage = global::LANRONOR.Properties.Resources.listbackgroudimg;
                // Returning to List view lets the next left click on the list open the file dialog
                // again.
                this.listViewPlus1.View = View.List;
                // Only the thread field is aborted, and only when it is not null. Page threads
                // started by the add handler are not touched here.
                if (thread != null)
                {
                    thread.Abort();
                }
            }
        }

        private void listViewPlus1_MouseEnter(object sender, EventArgs e)
        {
        }

        private void listViewPlus1_MouseMove(object sender, MouseEventArgs e)
        {
            // Sets the hand cursor on every mouse move over the list.
            listViewPlus1.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components is null when no designer components were created, so it is disposed only
            // when present and managed disposal is requested.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
