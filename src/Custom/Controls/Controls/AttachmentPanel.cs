using System.Drawing;
using System.Windows.Forms;

namespace Custom.Controls.Controls
{
    /// <summary>
    /// Shows one attachment as a 16x16 icon with its filename as a clickable link to the right.
    /// </summary>
    public class AttachmentPanel : Panel
    {
        /// <summary>
        /// Creates the attachment panel, containing the icon with the clickable filename next to it.
        /// </summary>
        /// <param name="filename">The filename of the attachment.</param>
        /// <param name="bitmap">The image object to display next to the filename.</param>
        public AttachmentPanel(string filename, Bitmap bitmap)
        {
            AttachmentLabel = CreateAttachmentLabel(filename);
            AttachmentPictureBox = CreateAttachmentPictureBox(bitmap);

            // Make sure that the panel is 16 pixels wider than the size needed for the string itself, as the picture will be added left
            Size size = TextRenderer.MeasureText(filename, AttachmentLabel.Font);

            AttachmentLabel.Width = size.Width;
            AttachmentPictureBox.Height = 16;
            AttachmentPictureBox.Width = 16;

            // Both children dock Left, and the control added last is docked outermost, so the
            // picture box ends up left of the label.
            Controls.Add(AttachmentLabel);
            Controls.Add(AttachmentPictureBox);
            BorderStyle = BorderStyle.None;
            Height = 16;
            // The icon is square, so its width equals the panel height. For example, a filename 84
            // px wide gives a panel 100 px wide.
            Width = size.Width + Height;
        }

        private static LinkLabel CreateAttachmentLabel(string filename)
        {
            return new LinkLabel
            {
                Text = filename,
                AutoSize = false,
                Dock = DockStyle.Left
            };
        }

        private static PictureBox CreateAttachmentPictureBox(Bitmap bitmap)
        {
            return new PictureBox
            {
                Image = bitmap,
                SizeMode = PictureBoxSizeMode.StretchImage,
                AutoSize = true,
                Dock = DockStyle.Left
            };
        }

        public LinkLabel AttachmentLabel { get; set; }

        public PictureBox AttachmentPictureBox { get; set; }
    }
}
