/*
 * Wraps a single text box filling the control and passes OutText and IsReadOnly straight through
 * to it, so the box holds the only copy of that state.
 */
namespace LANRONOR
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The output-folder box: shows OutText, read-only when IsReadOnly; greyed while disabled.
    /// </summary>
    public class ucAddress : UserControl
    {
        private readonly TextBox textBox = new TextBox();

        public ucAddress()
        {
            this.textBox.Dock = DockStyle.Fill;
            this.textBox.BackColor = SystemColors.Window;
            this.Controls.Add(this.textBox);
        }

        public string OutText { get { return this.textBox.Text; } set { this.textBox.Text = value; } }

        public bool IsReadOnly { get { return this.textBox.ReadOnly; } set { this.textBox.ReadOnly = value; } }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Disabled shows the control colour; enabled restores the window colour set in the
            // constructor.
            this.textBox.BackColor = this.Enabled ? SystemColors.Window : SystemColors.Control;
        }
    }
}
