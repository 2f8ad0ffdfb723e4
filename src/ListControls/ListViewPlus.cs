namespace ListControls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The owner-drawn file list of the main window. Each row holds, in SubItems order, the row
    /// number, the file name, the page count, the page choice, the progress (a number drawn as a
    /// bar) and the row buttons (open file, open folder, delete). The row's Tag is its
    /// ItemInfomation.
    /// </summary>
    public class ListViewPlus : ListView
    {
        public delegate void StatusChangedDelegate(int index, StatusType status);
        public delegate void OpenFileDelegate(int index);
        public delegate void OpenDirectoryDelegate(int index);
        public delegate void DeleteButtonDelegate(int index);

        public event StatusChangedDelegate OnStatusButtonClicked;
        public event OpenFileDelegate OnOpenFileButtonClicked;
        public event OpenDirectoryDelegate OnOpenDirectoryButtonClicked;
        public event DeleteButtonDelegate OnDeleteButtonClicked;

        private const int StatusColumn = 4;
        private const int OperateColumn = 5;
        private static readonly Color HeaderBack = Color.FromArgb(240, 246, 254);
        private static readonly Color SelectedBack = Color.FromArgb(225, 238, 252);
        private static readonly Color Blue = Color.FromArgb(51, 138, 197);

        public ListViewPlus()
        {
            for (int i = 0; i < 6; i++)
            {
                this.Columns.Add(string.Empty);
            }
            this.OwnerDraw = true;
            this.FullRowSelect = true;
            this.DoubleBuffered = true;
            // The image list only sets the row height, so the row buttons get room.
            this.SmallImageList = new ImageList { ImageSize = new Size(1, 26) };
        }

        public string IndexText { get { return this.Columns[0].Text; } set { this.Columns[0].Text = value; } }
        public int IndexWidth { get { return this.Columns[0].Width; } set { this.Columns[0].Width = value; } }
        public string FileNameText { get { return this.Columns[1].Text; } set { this.Columns[1].Text = value; } }
        public int FileNameWidth { get { return this.Columns[1].Width; } set { this.Columns[1].Width = value; } }
        public string SizeText { get { return this.Columns[2].Text; } set { this.Columns[2].Text = value; } }
        public int SizeWidth { get { return this.Columns[2].Width; } set { this.Columns[2].Width = value; } }
        public string SelectPageText { get { return this.Columns[3].Text; } set { this.Columns[3].Text = value; } }
        public int SelectPageWidth { get { return this.Columns[3].Width; } set { this.Columns[3].Width = value; } }
        public string StatusText { get { return this.Columns[4].Text; } set { this.Columns[4].Text = value; } }
        public int StatusWidth { get { return this.Columns[4].Width; } set { this.Columns[4].Width = value; } }
        public string OperateText { get { return this.Columns[5].Text; } set { this.Columns[5].Text = value; } }
        public int OperateWidth { get { return this.Columns[5].Width; } set { this.Columns[5].Width = value; } }

        /// <summary>
        /// The font of the rows (the headers use Font).
        /// </summary>
        public Font ItemFont { get; set; }

        /// <summary>
        /// The label of the open-file row button.
        /// </summary>
        public string OpenButtonText { get; set; } = "Open";

        /// <summary>
        /// The page choice a row gets when it is added ("所有", or "前N页" for non-members).
        /// </summary>
        public string ConversionPageDefaultText { get; set; }

        /// <summary>
        /// True when no row waits for or is in a conversion.
        /// </summary>
        public bool IsAllFinished
        {
            get
            {
                foreach (ListViewItem item in this.Items)
                {
                    ItemInfomation info = item.Tag as ItemInfomation;
                    if (info != null && (info.Status == StatusType.WaitingConvert || info.Status == StatusType.Converting))
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void AddFile(ItemInfomation info)
        {
            ListViewItem item = new ListViewItem(new string[]
            {
                (this.Items.Count + 1).ToString(), info.FileName, info.FileSize, this.ConversionPageDefaultText, "0", string.Empty
            });
            item.Tag = info;
            // The empty list shows a hint in List view; rows are shown in Details view.
            this.View = View.Details;
            this.BackgroundImage = null;
            this.Items.Add(item);
        }

        /// <summary>
        /// Removes a row and numbers the rows after it again. Worker threads call it too.
        /// </summary>
        public void RemoveFile(int index)
        {
            if (this.InvokeRequired)
            {
                if (this.IsHandleCreated)
                {
                    this.Invoke((MethodInvoker)delegate { this.RemoveFile(index); });
                }
                return;
            }
            if (index < 0 || index >= this.Items.Count)
            {
                return;
            }
            this.Items.RemoveAt(index);
            for (int i = index; i < this.Items.Count; i++)
            {
                this.Items[i].SubItems[0].Text = (i + 1).ToString();
            }
        }

        /// <summary>
        /// Sets a row's progress (0-100); the row is Converting until 100 makes it Finished.
        /// Rows already Finished, Converted or changed keep their status. Worker threads call it:
        /// the status changes at once, the repaint is posted to the list's own thread.
        /// </summary>
        public void SetStatusProgress(int index, int percent)
        {
            if (index < 0 || index >= this.Items.Count)
            {
                return;
            }
            ListViewItem item = this.Items[index];
            ItemInfomation info = item.Tag as ItemInfomation;
            if (info != null && (info.Status == StatusType.WaitingConvert || info.Status == StatusType.Converting))
            {
                info.Status = percent >= 100 ? StatusType.Finished : StatusType.Converting;
            }
            string text = Math.Max(0, Math.Min(100, percent)).ToString();
            if (!this.InvokeRequired)
            {
                item.SubItems[StatusColumn].Text = text;
                this.Invalidate();
            }
            else if (this.IsHandleCreated)
            {
                this.BeginInvoke((MethodInvoker)delegate
                {
                    item.SubItems[StatusColumn].Text = text;
                    this.Invalidate();
                });
            }
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            using (SolidBrush back = new SolidBrush(HeaderBack))
            {
                e.Graphics.FillRectangle(back, e.Bounds);
            }
            e.Graphics.DrawLine(SystemPens.ControlDark, e.Bounds.Right - 1, e.Bounds.Top, e.Bounds.Right - 1, e.Bounds.Bottom - 1);
            e.Graphics.DrawLine(SystemPens.ControlDark, e.Bounds.Left, e.Bounds.Bottom - 1, e.Bounds.Right - 1, e.Bounds.Bottom - 1);
            TextRenderer.DrawText(e.Graphics, e.Header.Text, this.Font, e.Bounds, Color.Black,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            // Details rows are drawn cell by cell in OnDrawSubItem.
            e.DrawDefault = this.View != View.Details;
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle r = e.Bounds;
            using (SolidBrush back = new SolidBrush(e.Item.Selected ? SelectedBack : this.BackColor))
            {
                g.FillRectangle(back, r);
            }
            if (e.ColumnIndex == StatusColumn)
            {
                int percent;
                int.TryParse(e.SubItem.Text, out percent);
                this.DrawProgress(g, r, percent);
            }
            else if (e.ColumnIndex == OperateColumn)
            {
                this.DrawButtons(g, r);
            }
            else
            {
                // The row number comes from the position, so rows removed by Items.Remove leave no gap.
                string text = e.ColumnIndex == 0 ? (e.ItemIndex + 1).ToString() : e.SubItem.Text;
                TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis
                    | (e.ColumnIndex == 1 ? TextFormatFlags.Left : TextFormatFlags.HorizontalCenter);
                TextRenderer.DrawText(g, text, this.ItemFont ?? this.Font, r, this.ForeColor, flags);
            }
        }

        private void DrawProgress(Graphics g, Rectangle cell, int percent)
        {
            Rectangle bar = new Rectangle(cell.X + 6, cell.Y + (cell.Height - 14) / 2, cell.Width - 13, 14);
            g.FillRectangle(Brushes.WhiteSmoke, bar);
            using (SolidBrush fill = new SolidBrush(Color.FromArgb(120, 190, 240)))
            {
                g.FillRectangle(fill, bar.X, bar.Y, bar.Width * percent / 100, bar.Height);
            }
            g.DrawRectangle(SystemPens.ControlDark, bar);
            TextRenderer.DrawText(g, percent + "%", this.ItemFont ?? this.Font, bar, Color.Black,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }

        /// <summary>
        /// The open file, open folder and delete buttons inside an operate cell; drawing and
        /// hit-testing both use it.
        /// </summary>
        private static Rectangle[] ButtonBounds(Rectangle cell)
        {
            int height = Math.Min(cell.Height - 6, 20);
            int width = (cell.Width - 16) / 3;
            Rectangle[] buttons = new Rectangle[3];
            for (int i = 0; i < 3; i++)
            {
                buttons[i] = new Rectangle(cell.X + 4 + i * (width + 4), cell.Y + (cell.Height - height) / 2, width, height);
            }
            return buttons;
        }

        private void DrawButtons(Graphics g, Rectangle cell)
        {
            Rectangle[] b = ButtonBounds(cell);
            using (Pen pen = new Pen(Blue, 1.5f))
            {
                foreach (Rectangle r in b)
                {
                    g.FillRectangle(Brushes.White, r);
                    g.DrawRectangle(pen, r);
                }
                TextRenderer.DrawText(g, this.OpenButtonText, this.ItemFont ?? this.Font, b[0], Blue,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPadding);
                // a folder
                int x = b[1].X + b[1].Width / 2 - 7, y = b[1].Y + b[1].Height / 2 - 5;
                g.DrawPolygon(pen, new Point[]
                {
                    new Point(x, y), new Point(x + 5, y), new Point(x + 6, y + 2), new Point(x + 14, y + 2),
                    new Point(x + 14, y + 10), new Point(x, y + 10)
                });
                // a cross
                x = b[2].X + b[2].Width / 2;
                y = b[2].Y + b[2].Height / 2;
                g.DrawLine(pen, x - 4, y - 4, x + 4, y + 4);
                g.DrawLine(pen, x - 4, y + 4, x + 4, y - 4);
            }
        }

        /// <summary>
        /// A left click on a row button raises its event (and nothing else); a click on the
        /// progress cell raises OnStatusButtonClicked.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            ListViewItem item = e.Button == MouseButtons.Left && this.View == View.Details ? this.GetItemAt(e.X, e.Y) : null;
            if (item != null)
            {
                int index = item.Index;
                Rectangle[] b = ButtonBounds(item.SubItems[OperateColumn].Bounds);
                if (b[0].Contains(e.Location))
                {
                    this.OnOpenFileButtonClicked?.Invoke(index);
                    return;
                }
                if (b[1].Contains(e.Location))
                {
                    this.OnOpenDirectoryButtonClicked?.Invoke(index);
                    return;
                }
                if (b[2].Contains(e.Location))
                {
                    this.OnDeleteButtonClicked?.Invoke(index);
                    return;
                }
                if (item.SubItems[StatusColumn].Bounds.Contains(e.Location))
                {
                    ItemInfomation info = item.Tag as ItemInfomation;
                    this.OnStatusButtonClicked?.Invoke(index, info != null ? info.Status : StatusType.WaitingConvert);
                }
            }
            base.OnMouseClick(e);
        }
    }
}
