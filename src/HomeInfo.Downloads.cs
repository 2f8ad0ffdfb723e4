/*
 * These are the main form's handlers for account actions, the helper-tool buttons, transfers, list
 * edits and exit. Logout clears the login entries in the "Node" section of the ini file, and exit
 * saves settings there before ending the process. The compression, video and OCR buttons start
 * their tool with elevation when a path is found; otherwise they swap the button for a progress
 * bar and call DownloadTool, which starts a background thread. Each download thread writes a temp
 * file while a second thread polls the shared fields _totalBytes and _totalDownloadedByte every
 * 200 ms and marshals a percentage to the UI through Invoke. After that it runs the installer and
 * opens the tool. The upload helpers send a file as multipart form data and report progress into a
 * row of listViewPlus1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Net;
using System.Text;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using ListControls;
using LANRONOR.Properties;
using Aspose.Pdf;
using Aspose.Cells;

namespace LANRONOR
{
    public partial class HomeInfo : System.Windows.Forms.Form
    {    
        #region 用户退出登录
        /// <summary>
        /// Writes an empty string to each of the seven login keys in the "Node" section, then
        /// resets the account UI: the popup panel and the login and buy buttons are hidden,
        /// activation is shown, isReg goes false and pageSizeNum goes back to 1.
        /// </summary>
        public void LogOut()
        {
            ini.Write_ini("loginkey", "", "Node");
            ini.Write_ini("nickname", "", "Node");
            ini.Write_ini("token", "", "Node");
            ini.Write_ini("logintype", "", "Node");
            ini.Write_ini("refresh_token", "", "Node");
            ini.Write_ini("weixin_code", "", "Node");
            ini.Write_ini("loginimg", "", "Node");
            pl_view.Visible = false;          
            btnUmlLogin.Visible = false;
            btnBuy.Visible = false;
            btnActivate.Visible = true;
            pl_view.Visible = false;
            isReg = false;
            pageSizeNum = 1;
        }
        private void ucLogout_MouseClick(object sender, MouseEventArgs e)
        {
            // Only the left button logs out; right and middle clicks do nothing.
            if (e.Button == MouseButtons.Left)
            {
                this.LogOut();
            }

        }
        #endregion
        /// <summary>
        /// A click on the form body works as a click outside the pl_view popup and hides it when it
        /// is open.
        /// </summary>
        private void HomeInfo_Click(object sender, EventArgs e)
        {
            if (pl_view.Visible)
            {
                pl_view.Visible = false;
            }
        }
        private void ucMember_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The stored login key and buytype become query values of the member page URL.
                string key = ini.Read_ini("loginkey", "Node");
                
                try
                {
                    // Shell-executing a URL opens it in the default browser; if that throws, the
                    // catch starts iexplore.exe directly with the same URL.
                    System.Diagnostics.Process.Start("http://www.docconvert-vendor.example/software/user/?userid=" + key + "&by=" + buytype);
                }
                catch (System.Exception)
                {
                    // This fallback has no try of its own, so if it fails the exception leaves the
                    // handler.
                    System.Diagnostics.Process process = new System.Diagnostics.Process();
                    process.StartInfo.FileName = "iexplore.exe";
                    process.StartInfo.Arguments = "http://www.docconvert-vendor.example/software/user/?userid=" + key + "&by=" + buytype;
                    process.Start();
                }
            }
        }
        #region OCR转换
        private void ucHuifu_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // An empty path from Common.GetOCRPath is taken to mean the OCR tool is not
                // installed.
                string apppath = Common.GetOCRPath();
                if (string.IsNullOrEmpty(apppath))
                {
                    // The button is hidden while progressBar3 shows the download; DownloadOCRFile
                    // makes the button visible again when it finishes or fails.
                    progressBar3.Visible = true;
                    ucHuifu.Visible = false;
                    this.DownloadTool("4");
                    // Returning here keeps the code from trying to start an empty path.
                    return;
                }
                try
                {
                    ProcessStartInfo start = new ProcessStartInfo();
                    start.FileName = apppath;
                    start.Verb = "runas";//管理员身份运行文件
                    // If the user declines the elevation prompt, Process.Start throws and the
                    // catch below shows the same message as any other failure.
                    Process.Start(start);
                }
                catch
                {
                    MessageBox.Show("打开失败，请检查网络！");
                }
            }

        }
        #endregion
        private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-clicking the tray icon restores only a minimized window. It brings the window
            // back into the taskbar and hides the tray icon so the form is not shown twice.
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.WindowState = FormWindowState.Normal;
                this.Activate();
                this.ShowInTaskbar = true;
                this.notifyIcon.Visible = false;
            }
        }
        private void pl_view_Paint(object sender, PaintEventArgs e)
        {
            // Draws a 1-pixel light grey border on the left, right and bottom. The top width is 0,
            // so the panel's top edge is left open.
            ControlPaint.DrawBorder(e.Graphics,
                    this.pl_view.ClientRectangle,
                    System.Drawing.Color.FromArgb(225, 225, 225), 1,
                    ButtonBorderStyle.Solid, //left
                    System.Drawing.Color.FromArgb(225, 225, 225), 0,
                    ButtonBorderStyle.Solid, //top
                    System.Drawing.Color.FromArgb(225, 225, 225), 1,
                    ButtonBorderStyle.Solid, //right
                    System.Drawing.Color.FromArgb(225, 225, 225), 1,
                    ButtonBorderStyle.Solid);//bottom
        }
        private void lklOut_MouseClick(object sender, MouseEventArgs e)
        {
            // Same as the ucLogout click: a left click clears the stored login and resets the
            // account controls.
            if (e.Button == MouseButtons.Left)
            {
                this.LogOut();
            }
        }
        private void lklCopy_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Copies the stored login key to the clipboard. With the single-argument
                // SetDataObject the data is not kept after the application exits.
                string key = ini.Read_ini("loginkey", "Node");
                System.Windows.Forms.Clipboard.SetDataObject(key);
                System.Windows.Forms.MessageBox.Show("已复制到粘贴板,可在其它地方直接粘贴使用");
            }
        }
        #region 小工具界面展示
        private void ucOperation_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Toggles functionStatus between 0 and 1. Any value other than 0, for example 2,
                // becomes 0, which SetMenu and SelectCheck then apply.
                functionStatus = functionStatus == 0 ? 1 : 0;
                this.SetMenu(functionStatus);
                this.SelectCheck();
            }
        }
        #endregion
        private void 官方网址ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the site in the default browser and falls back to iexplore.exe if the
                // shell launch throws, as the member link does.
                System.Diagnostics.Process.Start("http://www.docconvert-vendor.example");
            }
            catch (System.Exception)
            {
                System.Diagnostics.Process process = new System.Diagnostics.Process();
                process.StartInfo.FileName = "iexplore.exe";
                process.StartInfo.Arguments = "http://www.docconvert-vendor.example";
                process.Start();
            }
        }
        private void 退出软件ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Saves the UI state to the "Node" section before closing: the output folder text, the
            // selection, the menu state, buy type, file type, FM and model.
            ini.Write_ini("InitDir", txtPath.OutText, "Node");
            ini.Write_ini("NcSelect", select.ToString(), "Node");
            string NgMenu = functionStatus.ToString();
            // A menu status of 2 is written as 0, so the saved NgMenu value is never "2".
            if (NgMenu == "2")
            {
                NgMenu = "0";
            }
            ini.Write_ini("NgMenu", NgMenu, "Node");
            ini.Write_ini("by", buytype, "Node");
            // FT is stored as "0" when rdbType1 is checked and "1" otherwise.
            string FT = rdbType1.Checked ? "0" : "1";
            ini.Write_ini("FT", FT, "Node");
            ini.Write_ini("FM", fm, "Node");
            ini.Write_ini("Model", model, "Node");
            // Hiding the tray icon first keeps it from staying in the notification area after the
            // process ends.
            this.notifyIcon.Visible = false;
            // Aborts the worker thread, if one exists, so it cannot keep the process alive.
            if (thread != null)
                thread.Abort();
            this.Close();
            // Environment.Exit(0) ends the process outright. Any exception from these shutdown
            // calls is swallowed by the empty catch.
            try
            {
                System.Windows.Forms.Application.Exit();
                //清理托管资源并终止应用程序其所在线程  
                System.Windows.Forms.Application.ExitThread();
                //用以终止应用程序  
                System.Environment.Exit(0);
                //通知Windows资源不再使用。  
                this.Dispose(true);
            }
            catch
            {

            }
        }
        /// <summary>
        /// 关键性代码: 这个函数可以释放内存.
        /// </summary>
        public static void ClearMemory()
        {
            try
            {
                // A full collection followed by a wait for finalizers frees what the finalizers
                // release before the working set is trimmed.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                // SetProcessWorkingSetSize with -1 for both sizes asks Windows to trim the process
                // working set. It is called only on NT platforms, and any failure is ignored.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, -1, -1);
                }
            }
            catch { }
        }
        #region  工具产品下载和验证
        /// <summary>
        /// Starts a background download of helper product ptype: "2" is compression, "3" is video
        /// and "4" is OCR. Any other value starts no thread.
        /// </summary>
        public void DownloadTool(string ptype)
        {
            string downurl;
            string downloadtemp = string.Empty;
            try
            {
                // Gets the path of the known folder given by the GUID into downloadtemp. The
                // target name is 32 hex digits from a new GUID ("N" format) plus ".exe", so each
                // call gets a new file.
                SHGetKnownFolderPath(Guid.Parse("374DE290-123F-4565-9164-39C4925E467B"), 0, IntPtr.Zero, out downloadtemp);
                _downloadFile = Path.Combine(downloadtemp, Guid.NewGuid().ToString("N") + ".exe");
                downurl = @"https://downloads.docconvert-vendor.example/Downloader/JM/lanronor.exe";
                switch (ptype)
                {
                    case "2":
                        downurl = @"https://cdn.docconvert-vendor.example/jm/yasuo360.exe";
                        break;
                    case "3":
                        downurl = @"https://cdn.docconvert-vendor.example/jm/video360.exe";
                        break;
                    case "4":
                        downurl = @"https://cdn.docconvert-vendor.example/jm/ocr360.exe";
                        break;
                }
                // The URL passed on is whatever Common.GetProductUrl returns for ptype. The value
                // "lanronor_null" means no download is available, and the user is told to try
                // later.
                downurl = Common.GetProductUrl(ptype);
                if (downurl != "lanronor_null")
                {
                    if (ptype == "2")
                    {
                        // The lambda reads the _downloadFile field when the thread runs. It does
                        // not take a copy of the value at this point.
                        _downloadThread = new Thread(() =>
                        {
                            // The download runs off the UI thread so the form keeps responding.
                            // The download methods touch controls through Invoke.
                            this.DownloadCompressionFile(downurl, _downloadFile);
                        });
                        _downloadThread.Start();
                    }
                    else if (ptype == "3")
                    {
                        _downloadThread = new Thread(() =>
                        {
                            this.DownloadVideoFile(downurl, _downloadFile);
                        });
                        _downloadThread.Start();
                    }
                    else if (ptype == "4")
                    {
                        _downloadThread = new Thread(() =>
                        {
                            this.DownloadOCRFile(downurl, _downloadFile);
                        });
                        _downloadThread.Start();
                    }
                }
                else
                {
                    // When no product URL is available, no thread starts.
                    MessageBox.Show("程序正在更新，请稍后在试");
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Runs on the UI thread through Invoke from the polling thread. The text is parsed and
        /// capped at 100 because the bar's value cannot go over its maximum.
        /// </summary>
        public void SetProgressValue3(string value)
        {
            int progressValue = Convert.ToInt32(value);
            if (progressValue >= 100)
                progressValue = 100;
            this.progressBar3.Value = progressValue;
        }
        /// <summary>
        /// Downloads the OCR installer to a temp name, renames it to filename, runs it elevated,
        /// waits for it to finish and then starts the OCR tool if a path can now be found. The bar
        /// and button belong to progressBar3 and ucHuifu.
        /// </summary>
        private void DownloadOCRFile(string url, string filename)
        {
            try
            {
                // Removes any file with the final name, because File.Move further down throws if
                // the target already exists.
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }
                var pd = new progressvalue_delegate(SetProgressValue3);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                // ContentLength is -1 when the server sends no length, which the poller's guard
                // treats as unknown.
                this._totalBytes = response.ContentLength; //欲下载的文件总长度                
                // Bytes go to a ".DownLoadingTemp" file, so filename only exists once the whole
                // body has been written.
                string downloadingTemp = filename + ".DownLoadingTemp";
                // The flag is set before the poller starts; if it were still false, the poller's
                // loop would end at once.
                this._isProgressBarThreadActive = true;

                // The poller multiplies before dividing so the integer result is not lost. With
                // 10,000,000 total bytes and 2,500,000 received it shows 2,500,000*100/10,000,000
                // = 25, while dividing first would give 0.
                this._progressBarThread = new Thread(() =>
                {
                    while (this._isProgressBarThreadActive)
                    {
                        // A download of unknown (or no) length shows 0 until it is done.
                        long curProgressValue = this._totalBytes > 0 ? this._totalDownloadedByte * 100 / this._totalBytes : 0;
                        if (curProgressValue >= 100)
                        {
                            curProgressValue = 100;
                        }
                        // Invoke blocks the poller until the UI thread has run SetProgressValue3,
                        // so each 200 ms tick posts at most one update.
                        this.Invoke(pd, new object[1] { curProgressValue.ToString() });
                        Thread.Sleep(200);
                    }
                });
                this._progressBarThread.Start();
                Stream stream = response.GetResponseStream();
                using (Stream fs = new FileStream(downloadingTemp, FileMode.Create))
                {
                    // The byte counter is shared by all three download methods, so it is set to
                    // zero for each new file.
                    this._totalDownloadedByte = 0;
                    byte[] lbuf = new byte[2048];
                    // Reads in 2 KB blocks until Read returns 0 at the end of the body.
                    int len = stream.Read(lbuf, 0, lbuf.Length);
                    while (len > 0)
                    {
                        // The count is raised before the write. The poller reads it from another
                        // thread and only ever sees it grow during one download.
                        this._totalDownloadedByte = len + this._totalDownloadedByte;
                        fs.Write(lbuf, 0, len);
                        len = stream.Read(lbuf, 0, lbuf.Length);
                    }
                    // Clearing the flag lets the poller's loop end after its current 200 ms sleep.
                    this._isProgressBarThreadActive = false;
                    fs.Close();
                    stream.Close();
                }
                // The move comes after the using block has closed the temp file's handle, so the
                // rename is not blocked by an open stream.
                File.Move(downloadingTemp, filename);
                // Sets the bar to 100 even when the length was unknown and the poller only ever
                // showed 0.
                this.Invoke(pd, new object[1] { 100.ToString() });
                // UseShellExecute must be true for the "runas" verb to request elevation.
                // WaitForExit blocks this background thread until the installer ends, and "/S" is
                // passed to it as its only argument.
                System.Diagnostics.Process.Start(new ProcessStartInfo
                {
                    UseShellExecute = true,
                    FileName = filename,
                    Arguments = "/S",
                    Verb = "runas",
                }).WaitForExit();
                progressBar3.Visible = false;
                ucHuifu.Visible = true;
                // The tool path is looked up again after installing; if it is still empty, nothing
                // is started but the button is visible again.
                string ApplicationDirectory = Common.GetOCRPath();
                if (!string.IsNullOrEmpty(ApplicationDirectory))
                {
                    ProcessStartInfo start = new ProcessStartInfo();
                    start.FileName = ApplicationDirectory;
                    start.Verb = "runas";//管理员身份运行文件
                    Process.Start(start);
                }
            }
            catch (System.Exception)
            {
                // A failed download or install stops the progress thread and brings the tool's
                // button back, with the message its click gives when the tool does not open.
                this._isProgressBarThreadActive = false;
                // The cleanup runs on the UI thread through Invoke because this method runs on the
                // download thread.
                this.Invoke((MethodInvoker)delegate
                {
                    progressBar3.Visible = false;
                    ucHuifu.Visible = true;
                    MessageBox.Show("打开失败，请检查网络！");
                });
            }
        }
        /// <summary>
        /// Same sequence as DownloadOCRFile for the compression tool. Progress goes through
        /// SetProgressValue1 to progressBar1, and after install the path comes from
        /// Common.GetPDF360Path.
        /// </summary>
        private void DownloadCompressionFile(string url, string filename)
        {
            try
            {
                // Clears any earlier file with the final name so the later File.Move does not
                // throw.
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }
                var pd = new progressvalue_delegate(SetProgressValue1);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                this._totalBytes = response.ContentLength; //欲下载的文件总长度                
                string downloadingTemp = filename + ".DownLoadingTemp";
                // The flag and _progressBarThread are shared with the other download methods, so a
                // second download started now would reuse them.
                this._isProgressBarThreadActive = true;

                this._progressBarThread = new Thread(() =>
                {
                    while (this._isProgressBarThreadActive)
                    {
                        // A download of unknown (or no) length shows 0 until it is done.
                        long curProgressValue = this._totalBytes > 0 ? this._totalDownloadedByte * 100 / this._totalBytes : 0;
                        if (curProgressValue >= 100)
                        {
                            curProgressValue = 100;
                        }
                        this.Invoke(pd, new object[1] { curProgressValue.ToString() });
                        Thread.Sleep(200);
                    }
                });
                this._progressBarThread.Start();
                Stream stream = response.GetResponseStream();
                using (Stream fs = new FileStream(downloadingTemp, FileMode.Create))
                {
                    // Counting starts at zero for this file; the poller divides this by
                    // _totalBytes.
                    this._totalDownloadedByte = 0;
                    byte[] lbuf = new byte[2048];
                    int len = stream.Read(lbuf, 0, lbuf.Length);
                    while (len > 0)
                    {
                        this._totalDownloadedByte = len + this._totalDownloadedByte;
                        fs.Write(lbuf, 0, len);
                        len = stream.Read(lbuf, 0, lbuf.Length);
                    }
                    this._isProgressBarThreadActive = false;
                    fs.Close();
                    stream.Close();
                }
                // Only after the temp file is complete and closed does it get the .exe name that
                // is then executed.
                File.Move(downloadingTemp, filename);
                this.Invoke(pd, new object[1] { 100.ToString() });
                // The installer runs elevated, and this thread waits for it to exit before it
                // looks for the installed tool.
                System.Diagnostics.Process.Start(new ProcessStartInfo
                {
                    UseShellExecute = true,
                    FileName = filename,
                    Arguments = "/S",
                    Verb = "runas",
                }).WaitForExit();
                // Brings the compression button back and hides its progress bar once installing is
                // over.
                progressBar1.Visible = false;
                ucCompression.Visible = true;
                string ApplicationDirectory = Common.GetPDF360Path();
                if (!string.IsNullOrEmpty(ApplicationDirectory))
                {
                    ProcessStartInfo start = new ProcessStartInfo();
                    start.FileName = ApplicationDirectory;
                    start.Verb = "runas";//管理员身份运行文件
                    Process.Start(start);
                }
            }
            catch (System.Exception)
            {
                // A failed download or install stops the progress thread and brings the tool's
                // button back, with the message its click gives when the tool does not open.
                this._isProgressBarThreadActive = false;
                this.Invoke((MethodInvoker)delegate
                {
                    progressBar1.Visible = false;
                    ucCompression.Visible = true;
                    MessageBox.Show("打开 文件压缩失败！");
                });
            }
        }
        /// <summary>
        /// Same sequence as DownloadOCRFile for the video converter. Progress goes through
        /// SetProgressValue2 to progressBar2, and after install the path comes from
        /// Common.GetVideoPath.
        /// </summary>
        private void DownloadVideoFile(string url, string filename)
        {
            try
            {
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }
                var pd = new progressvalue_delegate(SetProgressValue2);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                // Gets -1 when no length header is sent; the poller then shows 0 until the final
                // 100 is set.
                this._totalBytes = response.ContentLength; //欲下载的文件总长度                
                string downloadingTemp = filename + ".DownLoadingTemp";
                // Must be true before the poller starts, or its while loop ends without a single
                // update.
                this._isProgressBarThreadActive = true;

                this._progressBarThread = new Thread(() =>
                {
                    while (this._isProgressBarThreadActive)
                    {
                        // A download of unknown (or no) length shows 0 until it is done.
                        long curProgressValue = this._totalBytes > 0 ? this._totalDownloadedByte * 100 / this._totalBytes : 0;
                        if (curProgressValue >= 100)
                        {
                            curProgressValue = 100;
                        }
                        this.Invoke(pd, new object[1] { curProgressValue.ToString() });
                        Thread.Sleep(200);
                    }
                });
                this._progressBarThread.Start();
                Stream stream = response.GetResponseStream();
                using (Stream fs = new FileStream(downloadingTemp, FileMode.Create))
                {
                    this._totalDownloadedByte = 0;
                    byte[] lbuf = new byte[2048];
                    int len = stream.Read(lbuf, 0, lbuf.Length);
                    // A return of 0 from Read marks the end of the response body; partial reads
                    // are written with their own length.
                    while (len > 0)
                    {
                        this._totalDownloadedByte = len + this._totalDownloadedByte;
                        fs.Write(lbuf, 0, len);
                        len = stream.Read(lbuf, 0, lbuf.Length);
                    }
                    this._isProgressBarThreadActive = false;
                    fs.Close();
                    stream.Close();
                }
                // Renames the finished temp file to the .exe name chosen in DownloadTool.
                File.Move(downloadingTemp, filename);
                this.Invoke(pd, new object[1] { 100.ToString() });
                // Waits on this background thread for the elevated installer to exit, so the path
                // lookup below sees the installed tool.
                System.Diagnostics.Process.Start(new ProcessStartInfo
                {
                    UseShellExecute = true,
                    FileName = filename,
                    Arguments = "/S",
                    Verb = "runas",
                }).WaitForExit();
                progressBar2.Visible = false;
                ucVideo.Visible = true;
                string ApplicationDirectory = Common.GetVideoPath();
                if (!string.IsNullOrEmpty(ApplicationDirectory))
                {
                    ProcessStartInfo start = new ProcessStartInfo();
                    start.FileName = ApplicationDirectory;
                    start.Verb = "runas";//管理员身份运行文件
                    Process.Start(start);
                }
            }
            catch (System.Exception)
            {
                // A failed download or install stops the progress thread and brings the tool's
                // button back, with the message its click gives when the tool does not open.
                this._isProgressBarThreadActive = false;
                this.Invoke((MethodInvoker)delegate
                {
                    progressBar2.Visible = false;
                    ucVideo.Visible = true;
                    MessageBox.Show("打开 视频转换器失败！");
                });
            }
        }
        private void ucCompression_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // An empty path from Common.GetPDF360Path means the compression tool is not
                // installed, so it is downloaded as product "2".
                string apppath = Common.GetPDF360Path();
                if (string.IsNullOrEmpty(apppath))
                {
                    // progressBar1 takes the button's place until DownloadCompressionFile finishes
                    // or fails.
                    progressBar1.Visible = true;
                    ucCompression.Visible = false;
                    this.DownloadTool("2");
                    return;
                }
                try
                {
                    ProcessStartInfo start = new ProcessStartInfo();
                    start.FileName = apppath;
                    start.Verb = "runas";//管理员身份运行文件
                    Process.Start(start);
                }
                catch
                {
                    MessageBox.Show("打开 文件压缩失败！");
                }
            }
        }
        #endregion
        private void label1_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                try
                {                  
                    // Shows the ServiceTips dialog modally, on top of other windows and centred on
                    // the screen. Any error in showing it is ignored.
                    ServiceTips serviceTips = new ServiceTips();
                    serviceTips.TopMost = true;
                    serviceTips.StartPosition = FormStartPosition.CenterScreen;
                    serviceTips.ShowDialog();
                }
                catch (System.Exception)
                {
                }              
            }

        }
        private void panel2_Paint(object sender, PaintEventArgs e)
        {
            // Unlike pl_view, this panel gets a 1-pixel light grey border on all four sides.
            ControlPaint.DrawBorder(e.Graphics,
                  this.panel2.ClientRectangle,
                  System.Drawing.Color.FromArgb(225, 225, 225), 1,
                  ButtonBorderStyle.Solid, //left
                  System.Drawing.Color.FromArgb(225, 225, 225), 1,
                  ButtonBorderStyle.Solid, //top
                  System.Drawing.Color.FromArgb(225, 225, 225), 1,
                  ButtonBorderStyle.Solid, //right
                  System.Drawing.Color.FromArgb(225, 225, 225), 1,
                  ButtonBorderStyle.Solid);//bottom
        }
        private void ucVideo_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // An empty path from Common.GetVideoPath sends the click into downloading product
                // "3" instead of launching.
                string apppath = Common.GetVideoPath();
                if (string.IsNullOrEmpty(apppath))
                {
                    // progressBar2 stands in for the button while DownloadVideoFile runs.
                    progressBar2.Visible = true;
                    ucVideo.Visible = false;
                    this.DownloadTool("3");
                    return;
                }
                try
                {
                    ProcessStartInfo start = new ProcessStartInfo();
                    start.FileName = apppath;
                    start.Verb = "runas";//管理员身份运行文件
                    Process.Start(start);
                }
                catch
                {
                    MessageBox.Show("打开 视频转换器失败！");
                }
            }

        }
        private void pl_show_Paint(object sender, PaintEventArgs e)
        {

        }
        private void pl_tag_show_Paint(object sender, PaintEventArgs e)
        {

            // Draws a 3-pixel dotted blue frame. The right and bottom lines use Width-1 and
            // Height-1 so they stay inside the client area, while the left and top lines sit at 0.
            var panel = (System.Windows.Forms.Panel)sender;
            Pen pen = new Pen(System.Drawing.Color.FromArgb(96, 179, 255), 3);
            pen.DashStyle = DashStyle.Dot;
            e.Graphics.DrawLine(pen, 0, 0, 0, panel.Height);
            e.Graphics.DrawLine(pen, 0, 0, panel.Width, 0);
            e.Graphics.DrawLine(pen, panel.Width - 1, panel.Height - 1, 0, panel.Height - 1);
            e.Graphics.DrawLine(pen, panel.Width - 1, panel.Height - 1, panel.Width - 1, 0);
            // The pen is created on every paint, so it is disposed here.
            pen.Dispose();
        }
        private void pl_tag_show_MouseEnter(object sender, EventArgs e)
        {
            // While the pointer is over the panel it gets a pale blue background and both labels
            // turn blue; MouseLeave puts back white and black.
            pl_tag_show.BackColor = System.Drawing.Color.FromArgb(244, 250, 255);
            label6.ForeColor = System.Drawing.Color.FromArgb(15, 140, 247);
            label10.ForeColor = System.Drawing.Color.FromArgb(15, 140, 247);
        }
        private void pl_tag_show_MouseLeave(object sender, EventArgs e)
        {
            pl_tag_show.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            label6.ForeColor = System.Drawing.Color.Black;
            label10.ForeColor = System.Drawing.Color.Black;
        }

        private void ucCompression_MouseHover(object sender, EventArgs e)
        {
            // The tooltip text is set each time the pointer hovers over the button.
            toolTip1.SetToolTip(ucCompression, "可以将PDF丶图片丶视频丶Word丶PPT进行大小压缩");
        }

        private void ucVideo_MouseHover(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(ucVideo, "可以将mp4,flv,mkv...等等各种视频格式转换");
        }

        private void ucHuifu_MouseHover(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(ucHuifu, "可以将图片或pdf扫描件里的文字识别成word,excel,txt等格式");
        }
        /// <summary>
        /// Uploads the file at fileNamePath as one multipart "file" field named saveName. It
        /// returns 1 only when the first line of the reply is "Success", and 0 for any other reply
        /// or exception.
        /// </summary>
        public int UploadFile(string address, string fileNamePath, string saveName, int index)
        {
            int rt = 0;
            FileStream fs = new FileStream(fileNamePath, FileMode.Open, FileAccess.Read);
            BinaryReader r = new BinaryReader(fs);
            // The boundary is the current tick count in hex after ten dashes, so it changes with
            // each call.
            string strBoundary = "----------" + DateTime.Now.Ticks.ToString("x");
            // The closing delimiter is written after the file bytes; its length is part of
            // ContentLength.
            byte[] boundarybytes = System.Text.Encoding.ASCII.GetBytes("\r\n--" + strBoundary + "\r\n");
            StringBuilder sb = new StringBuilder();
            sb.Append("--");
            sb.Append(strBoundary);
            sb.Append("\r\n");
            sb.Append("Content-Disposition: form-data; name=\"");
            sb.Append("file");
            sb.Append("\"; filename=\"");
            sb.Append(saveName);
            sb.Append("\";");
            sb.Append("\r\n");
            sb.Append("Content-Type: ");
            sb.Append("application/octet-stream");
            sb.Append("\r\n");
            sb.Append("\r\n");
            string strPostHeader = sb.ToString();
            // The part header is encoded as UTF-8, so a non-ASCII saveName is counted in bytes,
            // not characters, in the length below.
            byte[] postHeaderBytes = System.Text.Encoding.UTF8.GetBytes(strPostHeader);

            HttpWebRequest webrequest = (HttpWebRequest)WebRequest.Create(new Uri(address));
            webrequest.Method = "POST";
            // With write buffering off, the request streams straight to the server and needs an
            // exact ContentLength set beforehand.
            webrequest.AllowWriteStreamBuffering = false;
            // The timeout is 3,000,000 ms, which is 50 minutes.
            webrequest.Timeout = 3000000;

            webrequest.ContentType = "multipart/form-data; boundary=" + strBoundary;
            // The body is the part header, the raw file and the closing delimiter, so the declared
            // length is their sum.
            long length = fs.Length + postHeaderBytes.Length + boundarybytes.Length;

            webrequest.ContentLength = length;
            try
            {
                //每次上传4k
                int bufferLength = 4096;
                byte[] buffer = new byte[bufferLength];
                long offset = 0;
                int size = r.Read(buffer, 0, bufferLength);
                Stream strm = webrequest.GetRequestStream();
                strm.Write(postHeaderBytes, 0, postHeaderBytes.Length);

                while (size > 0)
                {
                    strm.Write(buffer, 0, size);
                    offset += size;
                    // Maps progress onto 0 to 50 of the row's status. For example, with length
                    // 1,000,200 and 500,000 bytes sent, 500,000*50/1,000,200 gives 24.
                    listViewPlus1.SetStatusProgress(index, (int)(offset * 50 / length));


                    // DoEvents processes pending window messages between 4 KB chunks, so the form
                    // repaints while the upload runs.
                    Application.DoEvents();
                    size = r.Read(buffer, 0, bufferLength);
                }
                strm.Write(boundarybytes, 0, boundarybytes.Length);
                strm.Close();
                Stream stream = webrequest.GetResponse().GetResponseStream();
                StreamReader sr = new StreamReader(stream);
                // Only the first line of the reply is read and compared.
                string content = sr.ReadLine();
                stream.Close();
                sr.Close();
                if (content == "Success")
                {
                    rt = 1;
                }
                else if (content == "Error")
                {
                    rt = 0;
                }
            }
            catch (Exception msg)
            {
                rt = 0;
            }
            finally
            {
                // The file stream and reader are closed whether the upload succeeds or fails.
                fs.Close();
                r.Close();
            }
            return rt;
        }
        /// <summary>
        /// Same upload as the path overload, but it takes an open stream, which it closes in
        /// finally, so the caller must not use fs afterwards.
        /// </summary>
        public int UploadFile(string address, FileStream fs, string saveName, int index)
        {
            int rt = 0;

            BinaryReader r = new BinaryReader(fs);

            string strBoundary = "----------" + DateTime.Now.Ticks.ToString("x");
            byte[] boundarybytes = System.Text.Encoding.ASCII.GetBytes("\r\n--" + strBoundary + "\r\n");

            StringBuilder sb = new StringBuilder();
            sb.Append("--");
            sb.Append(strBoundary);
            sb.Append("\r\n");
            sb.Append("Content-Disposition: form-data; name=\"");
            sb.Append("file");
            sb.Append("\"; filename=\"");
            sb.Append(saveName);
            sb.Append("\";");
            sb.Append("\r\n");
            sb.Append("Content-Type: ");
            sb.Append("application/octet-stream");
            sb.Append("\r\n");
            sb.Append("\r\n");
            string strPostHeader = sb.ToString();
            byte[] postHeaderBytes = System.Text.Encoding.UTF8.GetBytes(strPostHeader);

            HttpWebRequest webrequest = (HttpWebRequest)WebRequest.Create(new Uri(address));
            webrequest.Method = "POST";
            webrequest.AllowWriteStreamBuffering = false;
            webrequest.Timeout = 3000000;

            webrequest.ContentType = "multipart/form-data; boundary=" + strBoundary;
            // ContentLength counts all of fs.Length, so the body only matches it when reading
            // starts at the beginning of the stream.
            long length = fs.Length + postHeaderBytes.Length + boundarybytes.Length;

            webrequest.ContentLength = length;

            try
            {
                //每次上传4k
                int bufferLength = 4096;
                byte[] buffer = new byte[bufferLength];
                long offset = 0;
                int size = r.Read(buffer, 0, bufferLength);
                Stream strm = webrequest.GetRequestStream();
                strm.Write(postHeaderBytes, 0, postHeaderBytes.Length);

                while (size > 0)
                {
                    strm.Write(buffer, 0, size);
                    offset += size;
                    // Reports the upload as 0 to 50 of the row's progress, the same scale as the
                    // path overload.
                    listViewPlus1.SetStatusProgress(index, (int)(offset * 50 / length));
                    Application.DoEvents();
                    size = r.Read(buffer, 0, bufferLength);
                }
                strm.Write(boundarybytes, 0, boundarybytes.Length);
                strm.Close();
                Stream stream = webrequest.GetResponse().GetResponseStream();
                StreamReader sr = new StreamReader(stream);
                string content = sr.ReadLine();
                stream.Close();
                sr.Close();
                // The result is 1 only for a reply line of exactly "Success"; "Error", any other
                // text or an empty reply leave 0.
                if (content == "Success")
                {
                    rt = 1;
                }
                else if (content == "Error")
                {
                    rt = 0;
                }
            }
            catch (Exception msg)
            {
                rt = 0;
            }
            finally
            {
                fs.Close();
                r.Close();
            }
            return rt;
        }
        /// <summary>
        /// Downloads URL to filename in 1 KB chunks with a 50-minute timeout. FileMode.Create
        /// overwrites an existing file.
        /// </summary>
        public void DownloadFile(string URL, string filename, int index)
        {
            Stream st = null;
            Stream so = null;
            try
            {
                HttpWebRequest Myrq = (HttpWebRequest)HttpWebRequest.Create(URL);
                Myrq.Timeout = 3000000;
                HttpWebResponse myrp = (HttpWebResponse)Myrq.GetResponse();
                st = myrp.GetResponseStream();
                so = new FileStream(filename, FileMode.Create);
                byte[] by = new byte[1024];
                int osize = st.Read(by, 0, by.Length);
                while (osize > 0)
                {
                    // DoEvents before and after each write keeps the form processing messages
                    // while the download runs.
                    System.Windows.Forms.Application.DoEvents();
                    so.Write(by, 0, osize);
                    osize = st.Read(by, 0, by.Length);
                    System.Windows.Forms.Application.DoEvents();
                }
                so.Close();
                st.Close();
            }
            catch (System.Exception ex)
            {
                // The streams are closed before the error is passed on.
                if (so != null) so.Close();
                // A partly written file stays on disk; the bare throw passes on the original
                // exception with its stack trace.
                if (st != null) st.Close();
                throw;
            }
        }
        #region 模式切换和鼠标提示
        private void rdbModel2_MouseHover(object sender, EventArgs e)
        {
            // The hover text describes the fast mode, which suits PDFs that are not scans or
            // images.
            toolTip1.SetToolTip(rdbModel2, "转换速度较快，如果不是扫描或图片形式的PDF建议使用该模式转换");
        }
        private void rdbModel1_MouseHover(object sender, EventArgs e)
        {
            // The hover text describes the more accurate OCR mode for scanned or image PDFs.
            toolTip1.SetToolTip(rdbModel1, "更好的准确率，图片或者扫描的PDF也可以转成可编辑的文档(OCR)");
        }
        #endregion
        private void listViewPlus1_OnDeleteButtonClicked(int index)
        {
            try
            {
                // A negative index means no row, so nothing is removed.
                if (index >= 0)
                {
                    // Any running conversion thread is aborted before a row is removed, and the
                    // start button is made usable again.
                    if (thread != null)
                    {
                        thread.Abort();
                        pbStart.Enabled = true;
                        pbStart.Image = Resources.start;
                    }
                    // The row's Tag holds its ItemInfomation; its full path is the entry removed
                    // from lstviews so the list and lstviews stay in step.
                    ItemInfomation info = (ItemInfomation)this.listViewPlus1.Items[index].Tag;
                    lstviews.Remove(info.FileFullPath);
                    listViewPlus1.RemoveFile(index);
                    // When the last row is gone, the list returns to its empty look: background
                    // image, List view and moveflag 0.
                    if (listViewPlus1.Items.Count == 0)
                    {
                        this.UpdateListViewClear();
                        this.listViewPlus1.BackgroundImage = Resources.listbackgroudimg;
                        this.listViewPlus1.View = View.List;
                        moveflag = 0;
                        if (thread != null)
                            thread.Abort();
                    }

                    // If every remaining row is finished, the start button is enabled again. Any
                    // exception in this handler is swallowed.
                    if (listViewPlus1.IsAllFinished)
                    {
                        pbStart.Enabled = true;
                        pbStart.Image = Resources.start;
                    }
                }
            }
            catch
            {

            }
        }
    }    
}
