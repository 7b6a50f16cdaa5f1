/*
 * Checks three Windows Forms controls by putting each on a form and reading back its layout and
 * texts. AttachmentPanel must place a 16-pixel icon at the far left, with the link starting right
 * after it, and size itself to the measured name. ToolStripPanel2 must give its Panel the hosting
 * ToolStrip as parent. frmOpenOrSaveAttachment must build German texts from From and
 * AttachmentName, and its cancel button must close and dispose it.
 */
using System.Drawing;
using System.Windows.Forms;
using Custom.Controls;
using Custom.Controls.Controls;
using Xunit;

namespace Custom.Tests
{
    public class ControlsTests
    {
        [Fact]
        public void AttachmentPanelShowsTheIconLeftOfTheLink()
        {
            using (var form = new Form())
            using (var icon = new Bitmap(16, 16))
            {
                var panel = new AttachmentPanel("report.pdf", icon);
                form.Controls.Add(panel);
                form.Show();

                // The expected width is the name's width in the link's own font plus the 16-pixel
                // icon. A name measuring 60 pixels, for example, gives a panel 76 wide, while the
                // height follows the icon.
                int nameWidth = TextRenderer.MeasureText("report.pdf", panel.AttachmentLabel.Font).Width;
                Assert.Equal(nameWidth + 16, panel.Width);
                Assert.Equal(16, panel.Height);
                Assert.Equal("report.pdf", panel.AttachmentLabel.Text);
                Assert.Same(icon, panel.AttachmentPictureBox.Image);
                Assert.Equal(0, panel.AttachmentPictureBox.Left);
                Assert.Equal(16, panel.AttachmentLabel.Left);
            }
        }

        [Fact]
        public void ToolStripPanel2HostsAPanelInTheStrip()
        {
            using (var form = new Form())
            {
                var strip = new ToolStrip();
                var host = new ToolStripPanel2();
                strip.Items.Add(host);
                form.Controls.Add(strip);
                form.Show();

                Assert.IsType<Panel>(host.Panel);
                Assert.Same(strip, host.Panel.Parent);
            }
        }
    
        [Fact]
        public void AttachmentDialogShowsItsTextsAndCancelCloses()
        {
            // No using block here, because the cancel click is expected to dispose the dialog,
            // which the last assert checks.
            var dialog = new frmOpenOrSaveAttachment { LocalPath = "report.pdf", AttachmentName = "report.pdf", From = "bob@example.com" };
            dialog.Show();

            Assert.Equal("Anhang öffnen / speichern", dialog.Text);
            // The sender line and the attachment line are joined by a CRLF line break.
            Assert.Equal("Absender: bob@example.com\r\nAnhang: report.pdf", dialog.Controls["tbAttachment"].Text);
            Assert.StartsWith("Willst du die Datei öffnen?", dialog.Controls["tbQuestion"].Text);
            Assert.Equal("Öffnen", dialog.Controls["btnOpen"].Text);
            Assert.Equal("Speichern", dialog.Controls["btnSave"].Text);
            Assert.Equal("Abbrechen", dialog.Controls["btnCancel"].Text);

            ((Button)dialog.Controls["btnCancel"]).PerformClick();
            Assert.Equal(DialogResult.Cancel, dialog.DialogResult);
            // A form opened with Show is disposed when it closes, so this shows that the cancel
            // click closed the dialog and did more than just set DialogResult.
            Assert.True(dialog.IsDisposed);
        }
    }
}
