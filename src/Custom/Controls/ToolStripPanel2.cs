/*
 * Hosts a plain Panel inside a tool strip and hands it back through Panel.
 */
using System.Windows.Forms;

namespace Custom.Controls
{
    public class ToolStripPanel2 : ToolStripControlHost
    {
        public ToolStripPanel2()
            : base(new Panel())
        {
        }

        public Panel Panel
        {
            get { return Control as Panel; }
        }
    }
}
