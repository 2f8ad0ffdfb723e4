namespace LANRONOR
{
    using ListControls;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class HomeInfo : Form
    {
        /// <summary>
        /// Builds the form; ApplyResources after property sets can override them per culture.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(HomeInfo));
            this.openFileDialog = new OpenFileDialog();
            this.folderBrowserDialog = new FolderBrowserDialog();
            this.pltext = new Panel();
            this.lable1 = new Label();
            this.lblTxt = new Label();
            this.upbFile2Excel = new PictureBox();
            this.upbFile2PPT = new PictureBox();
            this.upbFile2IMG = new PictureBox();
            this.upbFile2HTML = new PictureBox();
            this.upbFile2TXT = new PictureBox();
            this.upbFile2XML = new PictureBox();
            this.upbFile2EPUB = new PictureBox();
            this.upbFile2Word = new PictureBox();
            this.btnBrowse = new PictureBox();
            this.pbStart = new PictureBox();
            this.panel1 = new Panel();
            this.lblTitle = new Label();
            this.pbClosed = new PictureBox();
            this.pictureBox2 = new PictureBox();
            this.pbMini = new PictureBox();
            this.listViewPlus1 = new ListViewPlus();
            this.notifyIcon = new NotifyIcon(this.components);
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.官方网址ToolStripMenuItem = new ToolStripMenuItem();
            this.退出软件ToolStripMenuItem = new ToolStripMenuItem();
            this.pbmerge = new PictureBox();
            this.label1 = new Label();
            this.label3 = new Label();
            this.rdbType1 = new RadioButton();
            this.rdbType2 = new RadioButton();
            this.plSet = new Panel();
            this.rdbCustomize = new RadioButton();
            this.rdbOriginalfolder = new RadioButton();
            this.lblOutText = new Label();
            this.pl_Model = new Panel();
            this.label4 = new Label();
            this.rdbModel1 = new RadioButton();
            this.rdbModel2 = new RadioButton();
            this.panel3 = new Panel();
            this.pl_ImgSet = new Panel();
            this.label2 = new Label();
            this.rdbIMG1 = new RadioButton();
            this.rdbIMG2 = new RadioButton();
            this.upbFileSplit = new PictureBox();
            this.upbFileArtifacts = new PictureBox();
            this.upbFileCompress = new PictureBox();
            this.pl_view = new Panel();
            this.panel5 = new Panel();
            this.pbVIP = new PictureBox();
            this.lblState = new Label();
            this.lklCopy = new LinkLabel();
            this.lblID = new Label();
            this.lblviptxt = new Label();
            this.lblidname = new Label();
            this.lblName = new Label();
            this.pbIMG = new PictureBox();
            this.lklOut = new LinkLabel();
            this.pictureBox5 = new PictureBox();
            this.pbBuy = new PictureBox();
            this.lblVIPText = new Label();
            this.lkbClear = new LinkLabel();
            this.progressBar1 = new ProgressBar();
            this.label5 = new Label();
            this.panel2 = new Panel();
            this.progressBar3 = new ProgressBar();
            this.progressBar2 = new ProgressBar();
            this.toolTip1 = new ToolTip(this.components);
            this.pl_tag_show = new Panel();
            this.label10 = new Label();
            this.label9 = new Label();
            this.label8 = new Label();
            this.lblshowTitle = new Label();
            this.label6 = new Label();
            this.pictureBox4 = new PictureBox();
            this.pictureBox3 = new PictureBox();
            this.pictureBox1 = new PictureBox();
            this.pl_show = new Panel();
            this.ucHuifu = new ucProduct();
            this.ucCompression = new ucProduct();
            this.comboBoxPage1 = new ucTextBoxListView();
            this.btnBuy = new ucMerge();
            this.btnUmlLogin = new ucMergeLogin();
            this.btnActivate = new ucMerge();
            this.ucVideo = new ucProduct();
            this.ucOperation = new ucMerge();
            this.txtPath = new ucAddress();
            this.btnAddFile = new ucMerge();
            this.btnAddFolder = new ucMerge();
            this.lklbMenu = new ucNavigation();
            this.pltext.SuspendLayout();
            ((ISupportInitialize)this.upbFile2Excel).BeginInit();
            ((ISupportInitialize)this.upbFile2PPT).BeginInit();
            ((ISupportInitialize)this.upbFile2IMG).BeginInit();
            ((ISupportInitialize)this.upbFile2HTML).BeginInit();
            ((ISupportInitialize)this.upbFile2TXT).BeginInit();
            ((ISupportInitialize)this.upbFile2XML).BeginInit();
            ((ISupportInitialize)this.upbFile2EPUB).BeginInit();
            ((ISupportInitialize)this.upbFile2Word).BeginInit();
            ((ISupportInitialize)this.btnBrowse).BeginInit();
            ((ISupportInitialize)this.pbStart).BeginInit();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)this.pbClosed).BeginInit();
            ((ISupportInitialize)this.pictureBox2).BeginInit();
            ((ISupportInitialize)this.pbMini).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((ISupportInitialize)this.pbmerge).BeginInit();
            this.plSet.SuspendLayout();
            this.pl_Model.SuspendLayout();
            this.panel3.SuspendLayout();
            this.pl_ImgSet.SuspendLayout();
            ((ISupportInitialize)this.upbFileSplit).BeginInit();
            ((ISupportInitialize)this.upbFileArtifacts).BeginInit();
            ((ISupportInitialize)this.upbFileCompress).BeginInit();
            this.pl_view.SuspendLayout();
            this.panel5.SuspendLayout();
            ((ISupportInitialize)this.pbVIP).BeginInit();
            ((ISupportInitialize)this.pbIMG).BeginInit();
            ((ISupportInitialize)this.pictureBox5).BeginInit();
            ((ISupportInitialize)this.pbBuy).BeginInit();
            this.panel2.SuspendLayout();
            this.pl_tag_show.SuspendLayout();
            ((ISupportInitialize)this.pictureBox4).BeginInit();
            ((ISupportInitialize)this.pictureBox3).BeginInit();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            this.pl_show.SuspendLayout();
            this.SuspendLayout();
            // openFileDialog
            this.openFileDialog.FileName = "*.PDF";
            this.openFileDialog.Multiselect = true;
            // pltext
            this.pltext.BackColor = SystemColors.Window;
            this.pltext.BorderStyle = BorderStyle.Fixed3D;
            this.pltext.Controls.Add(this.comboBoxPage1);
            resources.ApplyResources(this.pltext, "pltext");
            this.pltext.Name = "pltext";
            // lable1
            resources.ApplyResources(this.lable1, "lable1");
            this.lable1.ForeColor = Color.Black;
            this.lable1.Name = "lable1";
            // lblTxt
            resources.ApplyResources(this.lblTxt, "lblTxt");
            this.lblTxt.ForeColor = Color.Red;
            this.lblTxt.Name = "lblTxt";
            // upbFile2Excel
            this.upbFile2Excel.Cursor = Cursors.Hand;
            this.upbFile2Excel.Image = LANRONOR.Properties.Resources.excel;
            resources.ApplyResources(this.upbFile2Excel, "upbFile2Excel");
            this.upbFile2Excel.Name = "upbFile2Excel";
            this.upbFile2Excel.TabStop = false;
            this.upbFile2Excel.MouseClick += new MouseEventHandler(this.upbFile2Word_MouseClick);
            this.upbFile2Excel.MouseEnter += new EventHandler(this.upbFile2Word_MouseEnter);
            this.upbFile2Excel.MouseLeave += new EventHandler(this.upbFile2Word_MouseLeave);
            // upbFile2PPT
            this.upbFile2PPT.Cursor = Cursors.Hand;
            this.upbFile2PPT.Image = LANRONOR.Properties.Resources.ppt;
            resources.ApplyResources(this.upbFile2PPT, "upbFile2PPT");
            this.upbFile2PPT.Name = "upbFile2PPT";
            this.upbFile2PPT.TabStop = false;
            this.upbFile2PPT.MouseClick += new MouseEventHandler(this.upbFile2Word_MouseClick);
            this.upbFile2PPT.MouseEnter += new EventHandler(this.upbFile2Word_MouseEnter);
            this.upbFile2PPT.MouseLeave += new EventHandler(this.upbFile2Word_MouseLeave);
            // upbFile2IMG
            this.upbFile2IMG.Cursor = Cursors.Hand;
            resources.ApplyResources(this.upbFile2IMG, "upbFile2IMG");
            this.upbFile2IMG.Name = "upbFile2IMG";
            this.upbFile2IMG.TabStop = false;
            this.upbFile2IMG.MouseClick += new MouseEventHandler(this.upbFile2Word_MouseClick);
            this.upbFile2IMG.MouseEnter += new EventHandler(this.upbFile2Word_MouseEnter);
            this.upbFile2IMG.MouseLeave += new EventHandler(this.upbFile2Word_MouseLeave);
            // upbFile2HTML
            this.upbFile2HTML.Cursor = Cursors.Hand;
            this.upbFile2HTML.Image = LANRONOR.Properties.Resources.html;
            resources.ApplyResources(this.upbFile2HTML, "upbFile2HTML");
            this.upbFile2HTML.Name = "upbFile2HTML";
            this.upbFile2HTML.TabStop = false;
            this.upbFile2HTML.MouseClick += new MouseEventHandler(this.upbFile2Word_MouseClick);
            this.upbFile2HTML.MouseEnter += new EventHandler(this.upbFile2Word_MouseEnter);
            this.upbFile2HTML.MouseLeave += new EventHandler(this.upbFile2Word_MouseLeave);
            // upbFile2TXT
            this.upbFile2TXT.Cursor = Cursors.Hand;
            this.upbFile2TXT.Image = LANRONOR.Properties.Resources.txt;
            resources.ApplyResources(this.upbFile2TXT, "upbFile2TXT");
            this.upbFile2TXT.Name = "upbFile2TXT";
            this.upbFile2TXT.TabStop = false;
            this.upbFile2TXT.MouseClick += new MouseEventHandler(this.upbFile2Word_MouseClick);
            this.upbFile2TXT.MouseEnter += new EventHandler(this.upbFile2Word_MouseEnter);
            this.upbFile2TXT.MouseLeave += new EventHandler(this.upbFile2Word_MouseLeave);
            // upbFile2XML
            this.upbFile2XML.Cursor = Cursors.Hand;
            this.upbFile2XML.Image = LANRONOR.Properties.Resources.xml;
            resources.ApplyResources(this.upbFile2XML, "upbFile2XML");
            this.upbFile2XML.Name = "upbFile2XML";
            this.upbFile2XML.TabStop = false;
            this.upbFile2XML.MouseClick += new MouseEventHandler(this.upbFile2Word_MouseClick);
            this.upbFile2XML.MouseEnter += new EventHandler(this.upbFile2Word_MouseEnter);
            this.upbFile2XML.MouseLeave += new EventHandler(this.upbFile2Word_MouseLeave);
            // upbFile2EPUB
            this.upbFile2EPUB.Cursor = Cursors.Hand;
            this.upbFile2EPUB.Image = LANRONOR.Properties.Resources.epub;
            resources.ApplyResources(this.upbFile2EPUB, "upbFile2EPUB");
            this.upbFile2EPUB.Name = "upbFile2EPUB";
            this.upbFile2EPUB.TabStop = false;
            this.upbFile2EPUB.MouseClick += new MouseEventHandler(this.upbFile2Word_MouseClick);
            this.upbFile2EPUB.MouseEnter += new EventHandler(this.upbFile2Word_MouseEnter);
            this.upbFile2EPUB.MouseLeave += new EventHandler(this.upbFile2Word_MouseLeave);
            // upbFile2Word
            this.upbFile2Word.Cursor = Cursors.Hand;
            this.upbFile2Word.Image = LANRONOR.Properties.Resources.word;
            resources.ApplyResources(this.upbFile2Word, "upbFile2Word");
            this.upbFile2Word.Name = "upbFile2Word";
            this.upbFile2Word.TabStop = false;
            this.upbFile2Word.MouseClick += new MouseEventHandler(this.upbFile2Word_MouseClick);
            this.upbFile2Word.MouseEnter += new EventHandler(this.upbFile2Word_MouseEnter);
            this.upbFile2Word.MouseLeave += new EventHandler(this.upbFile2Word_MouseLeave);
            // btnBrowse
            this.btnBrowse.Cursor = Cursors.Hand;
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.TabStop = false;
            this.btnBrowse.MouseClick += new MouseEventHandler(this.btnBrowse_MouseClick);
            // pbStart
            this.pbStart.Cursor = Cursors.Hand;
            resources.ApplyResources(this.pbStart, "pbStart");
            this.pbStart.Image = LANRONOR.Properties.Resources.start;
            this.pbStart.Name = "pbStart";
            this.pbStart.TabStop = false;
            this.pbStart.MouseClick += new MouseEventHandler(this.pbStart_MouseClick);
            this.pbStart.MouseEnter += new EventHandler(this.pbStart_MouseEnter);
            this.pbStart.MouseLeave += new EventHandler(this.pbStart_MouseLeave);
            // panel1
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = Color.Transparent;
            this.panel1.BackgroundImage = LANRONOR.Properties.Resources.topnew;
            this.panel1.Controls.Add(this.btnBuy);
            this.panel1.Controls.Add(this.btnUmlLogin);
            this.panel1.Controls.Add(this.lblTitle);
            this.panel1.Controls.Add(this.pbClosed);
            this.panel1.Controls.Add(this.btnActivate);
            this.panel1.Controls.Add(this.pictureBox2);
            this.panel1.Controls.Add(this.pbMini);
            this.panel1.Name = "panel1";
            this.panel1.MouseDown += new MouseEventHandler(this.panel1_MouseDown);
            // lblTitle
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.ForeColor = SystemColors.ControlLightLight;
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.MouseDown += new MouseEventHandler(this.panel1_MouseDown);
            // pbClosed
            this.pbClosed.Cursor = Cursors.Hand;
            resources.ApplyResources(this.pbClosed, "pbClosed");
            this.pbClosed.Name = "pbClosed";
            this.pbClosed.TabStop = false;
            this.pbClosed.MouseClick += new MouseEventHandler(this.pbClosed_MouseClick);
            // pictureBox2
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            this.pictureBox2.MouseDown += new MouseEventHandler(this.panel1_MouseDown);
            // pbMini
            this.pbMini.Cursor = Cursors.Hand;
            resources.ApplyResources(this.pbMini, "pbMini");
            this.pbMini.Name = "pbMini";
            this.pbMini.TabStop = false;
            this.pbMini.MouseClick += new MouseEventHandler(this.pbMini_MouseClick);
            // listViewPlus1
            this.listViewPlus1.AllowDrop = true;
            this.listViewPlus1.BackgroundImage = LANRONOR.Properties.Resources.listbackgroudimg;
            this.listViewPlus1.ConversionPageDefaultText = null;
            this.listViewPlus1.Cursor = Cursors.Hand;
            this.listViewPlus1.FileNameText = "文件名称";
            this.listViewPlus1.FileNameWidth = 245;
            resources.ApplyResources(this.listViewPlus1, "listViewPlus1");
            this.listViewPlus1.ForeColor = SystemColors.WindowText;
            this.listViewPlus1.FullRowSelect = true;
            this.listViewPlus1.GridLines = true;
            this.listViewPlus1.HideSelection = false;
            this.listViewPlus1.IndexText = "序";
            this.listViewPlus1.IndexWidth = 25;
            this.listViewPlus1.ItemFont = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            this.listViewPlus1.Name = "listViewPlus1";
            this.listViewPlus1.OpenButtonText = "Open";
            this.listViewPlus1.OperateText = "操作";
            this.listViewPlus1.OperateWidth = 120;
            this.listViewPlus1.OwnerDraw = true;
            this.listViewPlus1.SelectPageText = "页码选择";
            this.listViewPlus1.SelectPageWidth = 100;
            this.listViewPlus1.SizeText = "总页数";
            this.listViewPlus1.SizeWidth = 69;
            this.listViewPlus1.StatusText = "转换进度";
            this.listViewPlus1.StatusWidth = 120;
            this.listViewPlus1.UseCompatibleStateImageBehavior = false;
            this.listViewPlus1.View = View.List;
            this.listViewPlus1.OnStatusButtonClicked += new ListViewPlus.StatusChangedDelegate(this.listViewPlus1_OnStatusButtonClicked);
            this.listViewPlus1.OnOpenFileButtonClicked += new ListViewPlus.OpenFileDelegate(this.listViewPlus1_OnOpenFileButtonClicked);
            this.listViewPlus1.OnOpenDirectoryButtonClicked += new ListViewPlus.OpenDirectoryDelegate(this.listViewPlus1_OnOpenDirectoryButtonClicked);
            this.listViewPlus1.OnDeleteButtonClicked += new ListViewPlus.DeleteButtonDelegate(this.listViewPlus1_OnDeleteButtonClicked);
            this.listViewPlus1.DragDrop += new DragEventHandler(this.listViewPlus1_DragDrop);
            this.listViewPlus1.DragEnter += new DragEventHandler(this.listViewPlus1_DragEnter);
            this.listViewPlus1.DragLeave += new EventHandler(this.listViewPlus1_DragLeave);
            this.listViewPlus1.MouseClick += new MouseEventHandler(this.listViewPlus1_MouseClick);
            this.listViewPlus1.MouseMove += new MouseEventHandler(this.listViewPlus1_MouseMove);
            this.listViewPlus1.MouseUp += new MouseEventHandler(this.listViewPlus1_MouseUp);
            // notifyIcon
            this.notifyIcon.ContextMenuStrip = this.contextMenuStrip1;
            resources.ApplyResources(this.notifyIcon, "notifyIcon");
            this.notifyIcon.MouseClick += new MouseEventHandler(this.notifyIcon_MouseClick);
            this.notifyIcon.MouseDoubleClick += new MouseEventHandler(this.notifyIcon_MouseDoubleClick);
            // contextMenuStrip1
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] { this.官方网址ToolStripMenuItem, this.退出软件ToolStripMenuItem });
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 官方网址ToolStripMenuItem
            this.官方网址ToolStripMenuItem.Name = "官方网址ToolStripMenuItem";
            resources.ApplyResources(this.官方网址ToolStripMenuItem, "官方网址ToolStripMenuItem");
            this.官方网址ToolStripMenuItem.Click += new EventHandler(this.官方网址ToolStripMenuItem_Click);
            // 退出软件ToolStripMenuItem
            this.退出软件ToolStripMenuItem.Name = "退出软件ToolStripMenuItem";
            resources.ApplyResources(this.退出软件ToolStripMenuItem, "退出软件ToolStripMenuItem");
            this.退出软件ToolStripMenuItem.Click += new EventHandler(this.退出软件ToolStripMenuItem_Click);
            // pbmerge
            this.pbmerge.Cursor = Cursors.Hand;
            resources.ApplyResources(this.pbmerge, "pbmerge");
            this.pbmerge.Name = "pbmerge";
            this.pbmerge.TabStop = false;
            this.pbmerge.MouseClick += new MouseEventHandler(this.pbmerge_MouseClick);
            // label1
            resources.ApplyResources(this.label1, "label1");
            this.label1.Cursor = Cursors.Hand;
            this.label1.ForeColor = Color.FromArgb(67, 161, 223);
            this.label1.Name = "label1";
            this.label1.MouseClick += new MouseEventHandler(this.label1_MouseClick);
            // label3
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = Color.FromArgb(13, 91, 213);
            this.label3.Name = "label3";
            // rdbType1
            resources.ApplyResources(this.rdbType1, "rdbType1");
            this.rdbType1.ForeColor = Color.FromArgb(13, 91, 213);
            this.rdbType1.Name = "rdbType1";
            this.rdbType1.UseVisualStyleBackColor = true;
            this.rdbType1.Click += new EventHandler(this.rdbType1_Click);
            // rdbType2
            this.rdbType2.Checked = true;
            resources.ApplyResources(this.rdbType2, "rdbType2");
            this.rdbType2.ForeColor = Color.FromArgb(13, 91, 213);
            this.rdbType2.Name = "rdbType2";
            this.rdbType2.TabStop = true;
            this.rdbType2.UseVisualStyleBackColor = true;
            this.rdbType2.Click += new EventHandler(this.rdbType2_Click);
            // plSet
            this.plSet.Controls.Add(this.label3);
            this.plSet.Controls.Add(this.rdbType1);
            this.plSet.Controls.Add(this.rdbType2);
            this.plSet.Cursor = Cursors.Hand;
            resources.ApplyResources(this.plSet, "plSet");
            this.plSet.Name = "plSet";
            // rdbCustomize
            this.rdbCustomize.Cursor = Cursors.Hand;
            resources.ApplyResources(this.rdbCustomize, "rdbCustomize");
            this.rdbCustomize.ForeColor = Color.FromArgb(13, 91, 213);
            this.rdbCustomize.Name = "rdbCustomize";
            this.rdbCustomize.UseVisualStyleBackColor = true;
            this.rdbCustomize.Click += new EventHandler(this.rdbCustomize_Click);
            // rdbOriginalfolder
            this.rdbOriginalfolder.Checked = true;
            this.rdbOriginalfolder.Cursor = Cursors.Hand;
            resources.ApplyResources(this.rdbOriginalfolder, "rdbOriginalfolder");
            this.rdbOriginalfolder.ForeColor = Color.FromArgb(13, 91, 213);
            this.rdbOriginalfolder.Name = "rdbOriginalfolder";
            this.rdbOriginalfolder.TabStop = true;
            this.rdbOriginalfolder.UseVisualStyleBackColor = true;
            this.rdbOriginalfolder.Click += new EventHandler(this.rdbOriginalfolder_Click);
            // lblOutText
            resources.ApplyResources(this.lblOutText, "lblOutText");
            this.lblOutText.BackColor = Color.Transparent;
            this.lblOutText.ForeColor = Color.FromArgb(67, 161, 223);
            this.lblOutText.Name = "lblOutText";
            // pl_Model
            this.pl_Model.Controls.Add(this.label4);
            this.pl_Model.Controls.Add(this.rdbModel1);
            this.pl_Model.Controls.Add(this.rdbModel2);
            this.pl_Model.Cursor = Cursors.Hand;
            resources.ApplyResources(this.pl_Model, "pl_Model");
            this.pl_Model.Name = "pl_Model";
            // label4
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = Color.FromArgb(13, 91, 213);
            this.label4.Name = "label4";
            // rdbModel1
            resources.ApplyResources(this.rdbModel1, "rdbModel1");
            this.rdbModel1.ForeColor = Color.FromArgb(13, 91, 213);
            this.rdbModel1.Name = "rdbModel1";
            this.rdbModel1.UseVisualStyleBackColor = true;
            this.rdbModel1.Click += new EventHandler(this.rdbModel1_Click);
            this.rdbModel1.MouseHover += new EventHandler(this.rdbModel1_MouseHover);
            // rdbModel2
            this.rdbModel2.Checked = true;
            resources.ApplyResources(this.rdbModel2, "rdbModel2");
            this.rdbModel2.ForeColor = Color.FromArgb(13, 91, 213);
            this.rdbModel2.Name = "rdbModel2";
            this.rdbModel2.TabStop = true;
            this.rdbModel2.UseVisualStyleBackColor = true;
            this.rdbModel2.Click += new EventHandler(this.rdbModel2_Click);
            this.rdbModel2.MouseHover += new EventHandler(this.rdbModel2_MouseHover);
            // panel3
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.BackColor = Color.FromArgb(238, 238, 238);
            this.panel3.Controls.Add(this.pl_ImgSet);
            this.panel3.Controls.Add(this.pl_Model);
            this.panel3.Controls.Add(this.plSet);
            this.panel3.ForeColor = Color.White;
            this.panel3.Name = "panel3";
            this.panel3.MouseDown += new MouseEventHandler(this.panel1_MouseDown);
            // pl_ImgSet
            this.pl_ImgSet.Controls.Add(this.label2);
            this.pl_ImgSet.Controls.Add(this.rdbIMG1);
            this.pl_ImgSet.Controls.Add(this.rdbIMG2);
            resources.ApplyResources(this.pl_ImgSet, "pl_ImgSet");
            this.pl_ImgSet.Name = "pl_ImgSet";
            // label2
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = Color.FromArgb(13, 91, 213);
            this.label2.Name = "label2";
            // rdbIMG1
            this.rdbIMG1.Checked = true;
            this.rdbIMG1.Cursor = Cursors.Hand;
            resources.ApplyResources(this.rdbIMG1, "rdbIMG1");
            this.rdbIMG1.ForeColor = Color.FromArgb(13, 91, 213);
            this.rdbIMG1.Name = "rdbIMG1";
            this.rdbIMG1.TabStop = true;
            this.rdbIMG1.UseVisualStyleBackColor = true;
            // rdbIMG2
            this.rdbIMG2.Cursor = Cursors.Hand;
            resources.ApplyResources(this.rdbIMG2, "rdbIMG2");
            this.rdbIMG2.ForeColor = Color.FromArgb(13, 91, 213);
            this.rdbIMG2.Name = "rdbIMG2";
            this.rdbIMG2.UseVisualStyleBackColor = true;
            // upbFileSplit
            this.upbFileSplit.Cursor = Cursors.Hand;
            resources.ApplyResources(this.upbFileSplit, "upbFileSplit");
            this.upbFileSplit.Name = "upbFileSplit";
            this.upbFileSplit.TabStop = false;
            this.upbFileSplit.MouseClick += new MouseEventHandler(this.upbFileSplit_MouseClick);
            // upbFileArtifacts
            this.upbFileArtifacts.Cursor = Cursors.Hand;
            resources.ApplyResources(this.upbFileArtifacts, "upbFileArtifacts");
            this.upbFileArtifacts.Name = "upbFileArtifacts";
            this.upbFileArtifacts.TabStop = false;
            this.upbFileArtifacts.MouseClick += new MouseEventHandler(this.upbFileArtifacts_MouseClick);
            // upbFileCompress
            this.upbFileCompress.Cursor = Cursors.Hand;
            resources.ApplyResources(this.upbFileCompress, "upbFileCompress");
            this.upbFileCompress.Name = "upbFileCompress";
            this.upbFileCompress.TabStop = false;
            this.upbFileCompress.MouseClick += new MouseEventHandler(this.upbFileCompress_MouseClick);
            // pl_view
            this.pl_view.Controls.Add(this.panel5);
            this.pl_view.Controls.Add(this.lklOut);
            this.pl_view.Controls.Add(this.pictureBox5);
            this.pl_view.Controls.Add(this.pbBuy);
            this.pl_view.Controls.Add(this.lblVIPText);
            this.pl_view.ForeColor = Color.Black;
            resources.ApplyResources(this.pl_view, "pl_view");
            this.pl_view.Name = "pl_view";
            this.pl_view.TabStop = true;
            this.pl_view.Paint += new PaintEventHandler(this.pl_view_Paint);
            // panel5
            this.panel5.BackColor = Color.FromArgb(225, 243, 255);
            this.panel5.BackgroundImage = LANRONOR.Properties.Resources.vipbackgroudimg;
            this.panel5.Controls.Add(this.pbVIP);
            this.panel5.Controls.Add(this.lblState);
            this.panel5.Controls.Add(this.lklCopy);
            this.panel5.Controls.Add(this.lblID);
            this.panel5.Controls.Add(this.lblviptxt);
            this.panel5.Controls.Add(this.lblidname);
            this.panel5.Controls.Add(this.lblName);
            this.panel5.Controls.Add(this.pbIMG);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // pbVIP
            this.pbVIP.BackColor = Color.Transparent;
            this.pbVIP.Cursor = Cursors.Hand;
            this.pbVIP.Image = LANRONOR.Properties.Resources.zuanshi;
            resources.ApplyResources(this.pbVIP, "pbVIP");
            this.pbVIP.Name = "pbVIP";
            this.pbVIP.TabStop = false;
            this.pbVIP.MouseClick += new MouseEventHandler(this.btnBuy_MouseClick);
            // lblState
            resources.ApplyResources(this.lblState, "lblState");
            this.lblState.BackColor = Color.Transparent;
            this.lblState.ForeColor = Color.DarkGray;
            this.lblState.Name = "lblState";
            // lklCopy
            resources.ApplyResources(this.lklCopy, "lklCopy");
            this.lklCopy.BackColor = Color.Transparent;
            this.lklCopy.LinkBehavior = LinkBehavior.NeverUnderline;
            this.lklCopy.Name = "lklCopy";
            this.lklCopy.TabStop = true;
            this.lklCopy.MouseClick += new MouseEventHandler(this.lklCopy_MouseClick);
            // lblID
            resources.ApplyResources(this.lblID, "lblID");
            this.lblID.BackColor = Color.Transparent;
            this.lblID.ForeColor = Color.DarkGray;
            this.lblID.Name = "lblID";
            // lblviptxt
            resources.ApplyResources(this.lblviptxt, "lblviptxt");
            this.lblviptxt.BackColor = Color.Transparent;
            this.lblviptxt.ForeColor = Color.DarkGray;
            this.lblviptxt.Name = "lblviptxt";
            // lblidname
            resources.ApplyResources(this.lblidname, "lblidname");
            this.lblidname.BackColor = Color.Transparent;
            this.lblidname.ForeColor = Color.DarkGray;
            this.lblidname.Name = "lblidname";
            // lblName
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.BackColor = Color.Transparent;
            this.lblName.ForeColor = Color.Black;
            this.lblName.Name = "lblName";
            // pbIMG
            this.pbIMG.BackColor = Color.Transparent;
            resources.ApplyResources(this.pbIMG, "pbIMG");
            this.pbIMG.Name = "pbIMG";
            this.pbIMG.TabStop = false;
            // lklOut
            this.lklOut.ActiveLinkColor = Color.Black;
            resources.ApplyResources(this.lklOut, "lklOut");
            this.lklOut.ForeColor = Color.Black;
            this.lklOut.LinkBehavior = LinkBehavior.NeverUnderline;
            this.lklOut.LinkColor = Color.DimGray;
            this.lklOut.Name = "lklOut";
            this.lklOut.TabStop = true;
            this.lklOut.MouseClick += new MouseEventHandler(this.lklOut_MouseClick);
            // pictureBox5
            this.pictureBox5.Image = LANRONOR.Properties.Resources.vip_view;
            resources.ApplyResources(this.pictureBox5, "pictureBox5");
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.TabStop = false;
            // pbBuy
            this.pbBuy.Cursor = Cursors.Hand;
            resources.ApplyResources(this.pbBuy, "pbBuy");
            this.pbBuy.Name = "pbBuy";
            this.pbBuy.TabStop = false;
            this.pbBuy.MouseClick += new MouseEventHandler(this.btnBuy_MouseClick);
            // lblVIPText
            resources.ApplyResources(this.lblVIPText, "lblVIPText");
            this.lblVIPText.ForeColor = Color.Black;
            this.lblVIPText.Name = "lblVIPText";
            // lkbClear
            this.lkbClear.ActiveLinkColor = Color.Black;
            resources.ApplyResources(this.lkbClear, "lkbClear");
            this.lkbClear.Cursor = Cursors.Hand;
            this.lkbClear.ForeColor = Color.White;
            this.lkbClear.LinkBehavior = LinkBehavior.NeverUnderline;
            this.lkbClear.Name = "lkbClear";
            this.lkbClear.TabStop = true;
            this.lkbClear.MouseClick += new MouseEventHandler(this.btnClear_MouseClick);
            // progressBar1
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            // label5
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = Color.FromArgb(67, 161, 223);
            this.label5.Name = "label5";
            // panel2
            this.panel2.Controls.Add(this.progressBar3);
            this.panel2.Controls.Add(this.progressBar2);
            this.panel2.Controls.Add(this.ucHuifu);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.progressBar1);
            this.panel2.Controls.Add(this.ucCompression);
            this.panel2.Controls.Add(this.ucVideo);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            this.panel2.Paint += new PaintEventHandler(this.panel2_Paint);
            // progressBar3
            resources.ApplyResources(this.progressBar3, "progressBar3");
            this.progressBar3.Name = "progressBar3";
            // progressBar2
            resources.ApplyResources(this.progressBar2, "progressBar2");
            this.progressBar2.Name = "progressBar2";
            // pl_tag_show
            this.pl_tag_show.AllowDrop = true;
            this.pl_tag_show.BackColor = Color.Transparent;
            this.pl_tag_show.Controls.Add(this.label10);
            this.pl_tag_show.Controls.Add(this.label9);
            this.pl_tag_show.Controls.Add(this.label8);
            this.pl_tag_show.Controls.Add(this.lblshowTitle);
            this.pl_tag_show.Controls.Add(this.label6);
            this.pl_tag_show.Controls.Add(this.pictureBox4);
            this.pl_tag_show.Controls.Add(this.pictureBox3);
            this.pl_tag_show.Controls.Add(this.pictureBox1);
            this.pl_tag_show.ForeColor = Color.Black;
            resources.ApplyResources(this.pl_tag_show, "pl_tag_show");
            this.pl_tag_show.Name = "pl_tag_show";
            this.pl_tag_show.DragDrop += new DragEventHandler(this.listViewPlus1_DragDrop);
            this.pl_tag_show.DragEnter += new DragEventHandler(this.listViewPlus1_DragEnter);
            this.pl_tag_show.Paint += new PaintEventHandler(this.pl_tag_show_Paint);
            this.pl_tag_show.MouseClick += new MouseEventHandler(this.btnAddFile_MouseClick);
            this.pl_tag_show.MouseEnter += new EventHandler(this.pl_tag_show_MouseEnter);
            this.pl_tag_show.MouseLeave += new EventHandler(this.pl_tag_show_MouseLeave);
            // label10
            resources.ApplyResources(this.label10, "label10");
            this.label10.BackColor = Color.Transparent;
            this.label10.Name = "label10";
            this.label10.MouseClick += new MouseEventHandler(this.btnAddFile_MouseClick);
            this.label10.MouseEnter += new EventHandler(this.pl_tag_show_MouseEnter);
            this.label10.MouseLeave += new EventHandler(this.pl_tag_show_MouseLeave);
            // label9
            resources.ApplyResources(this.label9, "label9");
            this.label9.BackColor = Color.Transparent;
            this.label9.Name = "label9";
            this.label9.MouseClick += new MouseEventHandler(this.btnAddFile_MouseClick);
            this.label9.MouseEnter += new EventHandler(this.pl_tag_show_MouseEnter);
            this.label9.MouseLeave += new EventHandler(this.pl_tag_show_MouseLeave);
            // label8
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            this.label8.MouseClick += new MouseEventHandler(this.btnAddFile_MouseClick);
            this.label8.MouseEnter += new EventHandler(this.pl_tag_show_MouseEnter);
            this.label8.MouseLeave += new EventHandler(this.pl_tag_show_MouseLeave);
            // lblshowTitle
            resources.ApplyResources(this.lblshowTitle, "lblshowTitle");
            this.lblshowTitle.Name = "lblshowTitle";
            this.lblshowTitle.MouseClick += new MouseEventHandler(this.btnAddFile_MouseClick);
            this.lblshowTitle.MouseEnter += new EventHandler(this.pl_tag_show_MouseEnter);
            this.lblshowTitle.MouseLeave += new EventHandler(this.pl_tag_show_MouseLeave);
            // label6
            resources.ApplyResources(this.label6, "label6");
            this.label6.BackColor = Color.Transparent;
            this.label6.Name = "label6";
            this.label6.MouseClick += new MouseEventHandler(this.btnAddFile_MouseClick);
            this.label6.MouseEnter += new EventHandler(this.pl_tag_show_MouseEnter);
            this.label6.MouseLeave += new EventHandler(this.pl_tag_show_MouseLeave);
            // pictureBox4
            this.pictureBox4.BackColor = Color.Transparent;
            this.pictureBox4.Image = LANRONOR.Properties.Resources.show_addfile;
            resources.ApplyResources(this.pictureBox4, "pictureBox4");
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.TabStop = false;
            this.pictureBox4.MouseClick += new MouseEventHandler(this.btnAddFile_MouseClick);
            this.pictureBox4.MouseEnter += new EventHandler(this.pl_tag_show_MouseEnter);
            this.pictureBox4.MouseLeave += new EventHandler(this.pl_tag_show_MouseLeave);
            // pictureBox3
            this.pictureBox3.BackColor = Color.Transparent;
            this.pictureBox3.Image = LANRONOR.Properties.Resources.show_right;
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            this.pictureBox3.MouseClick += new MouseEventHandler(this.btnAddFile_MouseClick);
            this.pictureBox3.MouseEnter += new EventHandler(this.pl_tag_show_MouseEnter);
            this.pictureBox3.MouseLeave += new EventHandler(this.pl_tag_show_MouseLeave);
            // pictureBox1
            this.pictureBox1.BackColor = Color.Transparent;
            this.pictureBox1.Image = LANRONOR.Properties.Resources.show_file;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseClick += new MouseEventHandler(this.btnAddFile_MouseClick);
            this.pictureBox1.MouseEnter += new EventHandler(this.pl_tag_show_MouseEnter);
            this.pictureBox1.MouseLeave += new EventHandler(this.pl_tag_show_MouseLeave);
            // pl_show
            this.pl_show.AllowDrop = true;
            this.pl_show.Controls.Add(this.pl_tag_show);
            this.pl_show.Cursor = Cursors.Hand;
            this.pl_show.ForeColor = Color.Black;
            resources.ApplyResources(this.pl_show, "pl_show");
            this.pl_show.Name = "pl_show";
            this.pl_show.DragDrop += new DragEventHandler(this.listViewPlus1_DragDrop);
            this.pl_show.DragEnter += new DragEventHandler(this.listViewPlus1_DragEnter);
            this.pl_show.Paint += new PaintEventHandler(this.pl_show_Paint);
            this.pl_show.MouseClick += new MouseEventHandler(this.btnAddFile_MouseClick);
            // ucHuifu
            this.ucHuifu.BackColor = Color.FromArgb(240, 246, 254);
            this.ucHuifu.ButtonFont = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            this.ucHuifu.ButtonImage = LANRONOR.Properties.Resources.ocr20;
            this.ucHuifu.ButtonText = "图片识别OCR";
            this.ucHuifu.Cursor = Cursors.Hand;
            this.ucHuifu.ForeColor = Color.Black;
            this.ucHuifu.LableForeColor = Color.FromArgb(102, 102, 102);
            resources.ApplyResources(this.ucHuifu, "ucHuifu");
            this.ucHuifu.Name = "ucHuifu";
            this.ucHuifu.MouseClick += new MouseEventHandler(this.ucHuifu_MouseClick);
            this.ucHuifu.MouseHover += new EventHandler(this.ucHuifu_MouseHover);
            // ucCompression
            this.ucCompression.BackColor = Color.FromArgb(240, 246, 254);
            this.ucCompression.ButtonFont = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            this.ucCompression.ButtonImage = (Image)resources.GetObject("ucCompression.ButtonImage");
            this.ucCompression.ButtonText = "文件压缩";
            this.ucCompression.Cursor = Cursors.Hand;
            this.ucCompression.ForeColor = Color.Black;
            this.ucCompression.LableForeColor = Color.FromArgb(102, 102, 102);
            resources.ApplyResources(this.ucCompression, "ucCompression");
            this.ucCompression.Name = "ucCompression";
            this.ucCompression.MouseClick += new MouseEventHandler(this.ucCompression_MouseClick);
            this.ucCompression.MouseHover += new EventHandler(this.ucCompression_MouseHover);
            // comboBoxPage1
            resources.ApplyResources(this.comboBoxPage1, "comboBoxPage1");
            this.comboBoxPage1.BackGroundText = "例如: 2-8";
            this.comboBoxPage1.BorderStyle = BorderStyle.None;
            this.comboBoxPage1.Img = null;
            this.comboBoxPage1.Name = "comboBoxPage1";
            this.comboBoxPage1.KeyUp += new KeyEventHandler(this.comboBoxPage1_KeyUp);
            this.comboBoxPage1.Leave += new EventHandler(this.comboBoxPage1_Leave);
            // btnBuy
            this.btnBuy.BackColor = Color.Transparent;
            this.btnBuy.ButtonFont = new Font("微软雅黑", 10F, FontStyle.Bold);
            this.btnBuy.ButtonImage = LANRONOR.Properties.Resources.VIP;
            this.btnBuy.ButtonText = "开通VIP";
            this.btnBuy.Cursor = Cursors.Hand;
            this.btnBuy.ForeColor = SystemColors.ControlLightLight;
            this.btnBuy.LableForeColor = SystemColors.ControlLightLight;
            resources.ApplyResources(this.btnBuy, "btnBuy");
            this.btnBuy.Name = "btnBuy";
            this.btnBuy.MouseClick += new MouseEventHandler(this.btnBuy_MouseClick);
            // btnUmlLogin
            this.btnUmlLogin.BackColor = Color.Transparent;
            this.btnUmlLogin.ButtonFont = new Font("微软雅黑", 10F, FontStyle.Bold);
            this.btnUmlLogin.ButtonImage = (Image)resources.GetObject("btnUmlLogin.ButtonImage");
            this.btnUmlLogin.ButtonText = " 登录/..";
            this.btnUmlLogin.Cursor = Cursors.Hand;
            this.btnUmlLogin.ForeColor = SystemColors.ControlLightLight;
            this.btnUmlLogin.LableForeColor = SystemColors.ControlLightLight;
            resources.ApplyResources(this.btnUmlLogin, "btnUmlLogin");
            this.btnUmlLogin.Name = "btnUmlLogin";
            this.btnUmlLogin.MouseClick += new MouseEventHandler(this.btnUmlLogin_MouseClick);
            // btnActivate
            this.btnActivate.BackColor = Color.Transparent;
            this.btnActivate.ButtonFont = new Font("新宋体", 10F, FontStyle.Bold, GraphicsUnit.Point, (byte)134);
            this.btnActivate.ButtonImage = (Image)resources.GetObject("btnActivate.ButtonImage");
            this.btnActivate.ButtonText = "  登录";
            this.btnActivate.Cursor = Cursors.Hand;
            this.btnActivate.ForeColor = SystemColors.ControlLightLight;
            this.btnActivate.LableForeColor = SystemColors.ControlLightLight;
            resources.ApplyResources(this.btnActivate, "btnActivate");
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.MouseClick += new MouseEventHandler(this.btnActivate_MouseClick);
            // ucVideo
            this.ucVideo.BackColor = Color.FromArgb(240, 246, 254);
            this.ucVideo.ButtonFont = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            this.ucVideo.ButtonImage = LANRONOR.Properties.Resources.shipin20;
            this.ucVideo.ButtonText = "视频转换";
            this.ucVideo.Cursor = Cursors.Hand;
            this.ucVideo.ForeColor = Color.Black;
            this.ucVideo.LableForeColor = Color.FromArgb(102, 102, 102);
            resources.ApplyResources(this.ucVideo, "ucVideo");
            this.ucVideo.Name = "ucVideo";
            this.ucVideo.MouseClick += new MouseEventHandler(this.ucVideo_MouseClick);
            this.ucVideo.MouseHover += new EventHandler(this.ucVideo_MouseHover);
            // ucOperation
            this.ucOperation.BackColor = Color.FromArgb(240, 246, 254);
            this.ucOperation.ButtonFont = new Font("微软雅黑", 11F, FontStyle.Bold, GraphicsUnit.Point, (byte)134);
            this.ucOperation.ButtonImage = LANRONOR.Properties.Resources.hb_mini;
            this.ucOperation.ButtonText = "PDF操作";
            this.ucOperation.Cursor = Cursors.Hand;
            this.ucOperation.LableForeColor = Color.FromArgb(51, 138, 197);
            resources.ApplyResources(this.ucOperation, "ucOperation");
            this.ucOperation.Name = "ucOperation";
            this.ucOperation.MouseClick += new MouseEventHandler(this.ucOperation_MouseClick);
            // txtPath
            resources.ApplyResources(this.txtPath, "txtPath");
            this.txtPath.ForeColor = Color.Black;
            this.txtPath.IsReadOnly = true;
            this.txtPath.Name = "txtPath";
            this.txtPath.OutText = "";
            // btnAddFile
            this.btnAddFile.BackColor = Color.FromArgb(240, 246, 254);
            this.btnAddFile.ButtonFont = new Font("微软雅黑", 11F, FontStyle.Bold, GraphicsUnit.Point, (byte)134);
            this.btnAddFile.ButtonImage = (Image)resources.GetObject("btnAddFile.ButtonImage");
            this.btnAddFile.ButtonText = "添加文件";
            this.btnAddFile.Cursor = Cursors.Hand;
            this.btnAddFile.LableForeColor = Color.FromArgb(51, 138, 197);
            resources.ApplyResources(this.btnAddFile, "btnAddFile");
            this.btnAddFile.Name = "btnAddFile";
            this.btnAddFile.MouseClick += new MouseEventHandler(this.btnAddFile_MouseClick);
            // btnAddFolder
            this.btnAddFolder.BackColor = Color.FromArgb(240, 246, 254);
            this.btnAddFolder.ButtonFont = new Font("微软雅黑", 11F, FontStyle.Bold, GraphicsUnit.Point, (byte)134);
            this.btnAddFolder.ButtonImage = (Image)resources.GetObject("btnAddFolder.ButtonImage");
            this.btnAddFolder.ButtonText = "添加文件夹";
            this.btnAddFolder.Cursor = Cursors.Hand;
            this.btnAddFolder.LableForeColor = Color.FromArgb(51, 138, 197);
            resources.ApplyResources(this.btnAddFolder, "btnAddFolder");
            this.btnAddFolder.Name = "btnAddFolder";
            this.btnAddFolder.MouseClick += new MouseEventHandler(this.btnAddFolder_MouseClick);
            // lklbMenu
            this.lklbMenu.BackColor = Color.FromArgb(240, 246, 254);
            this.lklbMenu.ButtonFont = new Font("微软雅黑", 11F, FontStyle.Bold, GraphicsUnit.Point, (byte)134);
            this.lklbMenu.ButtonImage = (Image)resources.GetObject("lklbMenu.ButtonImage");
            this.lklbMenu.ButtonText = "切换PDF操作功能";
            this.lklbMenu.Cursor = Cursors.Hand;
            this.lklbMenu.ForeColor = Color.FromArgb(51, 138, 197);
            this.lklbMenu.LableForeColor = Color.FromArgb(51, 138, 197);
            resources.ApplyResources(this.lklbMenu, "lklbMenu");
            this.lklbMenu.Name = "lklbMenu";
            this.lklbMenu.MouseClick += new MouseEventHandler(this.lklbMenu_MouseClick);
            // HomeInfo
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.pl_view);
            this.Controls.Add(this.pl_show);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.lkbClear);
            this.Controls.Add(this.ucOperation);
            this.Controls.Add(this.upbFileArtifacts);
            this.Controls.Add(this.upbFileSplit);
            this.Controls.Add(this.upbFileCompress);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.lblOutText);
            this.Controls.Add(this.rdbOriginalfolder);
            this.Controls.Add(this.rdbCustomize);
            this.Controls.Add(this.lklbMenu);
            this.Controls.Add(this.btnAddFolder);
            this.Controls.Add(this.btnAddFile);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pbmerge);
            this.Controls.Add(this.txtPath);
            this.Controls.Add(this.lblTxt);
            this.Controls.Add(this.lable1);
            this.Controls.Add(this.upbFile2Excel);
            this.Controls.Add(this.pltext);
            this.Controls.Add(this.upbFile2PPT);
            this.Controls.Add(this.upbFile2IMG);
            this.Controls.Add(this.upbFile2HTML);
            this.Controls.Add(this.upbFile2TXT);
            this.Controls.Add(this.upbFile2XML);
            this.Controls.Add(this.upbFile2EPUB);
            this.Controls.Add(this.upbFile2Word);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.listViewPlus1);
            this.Controls.Add(this.pbStart);
            this.Controls.Add(this.panel1);
            this.Cursor = Cursors.Hand;
            this.DoubleBuffered = true;
            this.ForeColor = Color.White;
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HomeInfo";
            this.FormClosing += new FormClosingEventHandler(this.HomeInfo_FormClosing);
            this.Load += new EventHandler(this.HomeInfo_Load);
            this.SizeChanged += new EventHandler(this.HomeInfo_SizeChanged);
            this.Click += new EventHandler(this.HomeInfo_Click);
            this.Paint += new PaintEventHandler(this.HomeInfo_Paint);
            this.MouseDown += new MouseEventHandler(this.panel1_MouseDown);
            this.pltext.ResumeLayout(false);
            this.pltext.PerformLayout();
            ((ISupportInitialize)this.upbFile2Excel).EndInit();
            ((ISupportInitialize)this.upbFile2PPT).EndInit();
            ((ISupportInitialize)this.upbFile2IMG).EndInit();
            ((ISupportInitialize)this.upbFile2HTML).EndInit();
            ((ISupportInitialize)this.upbFile2TXT).EndInit();
            ((ISupportInitialize)this.upbFile2XML).EndInit();
            ((ISupportInitialize)this.upbFile2EPUB).EndInit();
            ((ISupportInitialize)this.upbFile2Word).EndInit();
            ((ISupportInitialize)this.btnBrowse).EndInit();
            ((ISupportInitialize)this.pbStart).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)this.pbClosed).EndInit();
            ((ISupportInitialize)this.pictureBox2).EndInit();
            ((ISupportInitialize)this.pbMini).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((ISupportInitialize)this.pbmerge).EndInit();
            this.plSet.ResumeLayout(false);
            this.plSet.PerformLayout();
            this.pl_Model.ResumeLayout(false);
            this.pl_Model.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.pl_ImgSet.ResumeLayout(false);
            this.pl_ImgSet.PerformLayout();
            ((ISupportInitialize)this.upbFileSplit).EndInit();
            ((ISupportInitialize)this.upbFileArtifacts).EndInit();
            ((ISupportInitialize)this.upbFileCompress).EndInit();
            this.pl_view.ResumeLayout(false);
            this.pl_view.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            ((ISupportInitialize)this.pbVIP).EndInit();
            ((ISupportInitialize)this.pbIMG).EndInit();
            ((ISupportInitialize)this.pictureBox5).EndInit();
            ((ISupportInitialize)this.pbBuy).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.pl_tag_show.ResumeLayout(false);
            this.pl_tag_show.PerformLayout();
            ((ISupportInitialize)this.pictureBox4).EndInit();
            ((ISupportInitialize)this.pictureBox3).EndInit();
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.pl_show.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
