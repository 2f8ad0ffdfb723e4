/*
 * Event handlers for the main conversion window. They keep the chosen function in the shared
 * fields format, select, othertype and functionStatus, and swap button images to show hover and
 * selection. Format clicks call CancelCheck before changing those fields, then SelectCheck and
 * SetFT; PDF-operation clicks call CancelCheck and SetFT. SetMenu decides which buttons are
 * visible for functionStatus 0, 1 or 2. Files reach the list by drag and drop or by picking a
 * folder, with lstviews guarding against duplicates, while login state read from the ini file and
 * checked through Common sets isReg and pageSizeNum, which shape each row's page text.
 */
using System;
using System.Data;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Media;
using ListControls;


namespace LANRONOR
{
    public partial class HomeInfo : System.Windows.Forms.Form
    {
        /// <summary>
        /// Opens a list row's file with the shell's default handler. A row whose Status is Finished
        /// opens its converted output (FileFullConvertPath) instead of the source. Any failure to
        /// start the process, such as a missing path, shows a "file does not exist" message rather
        /// than throwing.
        /// </summary>
        private void listViewPlus1_OnOpenFileButtonClicked(int index)
        {
            var item = (ItemInfomation)listViewPlus1.Items[index].Tag;
            var pdfFileFullPath = item.FileFullPath;
            if (item.Status == ListControls.StatusType.Finished)
            {
                pdfFileFullPath = item.FileFullConvertPath;
            }
            try
            {

                System.Diagnostics.Process.Start(pdfFileFullPath);
            }
            catch (Exception)
            {
                MessageBox.Show("文件不存在");
            }
        }

