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
    }
}
