using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANRONOR
{
    /// <summary>
    /// Base of the small dialogs: a fixed window with a message at the top, optional input fields
    /// and a row of buttons at the bottom right.
    /// </summary>
    public class TipsForm : Form
    {
        // One font for all dialogs: Mono's finalizer of an undisposed dialog's owned MessageBox lays
        // the dialog out again, which fails on a font finalized with the dialog.
        private static readonly Font DialogFont = new Font("微软雅黑", 9F);
        protected readonly Label lblMessage;
        private int buttonLeft;
        private Control focused;

        public TipsForm(string title, string message, int height = 150)
        {
            Text = title;
            Font = DialogFont;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(400, height);
            buttonLeft = ClientSize.Width - 15;
            lblMessage = new Label { Text = message, Location = new Point(20, 20), Size = new Size(360, height - 75) };
            Controls.Add(lblMessage);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            focused?.Focus();
        }

        // Esc closes as Cancel also a dialog that has no Cancel button.
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape && CancelButton == null)
            {
                DialogResult = DialogResult.Cancel;
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Adds a button left of the ones already added. A result other than None closes the dialog
        /// with it once click has run. The first button that is not Cancel answers Enter, the Cancel
        /// one Esc; it has the focus unless a field was added before.
        /// </summary>
        protected Button AddButton(string text, DialogResult result, EventHandler click = null)
        {
            Button button = new Button { Text = text, DialogResult = result, Size = new Size(90, 30) };
            buttonLeft -= button.Width;
            button.Location = new Point(buttonLeft, ClientSize.Height - 45);
            buttonLeft -= 10;
            if (click != null)
            {
                button.Click += click;
            }
            if (result == DialogResult.Cancel)
            {
                CancelButton = button;
            }
            else if (AcceptButton == null)
            {
                AcceptButton = button;
                if (focused == null)
                {
                    focused = button;
                }
            }
            Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Adds a labelled text box at height y.
        /// </summary>
        protected TextBox AddField(string label, int y, bool password = false)
        {
            lblMessage.Height = Math.Min(lblMessage.Height, y - 25);
            Controls.Add(new Label { Text = label, Location = new Point(20, y + 3), AutoSize = true });
            TextBox box = new TextBox { Location = new Point(80, y), Width = 300 };
            if (password)
            {
                box.PasswordChar = '*';
            }
            Controls.Add(box);
            if (focused == null)
            {
                focused = box;
            }
            return box;
        }
    }
}