        /// <summary>
        /// A left click opens the Register dialog modally; other mouse buttons do nothing.
        /// </summary>
        private void ucPicButton6_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Register re = new Register();
                re.ShowDialog();
            }
        }

        /// <summary>
        /// Draws a one-pixel border in the same blue on the left, right and bottom edges. The top
        /// width is 0, so no top line is drawn.
        /// </summary>
        private void HomeInfo_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics,
                                    this.ClientRectangle,
                                    Color.FromArgb(88, 164, 191),// left
                                    1,
                                    ButtonBorderStyle.Solid,
                                    Color.FromArgb(88, 164, 191),//top
                                    0,
                                    ButtonBorderStyle.Solid,
                                    Color.FromArgb(88, 164, 191),//right
                                    1,
                                    ButtonBorderStyle.Solid,
                                    Color.FromArgb(88, 164, 191),//bottom
                                    1,
                                    ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// Maps a saved select number back to a function, using the same numbering as the click
        /// handlers below; FormClosing stores that number under NcSelect. Values 1 to 11 only set
        /// format. Values 20 to 23 replay the matching operation's left click, which also sets
        /// select again. Any other value leaves everything unchanged.
        /// </summary>
        private void SelectNode(int select)
        {
            switch (select)
            {
                // 9, 10 and 11 (Word, PowerPoint, Excel to PDF) are the Word, PowerPoint and Excel
                // functions, which ConvertObj runs towards PDF in the file-to-PDF menu.
                case 1:
                case 9:
                    format = FORMAT.File2WORD;
                    break;
                case 2:
                case 11:
                    format = FORMAT.File2EXCEL;
                    break;
                case 3:
                    format = FORMAT.File2IMG;
                    break;
                case 4:
                case 10:
                    format = FORMAT.File2PPT;
                    break;
                case 5:
                    format = FORMAT.File2HTML;
                    break;
                case 6:
                    format = FORMAT.File2EPUB;
                    break;
                case 7:
                    format = FORMAT.File2TXT;
                    break;
                case 8:
                    format = FORMAT.File2XML;
                    break;
                // The PDF operations: as their buttons' clicks, which also set the label and images.
                case 20:
                    pbmerge_MouseClick(pbmerge, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                    break;
                case 21:
                    upbFileCompress_MouseClick(upbFileCompress, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                    break;
                case 22:
                    upbFileSplit_MouseClick(upbFileSplit, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                    break;
                case 23:
                    upbFileArtifacts_MouseClick(upbFileArtifacts, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                    break;
            }
        }

        private void HomeInfo_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves the output folder text and the current select number, so both are available on
            // the next start.
            ini.Write_ini("InitDir", txtPath.OutText, "Node");
            ini.Write_ini("NcSelect", select.ToString(), "Node");
            // Environment.Exit ends the process at once, so the ini writes above must stay before
            // it. No Application.Exit here: Mono raises FormClosing again from it, without end.
            Environment.Exit(0);
            this.Dispose(true);
            this.Close();
        }


        /// <summary>
        /// Shared click handler for the format buttons, dispatched on the sender's Name. Each case
        /// pairs a FORMAT with its select number, for example upbPPT2PDF gives PPT2PDF and 10. A
        /// name with no case leaves format and select as they were, but the check marks and SetFT
        /// still run.
        /// </summary>
        private void upbFile2Word_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Clears the previous selection's mark while format still holds the old value;
                // SelectCheck then marks the new one.
                CancelCheck();
                switch (((Control)sender).Name)
                {
                    case "upbFile2Word":
                        format = FORMAT.File2WORD;
                        select = 1;
                        break;
                    case "upbFile2Excel":
                        format = FORMAT.File2EXCEL;
                        select = 2;
                        break;
                    case "upbFile2IMG":
                        format = FORMAT.File2IMG;
                        select = 3;
                        break;
                    case "upbFile2PPT":
                        format = FORMAT.File2PPT;
                        select = 4;
                        break;
                    case "upbFile2HTML":
                        format = FORMAT.File2HTML;
                        select = 5;
                        break;
                    case "upbFile2EPUB":
                        format = FORMAT.File2EPUB;
                        select = 6;
                        break;
                    case "upbFile2TXT":
                        format = FORMAT.File2TXT;
                        select = 7;
                        break;
                    case "upbFile2XML":
                        format = FORMAT.File2XML;
                        select = 8;
                        break;
                    case "upbDoc2PDF":
                        format = FORMAT.DOC2PDF;
                        select = 9;
                        break;
                    case "upbPPT2PDF":
                        format = FORMAT.PPT2PDF;
                        select = 10;
                        break;
                    case "upbExcel2PDF":
                        format = FORMAT.Excel2PDF;
                        select = 11;
                        break;
                }
                SelectCheck();
                SetFT();
            }
        }

        /// <summary>
        /// Same pattern as upbFile2Word_MouseClick for the text labels, whose names are lower case.
        /// It covers only select values 1 to 8, and every case chooses a File2* format.
        /// </summary>
        private void lblpdf2Word_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                CancelCheck();
                switch (((Control)sender).Name)
                {
                    case "lblpdf2word":
                        format = FORMAT.File2WORD;
                        select = 1;
                        break;
                    case "lblpdf2excel":
                        format = FORMAT.File2EXCEL;
                        select = 2;
                        break;
                    case "lblpdf2jpg":
                        format = FORMAT.File2IMG;
                        select = 3;
                        break;
                    case "lblpdf2ppt":
                        format = FORMAT.File2PPT;
                        select = 4;
                        break;
                    case "lblpdf2html":
                        format = FORMAT.File2HTML;
                        select = 5;
                        break;
                    case "lblpdf2epub":
                        format = FORMAT.File2EPUB;
                        select = 6;
                        break;
                    case "lblpdf2txt":
                        format = FORMAT.File2TXT;
                        select = 7;
                        break;
                    case "lblpdf2xml":
                        format = FORMAT.File2XML;
                        select = 8;
                        break;
                }
                SelectCheck();
                SetFT();
            }
        }

        /// <summary>
        /// Restores a button's normal image when the pointer leaves it. The button of the current
        /// format returns early, so it keeps its selected look. Word, Excel, PPT and IMG use the
        /// plain image when functionStatus is 0 and the "2pdf" image otherwise; HTML, TXT, EPUB and
        /// XML have only one image.
        /// </summary>
        private void upbFile2Word_MouseLeave(object sender, EventArgs e)
        {
            PictureBox pb = (PictureBox)sender;
            switch (pb.Name)
            {
                case "upbFile2Word":
                    if (format == FORMAT.File2WORD)
                    {
                        return;
                    }
                    if (functionStatus == 0)
                    {
                        pb.Image = LANRONOR.Properties.Resources.word;
                    }
                    else
                    {
                        pb.Image = LANRONOR.Properties.Resources.word2pdf;
                    }
                    break;
                case "upbFile2Excel":
                    if (format == FORMAT.File2EXCEL)
                    {
                        return;
                    }
                    if (functionStatus == 0)
                    {
                        pb.Image = LANRONOR.Properties.Resources.excel;
                    }
                    else
                    {
                        pb.Image = LANRONOR.Properties.Resources.excel2pdf;
                    }
                    break;
                case "upbFile2PPT":
                    if (format == FORMAT.File2PPT)
                    {
                        return;
                    }
                    if (functionStatus == 0)
                    {
                        pb.Image = LANRONOR.Properties.Resources.ppt;
                    }
                    else
                    {
                        pb.Image = LANRONOR.Properties.Resources.ppt2pdf;
                    }
                    break;
                case "upbFile2HTML":
                    if (format == FORMAT.File2HTML)
                    {
                        return;
                    }
                    pb.Image = LANRONOR.Properties.Resources.html;
                    break;
                case "upbFile2TXT":
                    if (format == FORMAT.File2TXT)
                    {
                        return;
                    }
                    pb.Image = LANRONOR.Properties.Resources.txt;
                    break;
                case "upbFile2IMG":
                    if (format == FORMAT.File2IMG)
                    {
                        return;
                    }
                    if (functionStatus == 0)
                    {
                        pb.Image = LANRONOR.Properties.Resources.img;
                    }
                    else
                    {
                        pb.Image = LANRONOR.Properties.Resources.img2pdf;
                    }
                    break;
                case "upbFile2EPUB":
                    if (format == FORMAT.File2EPUB)
                    {
                        return;
                    }
                    pb.Image = LANRONOR.Properties.Resources.epub;
                    break;
                case "upbFile2XML":
                    if (format == FORMAT.File2XML)
                    {
                        return;
                    }
                    pb.Image = LANRONOR.Properties.Resources.xml;
                    break;
                default:
                    break;
            }
            
        }

        /// <summary>
        /// Mirror of the MouseLeave handler that shows the "_ll" hover image, following the same
        /// early return for the current format and the same functionStatus rule.
        /// </summary>
        private void upbFile2Word_MouseEnter(object sender, EventArgs e)
        {

            PictureBox pb = (PictureBox)sender;
            switch (pb.Name)
            {
                case "upbFile2Word":
                    if (format == FORMAT.File2WORD)
                    {
                        return;
                    }
                    if (functionStatus == 0)
                    {
                        pb.Image = LANRONOR.Properties.Resources.word_ll;
                    }
                    else
                    {
                        pb.Image = LANRONOR.Properties.Resources.word2pdf_ll;
                    }
                    break;
                case "upbFile2Excel":
                    if (format == FORMAT.File2EXCEL)
                    {
                        return;
                    }
                    if (functionStatus == 0)
                    {
                        pb.Image = LANRONOR.Properties.Resources.excel_ll;
                    }
                    else
                    {
                        pb.Image = LANRONOR.Properties.Resources.excel2pdf_ll;
                    }
                    break;
                case "upbFile2PPT":
                    if (format == FORMAT.File2PPT)
                    {
                        return;
                    }
                    if (functionStatus == 0)
                    {
                        pb.Image = LANRONOR.Properties.Resources.ppt_ll;
                    }
                    else
                    {
                        pb.Image = LANRONOR.Properties.Resources.ppt2pdf_ll;
                    }
                    break;
                case "upbFile2HTML":
                    if (format == FORMAT.File2HTML)
                    {
                        return;
                    }
                    pb.Image = LANRONOR.Properties.Resources.html_ll;
                    break;
                case "upbFile2TXT":
                    if (format == FORMAT.File2TXT)
                    {
                        return;
                    }
                    pb.Image = LANRONOR.Properties.Resources.txt_ll;
                    break;
                case "upbFile2IMG":
                    if (format == FORMAT.File2IMG)
                    {
                        return;
                    }
                    if (functionStatus == 0)
                    {
                        pb.Image = LANRONOR.Properties.Resources.img_ll;
                    }
                    else
                    {
                        pb.Image = LANRONOR.Properties.Resources.img2pdf_ll;
                    }
                    break;
                case "upbFile2EPUB":
                    if (format == FORMAT.File2EPUB)
                    {
                        return;
                    }
                    pb.Image = LANRONOR.Properties.Resources.epub_ll;
                    break;
                case "upbFile2XML":
                    if (format == FORMAT.File2XML)
                    {
                        return;
                    }
                    pb.Image = LANRONOR.Properties.Resources.xml_ll;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Lets the user pick a folder and passes it to GetFolder; cancelling the dialog adds
        /// nothing.
        /// </summary>
        private void btnAddFolder_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (DialogResult.OK == folderBrowserDialog.ShowDialog())
                {
                    GetFolder(folderBrowserDialog.SelectedPath);
                }
            }
        }

        /// <summary>
        /// Shows the Login dialog modally, then reads the login key and nickname that the dialog is
        /// expected to have saved to the ini file. An empty key skips every check that follows. Any
        /// exception in this block is swallowed, so a failed network call leaves the current state
        /// as it was.
        /// </summary>
        private void btnActivate_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Login login = new Login(encoding, this, 0);
                login.StartPosition = FormStartPosition.CenterParent;
                login.ShowDialog();
                try
                {
                    string Loginkey = ini.Read_ini("loginkey", "Node");
                    string nickname = ini.Read_ini("nickname", "Node");
                    if (Loginkey != "")
                    {
                        string userkey = Common.GetUser(Loginkey);
                        // Only the exact reply "lanronor_success" counts as VIP. Any other reply
                        // limits conversion to the first 3 pages and shows the buy button.
                        if (userkey == "lanronor_success")
                        {
                            HomeInfo.isReg = true;
                            btnBuy.Visible = false;
                        }
                        else
                        {
                            // A non-VIP reply caps the page limit at 3, which becomes the "前3页"
                            // default text in DragDrop.
                            HomeInfo.pageSizeNum = 3;
                            this.btnBuy.Visible = true;
                        }
                        // Posts the login key, nickname, the value 2 and the ini "by" value to the
                        // server; the reply is not used here.
                        string resp = Common.SendPostRequest("http://www.doc-convert.example/qq_login/RequestQQ.ashx", Loginkey, encoding, nickname, 2, ini.Read_ini("by", "Node"));
                    }
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Opens the purchase page with the encoding, the escaped window title and buytype as query
        /// values. If the shell cannot open the address, the same address is passed to iexplore.exe
        /// instead.
        /// </summary>
        private void 购买ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(string.Format("http://www.doc-convert.example/software/buy/?code={0}&title={1}&by={2}", encoding, Uri.EscapeDataString(lblTitle.Text), buytype));
            }
            catch (Exception)
            {
                ProcessStartInfo info = new ProcessStartInfo
                {
                    FileName = "iexplore.exe",
                    Arguments = string.Format("http://www.doc-convert.example/software/buy/?code={0}&title={1}&by={2}", encoding, Uri.EscapeDataString(lblTitle.Text), buytype)
                };
                Process buysite = new Process { StartInfo = info };
                buysite.Start();
            }
        }

        private void 激活软件ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Register re = new Register();
            re.ShowDialog();
        }

        private void 在线帮助ToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Switches visible buttons and images for a menu mode. Mode 0 shows all eight file-format
        /// buttons with their plain images and hides merge, split, watermark and compress. Mode 1
        /// shows Word, Excel, PPT and IMG with their "2pdf" images, plus all four PDF operations.
        /// Mode 2 hides every format button and shows merge, split and watermark, leaving compress,
        /// the images and ucOperation as they were. Any other value changes nothing.
        /// </summary>
        private void SetMenu(int status)
        {
            if (status == 1)
            {
                this.lklbMenu.ButtonText = "PDF转换成文件";
                this.upbFile2EPUB.Visible = false;
                this.upbFile2XML.Visible = false;
                this.upbFile2Word.Visible = true;
                this.upbFile2Excel.Visible = true;
                this.upbFile2PPT.Visible = true;
                this.upbFile2TXT.Visible = false;
                this.upbFile2IMG.Visible = true;
                this.pbmerge.Visible = true;
                this.upbFile2HTML.Visible = false;
                this.upbFileSplit.Visible = true;
                this.upbFileArtifacts.Visible = true;
                this.upbFileCompress.Visible = true;
                this.upbFile2Word.Image = LANRONOR.Properties.Resources.word2pdf;
                this.upbFile2PPT.Image = LANRONOR.Properties.Resources.ppt2pdf;
                this.upbFile2Excel.Image = LANRONOR.Properties.Resources.excel2pdf;
                this.upbFile2IMG.Image = LANRONOR.Properties.Resources.img2pdf;
                this.ucOperation.ButtonText = "PDF转换";
            }
            else if (status == 0)
            {
                this.lklbMenu.ButtonText = "文件转换成PDF";
                this.upbFile2EPUB.Visible = true;
                this.upbFile2TXT.Visible = true;
                this.upbFile2XML.Visible = true;
                this.upbFile2Word.Visible = true;
                this.upbFile2Excel.Visible = true;
                this.upbFile2PPT.Visible = true;
                this.upbFile2TXT.Visible = true;
                this.upbFile2IMG.Visible = true;
                this.pbmerge.Visible = false;
                this.upbFile2HTML.Visible = true;
                this.upbFileSplit.Visible = false;
                this.upbFileArtifacts.Visible = false;
                this.upbFileCompress.Visible = false;
                this.upbFile2Word.Image = LANRONOR.Properties.Resources.word;
                this.upbFile2PPT.Image = LANRONOR.Properties.Resources.ppt;
                this.upbFile2Excel.Image = LANRONOR.Properties.Resources.excel;
                this.upbFile2IMG.Image = LANRONOR.Properties.Resources.img;
                this.ucOperation.ButtonText = "PDF操作";
            }
            else if (status == 2)
            {
                this.lklbMenu.ButtonText = "切换PDF转换功能";
                this.upbFile2HTML.Visible = false;
                this.upbFile2EPUB.Visible = false;
                this.upbFile2XML.Visible = false;
                this.upbFile2Word.Visible = false;
                this.upbFile2Excel.Visible = false;
                this.upbFile2PPT.Visible = false;
                this.upbFile2TXT.Visible = false;
                this.upbFile2IMG.Visible = false;
                this.pbmerge.Visible = true;
                this.upbFileSplit.Visible = true;
                this.upbFileArtifacts.Visible = true;
            }
        }

        private void listViewPlus1_OnStatusButtonClicked(int index, StatusType status)
        {
        }


        private void lklbMenu_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Toggles between modes 0 and 1; from mode 2 the expression yields 0, because 2 is not
            // 0.
            functionStatus = functionStatus == 0 ? 1 : 0;
            SetMenu(functionStatus);
            SelectCheck();
        }


        /// <summary>
        /// On minimize, the window stays in the taskbar and the tray icon is shown, which
        /// notifyIcon_MouseClick uses to restore the window.
        /// </summary>
        private void HomeInfo_SizeChanged(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.ShowInTaskbar = true;
                this.notifyIcon.Visible = true;
            }
        }

        private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The tray icon is hidden first; Close then raises FormClosing, which saves settings
            // and ends the process.
            this.notifyIcon.Visible = false;
            this.Close();
            this.Dispose(true);
        }

        /// <summary>
        /// Same 0/1 toggle as lklbMenu_LinkClicked, without SetFT.
        /// </summary>
        private void btnfile2pdf_Click(object sender, EventArgs e)
        {
            functionStatus = functionStatus == 0 ? 1 : 0;
            SetMenu(functionStatus);
            SelectCheck();
        }

        /// <summary>
        /// A left click on the tray icon flips the window between Normal and Minimized. A maximized
        /// window is left as it is.
        /// </summary>
        private void notifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (WindowState == FormWindowState.Normal)
                {
                    this.WindowState = FormWindowState.Minimized;
                }
                else if (WindowState == FormWindowState.Minimized)
                {
                    this.WindowState = FormWindowState.Normal;
                }
            }
        }

        /// <summary>
        /// 事件_拖拽DragDrop
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void listViewPlus1_DragDrop(object sender, DragEventArgs e)
        {
            // Adds dropped files to the list. Any exception in the drop ends processing of the
            // remaining files silently.
            try
            {
                // Makes sure at most one duplicate message is shown per drop, however many
                // duplicates there are.
                bool notify = true;
                // 获取拖动文件的名称
                String[] files = (String[])e.Data.GetData("System.String[]");
                if (files == null)
                {
                    // Falls back to the shell's file-drop format when the data is not a plain
                    // string array.
                    files = (String[])e.Data.GetData(DataFormats.FileDrop);
                }

                if (files != null)
                {
                    foreach (var fileFullPath in files)
                    {
                        // Extensions are compared in lower case, so "a.PDF" gives ".pdf" and is
                        // accepted. Files with extensions not in the list are skipped without
                        // notice.
                        var fileExt = Path.GetExtension(fileFullPath);
                        fileExt = fileExt.ToLower();
                        if (fileExt == ".pdf" || fileExt == ".xls" || fileExt == ".xlsx" || fileExt == ".ppt" || fileExt == ".pptx" || fileExt == ".doc" || fileExt == ".docx" || fileExt == ".jpg" || fileExt == ".jpeg" || fileExt == ".gif" || fileExt == ".bmp" || fileExt == ".png" || fileExt == ".tiff" || fileExt == ".tif" || fileExt == ".txt")
                        {
                            if (lstviews.Contains(fileFullPath))
                            {
                                // A single duplicate names the file; with several dropped files,
                                // one generic message says duplicates will be dropped. In both
                                // cases the duplicate is not added.
                                if (notify && files.Length == 1)
                                {
                                    notify = false;
                                    MessageBox.Show(System.IO.Path.GetFileName(fileFullPath) + " 文件已经存在，不能重复添加", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                else if (notify && files.Length != 1)
                                {
                                    notify = false;
                                    MessageBox.Show("系统将自动删除重复的文件", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                            else
                            {
                                ItemInfomation item = new ItemInfomation(fileFullPath);
                                // Starts a background thread per new file, running Page_Thread
                                // with its path; FileSize shows a "reading" placeholder meanwhile.
                                // page_thread is overwritten for each file, so it refers only to
                                // the last one started.
                                page_thread = new Thread(new ParameterizedThreadStart(Page_Thread));
                                page_thread.IsBackground = true;
                                page_thread.Start(fileFullPath);
                                item.FileSize = "正在读取";
                                // Registered users see "所有" (all) as the default page text; others
                                // see the page limit, for example "前3页" when pageSizeNum is 3.
                                if (isReg)
                                {
                                    this.listViewPlus1.ConversionPageDefaultText = "所有";
                                }
                                else
                                {
                                    this.listViewPlus1.ConversionPageDefaultText = "前" + HomeInfo.pageSizeNum.ToString() + "页";
                                }
                                listViewPlus1.AddFile(item);
                                // Recording the path in lstviews is what makes later drops of the
                                // same path count as duplicates.
                                lstviews.Add(fileFullPath);
                                UpdateListViewStatus();
                                listViewPlus1.View = View.Details;
                                this.listViewPlus1.BackgroundImage = null;
                            }
                        }
                        else if (string.IsNullOrEmpty(fileExt))
                        {
                            // An empty extension is treated as a folder and expanded by GetFolder.
                            // A folder whose name contains a dot has a non-empty extension and
                            // takes neither branch.
                            GetFolder(fileFullPath);
                        }
                    }
                }
                this.listViewPlus1.Invalidate();
            }
            catch { }
        }

        void UpdateListViewStatus()
        {
            lkbClear.Visible = true;
        }

        void UpdateListViewClear()
        {
            lkbClear.Visible = false;
        }


        /// <summary>
        /// 事件_拖动DragEnter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void listViewPlus1_DragEnter(object sender, DragEventArgs e)
        {
            // File drops are accepted as copies; for other data the effect is whatever the source
            // allows.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = e.AllowedEffect;
            }
        }

        void listViewPlus1_DragLeave(object sender, EventArgs e)
        {
            // Index -1 removes any insertion mark when the drag leaves the list.
            listViewPlus1.InsertionMark.Index = -1;
        }

        /// <summary>
        /// Enters mode 2 and shows merge as the selected operation with othertype 0, using the same
        /// images and label as pbmerge_MouseClick, but without changing format or select. If mode 2
        /// is already active, a click returns to mode 0 and restores the format selection marks.
        /// </summary>
        private void ucMerge1_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (this.functionStatus != 2)
                {
                    this.functionStatus = 2;
                    othertype = 0;
                    SetMenu(functionStatus);
                    CancelCheck();
                    SetFT();
                    pbmerge.Image = LANRONOR.Properties.Resources.hebing_xz;
                    upbFileCompress.Image = LANRONOR.Properties.Resources.compress;
                    upbFileSplit.Image = LANRONOR.Properties.Resources.split;
                    upbFileArtifacts.Image = LANRONOR.Properties.Resources.shuiyin;
                    lblTxt.Text = "PDF合并";
                }
                else
                {
                    this.functionStatus = 0;
                    SetMenu(functionStatus);
                    SelectCheck();
                    SetFT();
                }
            }

        }

        /// <summary>
        /// Same 0/1 toggle as lklbMenu_LinkClicked, but only for the left button and followed by
        /// SetFT.
        /// </summary>
        private void lklbMenu_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                functionStatus = functionStatus == 0 ? 1 : 0;
                SetMenu(functionStatus);
                SelectCheck();
                SetFT();
            }
        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        private void 人工服务ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the service page with the encoding as its code parameter; unlike the purchase
            // menu, there is no fallback if the shell fails.
            Process.Start(string.Format("http://www.doc-convert.example/software/service/?code={0}", encoding));
        }

        private void rdbType1_Click(object sender, EventArgs e)
        {
            // ft holds "0" or "1" depending on which type option was clicked last.
            ft = "0";
        }

        private void rdbType2_Click(object sender, EventArgs e)
        {
            ft = "1";
        }

        private void rdbOriginalfolder_Click(object sender, EventArgs e)
        {
            // fm "0" means the original folder; the custom path box is disabled while this option
            // is chosen.
            fm = "0";
            txtPath.Enabled = false;

        }

        /// <summary>
        /// fm "1" enables the path box and opens the folder picker. Cancelling the picker keeps the
        /// previous path text.
        /// </summary>
        private void rdbCustomize_Click(object sender, EventArgs e)
        {
            fm = "1";
            txtPath.Enabled = true;
            if (DialogResult.OK == folderBrowserDialog.ShowDialog())
            {
                txtPath.OutText = folderBrowserDialog.SelectedPath;
            }
        }

        private void rdbModel1_Click(object sender, EventArgs e)
        {
            // The model choice is written to the ini file at once, not only when the window
            // closes.
            model = "1";
            ini.Write_ini("model", model, "Node");
        }

        private void rdbModel2_Click(object sender, EventArgs e)
        {
            model = "2";
            ini.Write_ini("model", model, "Node");
        }





        /// <summary>
        /// Opens the PaymentInfo dialog modally only for users who are not registered; exceptions
        /// from the dialog are swallowed.
        /// </summary>
        private void btnBuy_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (!isReg)
                {
                    PaymentInfo ayh = new PaymentInfo(encoding, this);                
                    ayh.StartPosition = FormStartPosition.CenterParent;
                    ayh.ShowDialog();     
                }

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Selects PDF merge: format Merge, othertype 0, select 20. The merge button gets its "_xz"
        /// selected image and the other three operation buttons are reset to their plain images.
        /// The three handlers below follow the same pattern with othertype 1 to 3 and select 21 to
        /// 23.
        /// </summary>
        private void pbmerge_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                CancelCheck();
                format = FORMAT.Merge;
                othertype = 0;
                pbmerge.Image = LANRONOR.Properties.Resources.hebing_xz;
                upbFileCompress.Image = LANRONOR.Properties.Resources.compress;
                upbFileSplit.Image = LANRONOR.Properties.Resources.split;
                upbFileArtifacts.Image = LANRONOR.Properties.Resources.shuiyin;
                lblTxt.Text = "PDF合并";
                lblshowTitle.Text = "至少两份以上pdf文件,添加完成后点击右下角开始转换按钮";
                select = 20;
                SetFT();
            }
        }

        /// <summary>
        /// Selects PDF compress: format Compress, othertype 1, select 21.
        /// </summary>
        private void upbFileCompress_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                CancelCheck();
                format = FORMAT.Compress;
                othertype = 1;
                upbFileCompress.Image = LANRONOR.Properties.Resources.yasuo_xz;
                pbmerge.Image = LANRONOR.Properties.Resources.hebing;
                upbFileSplit.Image = LANRONOR.Properties.Resources.split;
                upbFileArtifacts.Image = LANRONOR.Properties.Resources.shuiyin;
                lblTxt.Text = "PDF压缩";
                lblshowTitle.Text = "pdf文件,添加完成后点击右下角开始转换按钮";
                select = 21;
                SetFT();
            }
        }

        /// <summary>
        /// Selects PDF split: format Split, othertype 2, select 22. The label text explains the
        /// page-range syntax, where "1,3;5-10" is its example.
        /// </summary>
        private void upbFileSplit_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                CancelCheck();
                format = FORMAT.Split;
                othertype = 2;
                upbFileCompress.Image = LANRONOR.Properties.Resources.compress;
                pbmerge.Image = LANRONOR.Properties.Resources.hebing;
                upbFileSplit.Image = LANRONOR.Properties.Resources.split_xz;
                upbFileArtifacts.Image = LANRONOR.Properties.Resources.shuiyin;
                lblTxt.Text = "PDF分割 (点击页码选择输入需分割的页码. 例如: 1,3;5-10)";
                lblshowTitle.Text = "pdf文件,在列表选中文件然后双击页码选择栏输入例如: 1,3;5-10";
                select = 22;
                SetFT();
            }
        }

        /// <summary>
        /// Selects watermark removal: format Artifacts, othertype 3, select 23.
        /// </summary>
        private void upbFileArtifacts_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                CancelCheck();
                format = FORMAT.Artifacts;
                othertype = 3;
                upbFileCompress.Image = LANRONOR.Properties.Resources.compress;
                pbmerge.Image = LANRONOR.Properties.Resources.hebing;
                upbFileSplit.Image = LANRONOR.Properties.Resources.split;
                upbFileArtifacts.Image = LANRONOR.Properties.Resources.shuiyin_xz;
                lblTxt.Text = "PDF去除水印";
                lblshowTitle.Text = "pdf文件,添加完成后点击右下角开始转换按钮";
                select = 23;
                SetFT();
            }
        }


        /// <summary>
        /// Toggles the account panel. When opening it, the login key shown is cut to 10 characters
        /// plus "..", so a 14-character key shows its first 10, and the nickname is cut to 8 plus
        /// "..".
        /// </summary>
        private void btnUmlLogin_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)//是鼠标左键
            {
                if (pl_view.Visible)
                {
                    pl_view.Visible = false;
                }
                else
                {
                    string loginKey = ini.Read_ini("loginkey", "Node");
                    string shownKey = loginKey;
                    if (shownKey.Length > 10)
                    {
                        shownKey = shownKey.Substring(0, 10) + "..";
                    }
                    lblID.Text = shownKey;
                    string nickName = ini.Read_ini("nickname", "Node");
                    if (nickName.Length > 8)
                    {
                        nickName = nickName.Substring(0, 8) + "..";
                    }
                    lblName.Text = nickName;
                    pbIMG.Image = btnUmlLogin.ButtonImage;
                    // A user not yet registered starts in the not-active state, then the server is
                    // asked once per opening. A matching reply sets isReg and hides the buy button
                    // for the rest of the session.
                    if (!isReg)
                    {
                        lblState.Text = "未开通";
                        pbVIP.Image = Properties.Resources.zuanshi;
                        lblState.ForeColor = Color.DarkGray;
                        lblviptxt.ForeColor = Color.DarkGray;
                        string userkey = Common.GetUser(loginKey);
                        if (userkey == "lanronor_success")
                        {
                            isReg = true;
                            btnBuy.Visible = false;
                            string userdate = Common.GetUserDate(loginKey);
                            // "lanronor_null" means VIP with no expiry date returned. If parsing
                            // fails, dt stays DateTime.MinValue and shows as 0001-01-01.
                            if (userdate != "lanronor_null")
                            {
                                DateTime dt;
                                DateTime.TryParse(userdate, out dt);
                                lblState.Text = dt.ToString("yyyy-MM-dd");
                                lblState.ForeColor = Color.FromArgb(207, 157, 52);
                                lblviptxt.ForeColor = Color.FromArgb(207, 157, 52);
                                pbBuy.Visible = false;
                            }
                            else
                            {
                                lblState.Text = "已开通";
                            }
                            pbVIP.Image = Properties.Resources.zuanshi_vip;
                        }
                    }
                    else
                    {
                        DateTime viptime;
                        // For a registered user, a date already shown in lblState is reused, so
                        // the server is queried only when the label does not yet parse as a date
                        // and a login key is stored.
                        if (!DateTime.TryParse(lblState.Text, out viptime))
                        {
                            string loginkey = ini.Read_ini("loginkey", "Node");
                            if (!string.IsNullOrEmpty(loginkey))
                            {
                                string userdate = Common.GetUserDate(loginkey);
                                if (userdate != "lanronor_null")
                                {
                                    DateTime dt;
                                    DateTime.TryParse(userdate, out dt);
                                    lblState.Text = dt.ToString("yyyy-MM-dd");
                                    lblState.ForeColor = Color.FromArgb(207, 157, 52);
                                    lblviptxt.ForeColor = Color.FromArgb(207, 157, 52);
                                    pbBuy.Visible = false;
                                }
                                else
                                {
                                    lblState.Text = "已开通";
                                }
                            }
                        }
                        pbVIP.Image = Properties.Resources.zuanshi_vip;
                    }
                    pl_view.Visible = true;
                }
            }
        }

    }
}
