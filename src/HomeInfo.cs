/*
 * Provides the main window of a document conversion tool. It gathers input files into a list view,
 * restores and saves the user's choices in an ini file, and checks login and registration state on
 * background threads. The constructors fill the list, optionally from command-line paths.
 * HomeInfo_Load then restores the saved radio buttons and node selection before it starts PDFLoad
 * and LoginLoad, which share the machine code held in encoding and set control properties directly
 * from their threads. Every added file gets its own background thread through Page_Thread, and
 * pbClosed writes the current choices back to the same ini section before it ends the process.
 */
using System;
using System.IO;
using System.Threading;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Linq;
using Aspose.Cells;
using SaveOptions = Aspose.Cells.SaveOptions;
using Microsoft.Win32;
using System.Security.Principal;
using ListControls;
using System.Security.Cryptography;
using System.Management;
using Aspose.Slides;
using Aspose.Words;

namespace LANRONOR
{
    public partial class HomeInfo : Form
    {
        /// <summary>
        /// Target format the user has chosen. btnAddFile_MouseClick combines it with functionStatus
        /// to pick the open-dialog filter.
        /// </summary>
        private FORMAT format;
        private string outPath;
        /// <summary>
        /// Mode restored from the NgMenu key. The value 2 is merge mode: the label reads PDF merge
        /// and the dialog accepts only PDF. Values 0 and 1 choose between a broad and a narrow
        /// input filter.
        /// </summary>
        private int functionStatus;
        private int othertype;
        /// <summary>
        /// Captured on the constructing thread before InitializeComponent runs.
        /// </summary>
        private SynchronizationContext syncContext;
        private Thread thread;
        /// <summary>
        /// Reassigned for every added file, so it only holds the thread of the most recently added
        /// item.
        /// </summary>
        private Thread page_thread;
        /// <summary>
        /// ReportStart aborts this thread whenever it has been assigned.
        /// </summary>
        private Thread thread_qq;
        private Thread ppt_thread;
        /// <summary>
        /// load_thread runs PDFLoad and load_login runs LoginLoad. HomeInfo_Load starts both as its
        /// last step.
        /// </summary>
        private Thread load_thread;
        private Thread load_login;
        private Thread ocr_thread;
        /// <summary>
        /// Created in HomeInfo_Load around listViewPlus1. It stays null if that setup throws.
        /// </summary>
        public FileDropHandler fileDroper;
        private int m_EditIndex;
        private Thread _downloadThread;
        private Thread _progressBarThread;
        private long _totalBytes;
        private long _totalDownloadedByte;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pbClosed;
        private System.Windows.Forms.PictureBox pbMini;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.Panel pltext;
        private ListControls.ListViewPlus listViewPlus1;
        private System.Windows.Forms.PictureBox btnBrowse;
        private System.Windows.Forms.PictureBox upbFile2Word;
        private System.Windows.Forms.PictureBox upbFile2EPUB;
        private System.Windows.Forms.PictureBox upbFile2XML;
        private System.Windows.Forms.PictureBox upbFile2TXT;
        private System.Windows.Forms.PictureBox upbFile2HTML;
        private System.Windows.Forms.PictureBox upbFile2IMG;
        private System.Windows.Forms.PictureBox upbFile2PPT;
        private System.Windows.Forms.PictureBox upbFile2Excel;
        private System.Windows.Forms.Label lable1;
        private System.Windows.Forms.Label lblTxt;
        private ucTextBoxListView comboBoxPage1;
        /// <summary>
        /// Output folder box. It is enabled only in custom-folder mode (fm is "1"), and its OutText
        /// is saved under InitDir when the window closes.
        /// </summary>
        private ucAddress txtPath;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.PictureBox pbmerge;
        private System.Windows.Forms.Label label1;
        private ucMerge btnAddFile;
        private ucMerge btnAddFolder;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// rdbType1 and rdbType2 hold the older and newer extension of the chosen family, with
        /// captions set by SetFT. A checked rdbType1 is saved as FT "0", rdbType2 as "1".
        /// </summary>
        private System.Windows.Forms.RadioButton rdbType1;
        private System.Windows.Forms.RadioButton rdbType2;
        private System.Windows.Forms.Panel plSet;
        /// <summary>
        /// rdbCustomize selects the folder typed into txtPath. rdbOriginalfolder selects the source
        /// file's own folder.
        /// </summary>
        private System.Windows.Forms.RadioButton rdbCustomize;
        private System.Windows.Forms.RadioButton rdbOriginalfolder;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label lblOutText;
        public System.Windows.Forms.PictureBox pbStart;
        private System.Windows.Forms.Panel pl_Model;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Model choice. LoginLoad may overwrite it from the server, and it is saved under Model.
        /// </summary>
        private System.Windows.Forms.RadioButton rdbModel1;
        private System.Windows.Forms.RadioButton rdbModel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.PictureBox upbFileSplit;
        private System.Windows.Forms.PictureBox upbFileArtifacts;
        /// <summary>
        /// These buttons are public and are shown or hidden by LoginLoad according to the saved
        /// login and the server's replies.
        /// </summary>
        public ucMerge btnActivate;
        public ucMerge btnBuy;
        public ucMergeLogin btnUmlLogin;
        private ucNavigation lklbMenu;
        private System.Windows.Forms.PictureBox upbFileCompress;
        private System.Windows.Forms.Panel pl_view;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.PictureBox pbIMG;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblidname;
        private System.Windows.Forms.Label lblviptxt;
        private System.Windows.Forms.Label lblID;
        private System.Windows.Forms.LinkLabel lklCopy;
        private System.Windows.Forms.Label lblState;
        private System.Windows.Forms.PictureBox pbVIP;
        private ucMerge ucOperation;
        private System.Windows.Forms.LinkLabel lklOut;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.Label lblVIPText;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 官方网址ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 退出软件ToolStripMenuItem;
        private System.Windows.Forms.Panel pl_ImgSet;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Image option radios. Their panel pl_ImgSet is visible only when select is 3.
        /// </summary>
        private System.Windows.Forms.RadioButton rdbIMG1;
        private System.Windows.Forms.RadioButton rdbIMG2;
        public System.Windows.Forms.PictureBox pbBuy;
        private System.Windows.Forms.LinkLabel lkbClear;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label5;
        private ucProduct ucCompression;
        private ucProduct ucVideo;
        private System.Windows.Forms.Panel panel2;
        private ucProduct ucHuifu;
        private System.Windows.Forms.ProgressBar progressBar2;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ProgressBar progressBar3;
        private System.Windows.Forms.Panel pl_tag_show;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lblshowTitle;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel pl_show;

