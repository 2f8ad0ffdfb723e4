namespace LANRONOR
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A button made of a picture and a text beside it, both drawn by the control itself, so a
    /// click on either raises the control's own MouseClick. ucMergeLogin, ucProduct and
    /// ucNavigation are the same control under the names the main window gives them.
    /// </summary>
    public class ucMerge : UserControl
    {
        private Image buttonImage;
        private string buttonText = string.Empty;
        private Font buttonFont;
        private Color lableForeColor = Color.Black;

        public ucMerge()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        public Image ButtonImage { get { return this.buttonImage; } set { this.buttonImage = value; this.Invalidate(); } }

        public string ButtonText { get { return this.buttonText; } set { this.buttonText = value ?? string.Empty; this.Invalidate(); } }

        public Font ButtonFont { get { return this.buttonFont ?? this.Font; } set { this.buttonFont = value; this.Invalidate(); } }

        public Color LableForeColor { get { return this.lableForeColor; } set { this.lableForeColor = value; this.Invalidate(); } }

        /// <summary>
        /// Draws the picture (shrunk to the height if needed) and the text after it, the pair
        /// centred when it fits.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Size image = Size.Empty;
            if (this.buttonImage != null)
            {
                image = this.buttonImage.Size;
                if (image.Height > this.Height)
                {
                    image = new Size(image.Width * this.Height / image.Height, this.Height);
                }
            }
            Size text = TextRenderer.MeasureText(e.Graphics, this.buttonText, this.ButtonFont);
            int gap = image.Width > 0 && this.buttonText.Length > 0 ? 2 : 0;
            int x = Math.Max(0, (this.Width - image.Width - gap - text.Width) / 2);
            if (this.buttonImage != null)
            {
                e.Graphics.DrawImage(this.buttonImage, new Rectangle(x, (this.Height - image.Height) / 2, image.Width, image.Height));
            }
            Rectangle textBounds = new Rectangle(x + image.Width + gap, 0, Math.Max(0, this.Width - x - image.Width - gap), this.Height);
            TextRenderer.DrawText(e.Graphics, this.buttonText, this.ButtonFont, textBounds, this.lableForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
        }
    }
}
