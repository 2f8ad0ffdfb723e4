namespace LANRONOR
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The page-choice editor laid over a list cell: a text box that shows BackGroundText in
    /// grey while it is empty, with an optional picture (Img) on its right. Its Text and KeyUp
    /// are the text box's.
    /// </summary>
    public class ucTextBoxListView : UserControl
    {
        private readonly TextBox textBox = new TextBox();
        private readonly Label hint = new Label();
        private readonly PictureBox picture = new PictureBox();

        public ucTextBoxListView()
        {
            this.textBox.BorderStyle = BorderStyle.None;
            this.textBox.Dock = DockStyle.Fill;
            this.hint.ForeColor = Color.Gray;
            this.hint.BackColor = SystemColors.Window;
            this.hint.Dock = DockStyle.Fill;
            this.picture.Dock = DockStyle.Right;
            this.picture.SizeMode = PictureBoxSizeMode.Zoom;
            this.picture.Visible = false;
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.hint);
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.picture);
            this.textBox.TextChanged += (s, e) => this.hint.Visible = this.textBox.Text.Length == 0;
            this.textBox.KeyUp += (s, e) => this.OnKeyUp(e);
            this.hint.MouseDown += (s, e) => this.textBox.Focus();
        }

        [Browsable(true)]
        public override string Text
        {
            get { return this.textBox.Text; }
            set { this.textBox.Text = value; }
        }

        /// <summary>
        /// The grey hint shown while the box is empty.
        /// </summary>
        public string BackGroundText { get { return this.hint.Text; } set { this.hint.Text = value; } }

        public Image Img
        {
            get { return this.picture.Image; }
            set { this.picture.Image = value; this.picture.Visible = value != null; }
        }
    }
}