        [DllImport("user32", EntryPoint = "ReleaseCapture")]
        public static extern int ReleaseCapture();

        /// <summary>
        /// SendMessage with both message parameters narrowed to int, so only values that fit in 32
        /// bits can be passed.
        /// </summary>
        [DllImport("user32", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hwnd, int msg, int wp, int lp);

        /// <summary>
        /// Passing -1 for both sizes is the Win32 way to ask Windows to trim the process working
        /// set.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "SetProcessWorkingSetSize")]
        public static extern int SetProcessWorkingSetSize(IntPtr process, int minSize, int maxSize);

        /// <summary>
        /// Returns an HRESULT. The path comes back through the out string, marshaled as UTF-16
        /// because of CharSet.Unicode.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHGetKnownFolderPath", CharSet = CharSet.Unicode)]
        private static extern int SHGetKnownFolderPath([MarshalAs(UnmanagedType.LPStruct)] Guid rfid, uint dwFlags, IntPtr hToken, out string pszPath);

        /// <summary>
        /// Full paths already in the list, used to detect duplicates. List.Contains compares
        /// strings ordinally, so the same file spelled with different letter case counts as new.
        /// </summary>
        public List<string> lstviews = new List<string>();
        public System.Resources.ResourceManager rm = new System.Resources.ResourceManager(typeof(HomeInfo));
        /// <summary>
        /// Every setting this form reads or writes lives under the Node section of this file.
        /// </summary>
        private Ini_config ini = new Ini_config("Configuration.ini");
        private Common c = new Common();
        /// <summary>
        /// Machine code from c.GetMNum. Both loader threads start together, so LoginLoad computes
        /// it itself when PDFLoad has not yet filled it. It is also passed to Tips and ExpireTips.
        /// </summary>
        private string encoding = string.Empty;
        private string iniCode = string.Empty;
        /// <summary>
        /// Output folder mode stored under FM. "1" means the custom folder in txtPath;
        /// HomeInfo_Load turns any other value into "0", the source folder.
        /// </summary>
        private string fm = "0";
        /// <summary>
        /// Stored under FT. "1" checks the second extension radio (docx, xlsx or pptx); any other
        /// value becomes "0".
        /// </summary>
        private string ft = "1";
        /// <summary>
        /// Stored under model. Only "1" checks rdbModel1; anything else is turned into "2".
        /// </summary>
        private string model = "2";
        /// <summary>
        /// Purchase type passed to Tips, ExpireTips and the start report. It is reset to "0" when
        /// the saved value is empty and written back under by on close.
        /// </summary>
        private string buytype = "0";
        private List<string> task = new List<string>();
        private string filePath = "";
        private bool _isProgressBarThreadActive = true;
        private string _downloadFile = string.Empty;
        private int moveflag = 1;

        /// <summary>
        /// Builds the window without preloading any files.
        /// </summary>
        public HomeInfo()
        {
            
            // Lets the loader threads set control properties directly without WinForms raising
            // InvalidOperationException for cross-thread access. Set, LoginLoad and PDFLoad all
            // depend on this.
            Control.CheckForIllegalCrossThreadCalls = false;
            this.syncContext = SynchronizationContext.Current;
            this.InitializeComponent();
            this.Text = Common.title;
            this.lblTitle.Text = Common.title;
            // Enables dropping onto the list. HomeInfo_Load pairs the list with a FileDropHandler.
            this.listViewPlus1.AllowDrop = true;
        }
        /// <summary>
        /// Used when the program starts with file paths. Each existing path not yet listed is added
        /// the same way the add-file button adds it, but without the dialog.
        /// </summary>
        public HomeInfo(string[] args)
        {
            Control.CheckForIllegalCrossThreadCalls = false;
            this.syncContext = SynchronizationContext.Current;
            this.InitializeComponent();
            this.Text = Common.title;
            this.lblTitle.Text = Common.title;
            this.listViewPlus1.AllowDrop = true;
            // The page-count threads started below Invoke on the form, which needs its window.
            this.CreateHandle();
            // Only the first duplicate produces a message box, so a long run of repeats does not
            // raise one box per file.
            bool notify = true;
            foreach (string str in args)
            {
                // Null, empty and missing paths are skipped silently. Folders fail File.Exists and
                // are skipped as well.
                if (!string.IsNullOrEmpty(str) && File.Exists(str))
                {
                    if (this.lstviews.Contains(str))
                    {
                        if (notify && this.openFileDialog.FileNames.Length == 1)
                        {
                            notify = false;
                            MessageBox.Show(Path.GetFileName(str) + " 文件已经存在，不能重复添加", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else if (notify && this.openFileDialog.FileNames.Length != 1)
                        {
                            notify = false;
                            MessageBox.Show("系统将自动删除重复的文件", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    else
                    {
                        ItemInfomation addon = new ItemInfomation(str);
                        // Each new path gets its own background thread running Page_Thread with
                        // the path as its argument. IsBackground lets the process end while these
                        // threads are still running.
                        this.page_thread = new Thread(new ParameterizedThreadStart(this.Page_Thread));
                        this.page_thread.IsBackground = true;
                        this.page_thread.Start(str);

                        // Placeholder text shown in the size column while the file is being read.
                        addon.FileSize = "正在读取";

                        // Registered users see 所有 as the default page text. Unregistered users see
                        // a limit built from pageSizeNum; with pageSizeNum 3 the text becomes 前3页.
                        if (HomeInfo.isReg)
                        {
                            this.listViewPlus1.ConversionPageDefaultText = "所有";
                        }
                        else
                        {
                            this.listViewPlus1.ConversionPageDefaultText = "前" + HomeInfo.pageSizeNum.ToString() + "页";
                        }
                        this.listViewPlus1.AddFile(addon);

                        // The path is recorded after AddFile, so a later repeat in args is caught
                        // by the Contains check above.
                        this.lstviews.Add(str);
                        this.UpdateListViewStatus();
                    }
                }
            }
        }
        protected void Get_QQUserInfo(string access_token, string openId)
        {

        }

        /// <summary>
        /// Thread body for load_thread. It fetches the machine code into encoding, then enables the
        /// start button through Set. Any exception is swallowed; pbStart then keeps its designer
        /// state and encoding may stay empty for LoginLoad to fill.
        /// </summary>
        private void PDFLoad(object parm)
        {
            try
            {
                //获取识别码
                encoding = c.GetMNum();
                Set();
                
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Thread body for load_login. It reads the saved login from the ini file, asks the remote
        /// service whether the key is registered, and updates the account buttons, isReg and
        /// pageSizeNum to match. Types 1 to 4 repeat one pattern with different display names and
        /// type numbers; any other type shows the activate button. Unregistered runs then fetch the
        /// default model, and every run that reaches the end checks for an expiry date. Any
        /// exception resets the buttons to the logged-out state.
        /// </summary>
        private void LoginLoad(object parm)
        {
            try
            {

                // All six values come from the Node section. loginkey, held in code, is the
                // account key passed to every server call below.
                string type = ini.Read_ini("logintype", "Node");
                string token = ini.Read_ini("token", "Node");
                string code = ini.Read_ini("loginkey", "Node");
                string name = ini.Read_ini("nickname", "Node");
                string img = ini.Read_ini("loginimg", "Node");
                string refreshToken = ini.Read_ini("refresh_token", "Node");

                // Assigned only near the end, after all the login branches.
                string expireTime;
                if (type == "1")
                {
                    if (code == "")
                    {
                        //获取用户自己的资料
                        if (!string.IsNullOrEmpty(token) && !string.IsNullOrEmpty(code))
                        {
                            string info = Common.SendRequest("https://graph.qq.com/user/get_user_info?access_token=" + token + "&oauth_consumer_key=YOUR_QQ_APP_ID&openid=" + code);
                            info = info.Replace("\\", "");
                            if (!string.IsNullOrEmpty(info))
                            {
                                int num = info.IndexOf("nickname") + 12;
                                string nickname = info.Substring(num);
                                int num1 = nickname.IndexOf("gender") - 8;
                                string nickname1 = nickname.Substring(0, num1);

                                this.btnActivate.Visible = false;
                                this.btnUmlLogin.Visible = true;

                                this.btnUmlLogin.ButtonImage = LANRONOR.Properties.Resources.user;
                                this.btnUmlLogin.ButtonText = nickname1;
                                if (Common.GetUser(code) == "lanronor_success")
                                {
                                    string price = Common.GetUserPrice(code);
                                    double d = 0;
                                    double.TryParse(price, out d);
                                    if (d < 98)
                                    {
                                        string codes = Common.GetUserCode(code);

                                        if (encoding =="")
                                        {

                                            encoding = c.GetMNum();

                                        }
                                        if (encoding != codes)
                                        {
                                            Common.SendPostRequest("http://www.service.example/lanronor_qq/RequestQQ.ashx", code, encoding, nickname1, 1, this.ini.Read_ini("by", "Node"));
                                            this.Visible = false;
                                            Tips tips = new Tips(this, 1, buytype, encoding);
                                            tips.StartPosition = FormStartPosition.CenterParent;
                                            DialogResult dialogResult = tips.ShowDialog();
                                            if (dialogResult == DialogResult.OK)
                                            {
                                            }
                                            else
                                            {
                                                return;
                                            }
                                        }
                                        else//相同注册码
                                        {
                                            Common.SendPostRequest("http://www.service.example/lanronor_qq/RequestQQ.ashx", code, encoding, nickname1, 1, this.ini.Read_ini("by", "Node"));
                                            isReg = true;
                                            btnBuy.Visible = false;
                                        }
                                    }

                                    isReg = true;
                                    this.btnBuy.Visible = false;
                                }
                                else
                                {
                                    pageSizeNum = 3;

                                    btnBuy.Visible = true;
                                }
                            }
                            else
                            {
                                this.btnUmlLogin.Visible = false;
                            }
                        }
                    }
                    else
                    {
                        // Type 1 with a stored key shows the saved nickname and the user icon
                        // without asking the server for a profile.
                        this.btnActivate.Visible = false;
                        this.btnUmlLogin.Visible = true;
                        this.btnUmlLogin.ButtonImage = LANRONOR.Properties.Resources.user;
                        this.btnUmlLogin.ButtonText = name;
                        // Only the exact reply lanronor_success counts as registered. Any other
                        // reply takes the unregistered branch, which sets the page limit to 3 and
                        // shows the buy button.
                        if (Common.GetUser(code) == "lanronor_success")
                        {
                            string price = Common.GetUserPrice(code);
                            double d = 0;
                            // An unparsable value leaves d at 0, which falls below 98 and so leads
                            // to the machine-code comparison.
                            double.TryParse(price, out d);
                            if (d < 98)
                            {
                                string codes = Common.GetUserCode(code);
                                // Computes the machine code here when PDFLoad has not filled it
                                // yet.
                                if (encoding == "")
                                {

                                    encoding = c.GetMNum();

                                }
                                // When this machine's code differs from the one the server holds
                                // for the key, the login is posted, the main window is hidden and
                                // Tips is shown modally. Any result other than OK returns at once,
                                // leaving the window hidden and skipping the model and expiry
                                // steps.
                                if (encoding != codes)
                                {
                                    Common.SendPostRequest("http://www.service.example/lanronor_qq/RequestQQ.ashx", code, encoding, name, 1, this.ini.Read_ini("by", "Node"));
                                    this.Visible = false;

                                    Tips tips = new Tips(this, 1, buytype, encoding);
                                    tips.StartPosition = FormStartPosition.CenterParent;
                                    DialogResult dialogResult = tips.ShowDialog();
                                    if (dialogResult == DialogResult.OK)
                                    {
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                                else//相同注册码
                                {
                                    Common.SendPostRequest("http://www.service.example/lanronor_qq/RequestQQ.ashx", code, encoding, name, 1, this.ini.Read_ini("by", "Node"));
                                    isReg = true;
                                    btnBuy.Visible = false;
                                }
                            }
                            // Runs whenever the block above did not return. Example: a value of
                            // 120 skips the comparison and lands here directly; a value of 50 with
                            // a matching code sets isReg twice.
                            isReg = true;
                            this.btnBuy.Visible = false;
                        }
                        else
                        {
                            // An unregistered account is limited to 3 pages, which is the number
                            // shown in the list's default page text.
                            pageSizeNum = 3;
                            btnBuy.Visible = true;
                        }
                    }
                }
                else if (type == "2")
                {
                    if (img == "")
                    {
                        //获取用户自己的资料
                        if (!string.IsNullOrEmpty(token) && !string.IsNullOrEmpty(code))
                        {
                            // A non-empty refreshed token replaces the stored one for this call
                            // only. It is not written back to the ini file here.
                            string newToken = Common.GetRefreshTokenResult(refreshToken);
                            if (!string.IsNullOrEmpty(newToken))
                            {
                                token = newToken;
                            }
                            // A null profile hides both the login and buy buttons and leaves the
                            // activate button as it was.
                            OAuthUser user = Common.Get_UserInfo(token, code);
                            if (user != null)
                            {
                                btnActivate.Visible = false;
                                btnUmlLogin.Visible = true;
                                btnUmlLogin.ButtonImage = LANRONOR.Properties.Resources.user;
                                btnUmlLogin.ButtonText = user.nickname;
                                if (Common.GetUser(code) == "lanronor_success")
                                {
                                    string price = Common.GetUserPrice(code);
                                    double d = 0;
                                    double.TryParse(price, out d);
                                    if (d < 98)
                                    {
                                        string codes = Common.GetUserCode(code);

                                        if (encoding == "")
                                        {

                                            encoding = c.GetMNum();

                                        }
                                        if (encoding != codes)
                                        {
                                            Common.SendPostRequest("http://www.service.example/lanronor_qq/RequestQQ.ashx", code, encoding, name, 2, this.ini.Read_ini("by", "Node"));
                                            this.Visible = false;

                                            Tips tips = new Tips(this, 1, buytype, encoding);
                                            tips.StartPosition = FormStartPosition.CenterParent;
                                            DialogResult dialogResult = tips.ShowDialog();
                                            if (dialogResult == DialogResult.OK)
                                            {
                                            }
                                            else
                                            {
                                                return;
                                            }
                                        }
                                        else//相同注册码
                                        {
                                            Common.SendPostRequest("http://www.service.example/lanronor_qq/RequestQQ.ashx", code, encoding, name, 2, this.ini.Read_ini("by", "Node"));
                                            isReg = true;
                                            btnBuy.Visible = false;
                                        }
                                    }
                                    isReg = true;
                                    btnBuy.Visible = false;
                                }
                                else
                                {
                                    // Unregistered type 2 accounts still post the login, using the
                                    // nickname from the profile, before the buy button is shown.
                                    pageSizeNum = 3;
                                    Common.SendPostRequest("http://www.service.example/lanronor_qq/RequestQQ.ashx", code, encoding, user.nickname, 2, this.ini.Read_ini("by", "Node"));
                                    btnBuy.Visible = true;
                                }
                            }
                            else
                            {
                                btnBuy.Visible = false;
                                btnUmlLogin.Visible = false;
                            }
                        }
                        else
                        {
                            btnUmlLogin.Visible = false;
                        }
                    }
                    else
                    {
                        // Type 2 with a saved image skips the profile request and uses the stored
                        // nickname.
                        this.btnActivate.Visible = false;
                        this.btnUmlLogin.Visible = true;
                        this.btnUmlLogin.ButtonImage = LANRONOR.Properties.Resources.user;
                        this.btnUmlLogin.ButtonText = name;
                        if (Common.GetUser(code) == "lanronor_success")
                        {
                            string price = Common.GetUserPrice(code);
                            double d = 0;
                            double.TryParse(price, out d);
                            if (d < 98)
                            {
                                string codes = Common.GetUserCode(code);
                                if (encoding == "")
                                {

                                    encoding = c.GetMNum();

                                }
                                if (encoding != codes)
                                {
                                    Common.SendPostRequest("http://www.service.example/lanronor_qq/RequestQQ.ashx", code, encoding, name, 2, this.ini.Read_ini("by", "Node"));
                                    this.Visible = false;
                                    Tips tips = new Tips(this, 1, buytype, encoding);
                                    tips.StartPosition = FormStartPosition.CenterParent;
                                    DialogResult dialogResult = tips.ShowDialog();
                                    if (dialogResult == DialogResult.OK)
                                    {
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                                else//相同注册码
                                {
                                    Common.SendPostRequest("http://www.service.example/lanronor_qq/RequestQQ.ashx", code, encoding, name, 2, this.ini.Read_ini("by", "Node"));
                                    isReg = true;
                                    btnBuy.Visible = false;
                                }
                            }
                            isReg = true;
                            this.btnBuy.Visible = false;
                        }
                        else
                        {
                            pageSizeNum = 3;
                            // Like the branch above, this path posts the login even when the
                            // account is not registered.
                            Common.SendPostRequest("http://www.service.example/lanronor_qq/RequestQQ.ashx", code, encoding, name, 2, this.ini.Read_ini("by", "Node"));
                            btnBuy.Visible = true;
                        }
                    }
                }
                else if (type == "3")
                {
                    //账户登录  
                    if (!string.IsNullOrEmpty(code))
                    {
                        this.btnActivate.Visible = false;
                        this.btnUmlLogin.Visible = true;
                        this.btnUmlLogin.ButtonImage = LANRONOR.Properties.Resources.user;
                        // Account login shows the login key itself on the button instead of a
                        // nickname.
                        this.btnUmlLogin.ButtonText = code;
                        if (Common.GetUser(code) == "lanronor_success")
                        {
                            string price = Common.GetUserPrice(code);
                            double d = 0;
                            double.TryParse(price, out d);
                            if (d < 98)
                            {
                                string codes = Common.GetUserCode(code);
                                if (encoding == "")
                                {

                                    encoding = c.GetMNum();

                                }
                                if (encoding != codes)
                                {
                                    Common.SendPostRequest("http://www.service.example/lanronor_qq/RequestQQ.ashx", code, encoding, code, 3, this.ini.Read_ini("by", "Node"));
                                    this.Visible = false;

                                    Tips tips = new Tips(this, 1, buytype, encoding);
                                    tips.StartPosition = FormStartPosition.CenterParent;
                                    DialogResult dialogResult = tips.ShowDialog();
                                    if (dialogResult == DialogResult.OK)
                                    {
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                                else//相同注册码
                                {
                                    Common.SendPostRequest("http://www.service.example/lanronor_qq/RequestQQ.ashx", code, encoding, code, 3, this.ini.Read_ini("by", "Node"));
                                    isReg = true;
                                    btnBuy.Visible = false;
                                }
                            }
                            isReg = true;
                            this.btnBuy.Visible = false;
                        }
                        else
                        {
                            pageSizeNum = 3;
                            btnBuy.Visible = true;
                        }
                    }
                }
                else if (type == "4")
                {
                    //微信登录 
                    if (!string.IsNullOrEmpty(code))
                    {
                        this.btnActivate.Visible = false;
                        this.btnUmlLogin.Visible = true;
                        this.btnUmlLogin.ButtonImage = LANRONOR.Properties.Resources.user;
                        // Type 4 shows the stored nickname and, unlike type 2, posts nothing when
                        // the account is unregistered.
                        this.btnUmlLogin.ButtonText = name;
                        if (Common.GetUser(code) == "lanronor_success")
                        {
                            string price = Common.GetUserPrice(code);
                            double d = 0;
                            double.TryParse(price, out d);
                            if (d < 98)
                            {
                                string codes = Common.GetUserCode(code);
                                if (encoding == "")
                                {

                                    encoding = c.GetMNum();

                                }
                                if (encoding != codes)
                                {
                                    Common.SendPostRequest("http://www.service.example/lanronor_qq/RequestQQ.ashx", code, encoding, name, 4, this.ini.Read_ini("by", "Node"));
                                    this.Visible = false;

                                    Tips tips = new Tips(this, 1, buytype, encoding);
                                    tips.StartPosition = FormStartPosition.CenterParent;
                                    DialogResult dialogResult = tips.ShowDialog();
                                    if (dialogResult == DialogResult.OK)
                                    {
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                                else//相同注册码
                                {
                                    Common.SendPostRequest("http://www.service.example/lanronor_qq/RequestQQ.ashx", code, encoding, name, 4, this.ini.Read_ini("by", "Node"));
                                    isReg = true;
                                    btnBuy.Visible = false;
                                }
                            }
                            isReg = true;
                            this.btnBuy.Visible = false;
                        }
                        else
                        {
                            pageSizeNum = 3;
                            btnBuy.Visible = true;
                        }
                    }
                }
                else
                {
                    // An unknown or empty login type hides buy and login and shows the activate
                    // button.
                    this.btnBuy.Visible = false;

                    btnActivate.Visible = true;
                    btnUmlLogin.Visible = false;
                }

                // Only unregistered runs ask the server for the default model. lanronor_success
                // checks rdbModel1 and any other reply checks rdbModel2, and the result is saved
                // under Model. Failures here are swallowed locally, so they do not reset the
                // account buttons.
                if (!isReg)
                {
                    try
                    {
                        if (Common.SendModelRequest("http://www.service.example/lanronor_qq/RequestModel.ashx") == "lanronor_success")
                        {
                            this.rdbModel1.Checked = true;
                            this.rdbModel2.Checked = false;
                        }
                        else
                        {
                            this.rdbModel1.Checked = false;
                            this.rdbModel2.Checked = true;
                        }

                        string mode = rdbModel1.Checked ? "1" : "2";
                        ini.Write_ini("Model", mode, "Node");
                    }
                    catch
                    {

                    }
                }



                //获取到期日期
                expireTime = Common.GetExpireDate(code);
                // lanronor_null means the server reports no date. Any other reply opens ExpireTips
                // as a topmost modal window in the screen centre; this check runs even when no
                // login type matched.
                if (expireTime != "lanronor_null")
                {
                    ExpireTips expireTips = new ExpireTips(this, 1, buytype, encoding, expireTime);
                    expireTips.TopMost = true;
                    expireTips.StartPosition = FormStartPosition.CenterScreen;
                    expireTips.ShowDialog();
                }

            }
            catch (Exception)
            {
                // Fallback for any exception in the method, including server errors or a failed
                // dialog. It puts the buttons back in the logged-out state.
                this.btnBuy.Visible = false;

                btnActivate.Visible = true;
                btnUmlLogin.Visible = false;

            }



        }


        /// <summary>
        /// Called from the PDFLoad thread. It relies on cross-thread checks being turned off in the
        /// constructor.
        /// </summary>
        public void Set()
        {
            this.pbStart.Enabled = true;
        }

        /// <summary>
        /// Saved node selection from NcSelect. SetFT maps 0 or 1 to doc/docx, 2 to xls/xlsx, 4 to
        /// ppt/pptx and 3 to the image options.
        /// </summary>
        private int select = 1;
        private void HomeInfo_Load(object sender, EventArgs e)
        {
            try
            {
                // Attaches the ScrolView wrapper to the list view's native handle. If this throws,
                // drop handling is never set up, but the rest of the load continues.
                ScrolView scrollView = new ScrolView();
                scrollView.AssignHandle(this.listViewPlus1.Handle);
                fileDroper = new FileDropHandler(this.listViewPlus1);

            }
            catch
            {
            }

            this.notifyIcon.Text = Common.title;

            // Raw ini values are read first. The checks below turn every unexpected value into a
            // default, so the fields always hold one of two known strings.
            ft = ini.Read_ini("FT", "Node");
            fm = ini.Read_ini("FM", "Node");
            this.buytype = this.ini.Read_ini("by", "Node");
            if (this.buytype == "")
            {
                this.buytype = "0";
            }
            this.model = this.ini.Read_ini("model", "Node");

            if (ft == "1")
            {
                rdbType2.Checked = true;
                rdbType1.Checked = false;
            }
            else
            {
                ft = "0";
                rdbType1.Checked = true;
                rdbType2.Checked = false;
            }
            if (model == "1")
            {
                rdbModel1.Checked = true;
                rdbModel2.Checked = false;
            }
            else
            {
                model = "2";
                rdbModel1.Checked = false;
                rdbModel2.Checked = true;
            }

            if (fm == "1")
            {
                this.rdbOriginalfolder.Checked = false;
                this.rdbCustomize.Checked = true;
                this.txtPath.Enabled = true;

            }
            else
            {
                fm = "0";
                this.rdbOriginalfolder.Checked = true;
                this.rdbCustomize.Checked = false;
                this.txtPath.Enabled = false;
            }

            // An empty InitDir falls back to the desktop folder path plus a trailing backslash.
            string record = this.ini.Read_ini("InitDir", "Node");
            if (record != string.Empty)
            {
                this.txtPath.OutText = record;
            }
            else
            {
                this.txtPath.OutText = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\";
            }

            // A missing or unparsable value makes TryParse write 0 into select, replacing the
            // default 1. SetFT then treats 0 the same as 1.
            int.TryParse(this.ini.Read_ini("NcSelect", "Node"), out this.select);

            // Clears the old selection before SelectNode marks the restored one.
            CancelCheck();
            SelectNode(this.select);

            // The same TryParse rule applies here: a bad value gives mode 0.
            int.TryParse(this.ini.Read_ini("NgMenu", "Node"), out functionStatus);
            SetMenu(functionStatus);
            // Merge mode only relabels the caption. Every other mode calls SelectCheck.
            if (functionStatus == 2)//合并
            {

                this.lblTxt.Text = "PDF合并";
            }
            else
            {
                SelectCheck();
            }
            // Runs after both select and functionStatus are restored, because it reads both.
            SetFT();

            // The loader threads start only after the controls are in their restored state,
            // because both threads change those controls.
            this.load_thread = new Thread(new ParameterizedThreadStart(PDFLoad));
            this.load_thread.IsBackground = true;
            this.load_thread.Start();

            this.load_login = new Thread(new ParameterizedThreadStart(LoginLoad));
            this.load_login.IsBackground = true;
            this.load_login.Start();
        }

        //根据用户选择格式重新选择对应文件类型
        private void SetFT()
        {
            // Only mode 0 shows the extension radios. Example: select 2 gives xls/xlsx with plSet
            // visible; select 3 shows only the image panel; select 5 hides both panels.
            if (functionStatus == 0)
            {
                if (this.select == 1 || select == 0 || select == 2 || select == 4)
                {
                    if (this.select == 1 || select == 0)
                    {
                        this.rdbType1.Text = "doc";
                        this.rdbType2.Text = "docx";
                    }
                    else if (select == 2)
                    {
                        this.rdbType1.Text = "xls";
                        this.rdbType2.Text = "xlsx";
                    }
                    else
                    {
                        this.rdbType1.Text = "ppt";
                        this.rdbType2.Text = "pptx";
                    }

                    this.plSet.Visible = true;
                    this.pl_ImgSet.Visible = false;
                }
                else
                {
                    plSet.Visible = false;
                    pl_ImgSet.Visible = false;
                    if (select == 3)
                    {
                        this.pl_ImgSet.Visible = true;
                    }
                }
            }
            else
            {
                // In every other mode the extension panel stays hidden whatever select is, and
                // only select 3 still shows the image panel.
                plSet.Visible = false;
                pl_ImgSet.Visible = false;
                if (select == 3)
                {
                    this.pl_ImgSet.Visible = true;
                }
            }
        }

        #region 按钮移动窗口等操作

        /// <summary>
        /// On a left click, saves the folder, node, mode, purchase type, extension, folder mode and
        /// model under Node, then ends the application.
        /// </summary>
        private void pbClosed_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.ini.Write_ini("InitDir", this.txtPath.OutText, "Node");
                this.ini.Write_ini("NcSelect", this.select.ToString(), "Node");
                // Merge mode (2) is saved as 0, so the next start opens in the default mode
                // instead of merge.
                this.ini.Write_ini("NgMenu", functionStatus == 2 ? "0" : functionStatus.ToString(), "Node");

                this.ini.Write_ini("by", buytype, "Node");


                // FT comes from the radio state rather than the ft field, so it reflects the
                // user's last click.
                string fts = rdbType1.Checked ? "0" : "1";
                ini.Write_ini("FT", fts, "Node");
                ini.Write_ini("FM", fm, "Node");
                string mode = rdbModel1.Checked ? "1" : "2";
                ini.Write_ini("Model", mode, "Node");

                // Hides the tray icon first so it does not stay behind after the process ends.
                notifyIcon.Visible = false;
                try
                {
                    this.Close();
                    Application.Exit();
                    Application.ExitThread();
                    // Environment.Exit(0) ends the process with exit code 0, even while foreground
                    // threads are still running.
                    Environment.Exit(0);
                    this.Dispose(true);
                }
                catch
                {
                }

            }
        }

        private void pbMini_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Hides the form's title-bar icon before minimising the window.
                this.ShowIcon = false;
                this.WindowState = FormWindowState.Minimized;
            }
        }

        /// <summary>
        /// Opens the file dialog with a filter chosen from functionStatus and format, then adds
        /// every selected file that is not already listed.
        /// </summary>
        private void btnAddFile_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.openFileDialog.FileName = "";
                // Merge mode wins over the chosen format and allows only PDF.
                if (functionStatus == 2)
                {
                    this.openFileDialog.Filter = "Adobe PDF Files(*.pdf)|*.pdf;";
                }
                else if (this.format == FORMAT.File2WORD)
                {
                    // Mode 0 accepts PDF and Office files. Mode 1 narrows the list to the target's
                    // own family; for example, File2EXCEL in mode 1 shows only xls and xlsx. Any
                    // other mode keeps the filter the dialog already had.
                    if (functionStatus == 0)
                    {
                        this.openFileDialog.Filter = "File(*.pdf,*.xls,*.xlsx,*.ppt,*.pptx,*.doc,*.docx)|*.pdf;*.xls;*.xlsx;*.ppt;*.pptx;*.doc;*.docx";
                    }
                    else if (functionStatus == 1)
                    {
                        this.openFileDialog.Filter = "Word(*.doc,*.docx)|*.doc;*.docx";
                    }
                }
                else if (this.format == FORMAT.File2EXCEL)
                {
                    if (functionStatus == 0)
                    {
                        this.openFileDialog.Filter = "File(*.pdf,*.xls,*.xlsx,*.ppt,*.pptx,*.doc,*.docx)|*.pdf;*.xls;*.xlsx;*.ppt;*.pptx;*.doc;*.docx";
                    }
                    else if (functionStatus == 1)
                    {
                        this.openFileDialog.Filter = "Excel(*.xls,*.xlsx)|*.xls;*.xlsx";
                    }
                }
                else if (this.format == FORMAT.File2PPT)
                {
                    if (functionStatus == 0)
                    {
                        this.openFileDialog.Filter = "File(*.pdf,*.xls,*.xlsx,*.ppt,*.pptx,*.doc,*.docx)|*.pdf;*.xls;*.xlsx;*.ppt;*.pptx;*.doc;*.docx";
                    }
                    else if (functionStatus == 1)
                    {
                        this.openFileDialog.Filter = "PowerPoint(*.ppt,*.pptx)|*.ppt;*.pptx";
                    }
                }
                else if (this.format == FORMAT.File2IMG)
                {
                    // For image output, mode 0 also accepts image files and mode 1 accepts only
                    // images.
                    if (functionStatus == 0)
                    {
                        this.openFileDialog.Filter = "File(*.pdf,*.xls,*.xlsx,*.ppt,*.pptx,*.doc,*.docx,*.jpg,*.jpeg,*.gif,*.bmp,*.png,*.tif,*.tiff)|*.pdf;*.xls;*.xlsx;*.ppt;*.pptx;*.doc;*.docx;*.jpg;*.jpeg;*.gif;*.bmp;*.png;*.tif;*.tiff";
                    }
                    else if (functionStatus == 1)
                    {
                        this.openFileDialog.Filter = "Image File(*.jpg,*.jpeg,*.gif,*.bmp,*.png,*.tif,*.tiff)|*.jpg;*.jpeg;*.gif;*.bmp;*.png;*.tif;*.tiff";
                    }
                }
                else if (this.format == FORMAT.File2TXT)
                {
                    // For text output, mode 0 adds txt to the broad list and mode 1 accepts only
                    // txt.
                    if (functionStatus == 0)
                    {
                        this.openFileDialog.Filter = "File(*.pdf,*.xls,*.xlsx,*.ppt,*.pptx,*.doc,*.docx,*.txt)|*.pdf;*.xls;*.xlsx;*.ppt;*.pptx;*.doc;*.docx;*.txt";
                    }
                    else if (functionStatus == 1)
                    {
                        this.openFileDialog.Filter = "记事本(*.txt)|*.txt;";
                    }
                }
                else if (this.format == FORMAT.File2HTML)
                {
                    // HTML output uses the same broad list in every mode.
                    this.openFileDialog.Filter = "File(*.pdf,*.xls,*.xlsx,*.ppt,*.pptx,*.doc,*.docx)|*.pdf;*.xls;*.xlsx;*.ppt;*.pptx;*.doc;*.docx";
                }
                else if (this.format == FORMAT.File2XML || this.format == FORMAT.File2EPUB || this.format == FORMAT.Compress || this.format == FORMAT.Artifacts || this.format == FORMAT.Merge || this.format == FORMAT.Split)
                {
                    // These targets take only PDF input, whatever the mode.
                    this.openFileDialog.Filter = "Adobe PDF Files(*.pdf)|*.pdf;";
                }

                // As in the argument constructor, only the first duplicate raises a message. One
                // selected file is named in it; several give a general note. Example: picking
                // three files, two of them already listed, shows one message and adds one row.
                bool notify = true;

                if (this.openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    for (int i = 0; i < this.openFileDialog.FileNames.Length; i++)
                    {
                        if (this.lstviews.Contains(this.openFileDialog.FileNames[i]))
                        {
                            if (notify && this.openFileDialog.FileNames.Length == 1)
                            {
                                notify = false;
                                MessageBox.Show(Path.GetFileName(this.openFileDialog.FileNames[i]) + " 文件已经存在，不能重复添加", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else if (notify && this.openFileDialog.FileNames.Length != 1)
                            {
                                notify = false;
                                MessageBox.Show("系统将自动删除重复的文件", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }
                        else
                        {
                            ItemInfomation addon = new ItemInfomation(this.openFileDialog.FileNames[i]);
                            this.page_thread = new Thread(new ParameterizedThreadStart(this.Page_Thread));
                            this.page_thread.IsBackground = true;
                            // Each new file starts its own Page_Thread, just as command-line paths
                            // do.
                            this.page_thread.Start(this.openFileDialog.FileNames[i]);
                            addon.FileSize = "正在读取";
                            if (HomeInfo.isReg)
                            {
                                this.listViewPlus1.ConversionPageDefaultText = "所有";
                            }
                            else
                            {
                                this.listViewPlus1.ConversionPageDefaultText = "前" + HomeInfo.pageSizeNum.ToString() + "页";
                            }
                            this.listViewPlus1.AddFile(addon);

                            this.lstviews.Add(this.openFileDialog.FileNames[i]);
                            // Switches the list to Details view and clears its background image
                            // once a row has been added.
                            this.listViewPlus1.View = System.Windows.Forms.View.Details;
                            this.listViewPlus1.BackgroundImage = null;
                            this.UpdateListViewStatus();
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Sends one start report with the registration flag as "True" or "False", the window
        /// title, a fixed channel label and buytype, then aborts thread_qq if it has been assigned.
        /// </summary>
        private void ReportStart(object parm)
        {
            //启动次数
            c.ReportStart(HomeInfo.isReg.ToString(), lblTitle.Text, "QQ", this.buytype);
            if (this.thread_qq != null)
            {
                // On .NET Framework, Abort raises ThreadAbortException inside the target thread.
                this.thread_qq.Abort();
            }
        }
        /// <summary>
        /// Body of the per-file threads started when files are added. parm must be the path string;
        /// a null parm would throw on ToString.
        /// </summary>
        private void Page_Thread(object parm)
        {
            GetFilePage(parm.ToString());


        }
    }
}
