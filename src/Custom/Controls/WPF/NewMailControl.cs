/*
 * Wraps the WPF NewMailControlWpf in a Windows Forms user control so Forms code can host it, and
 * forwards address-list calls to it unchanged.
 */
using System.Windows.Forms;

using Outlook = Microsoft.Office.Interop.Outlook;

namespace Custom.Controls.WPF
{
    public partial class NewMailControl : UserControl
    {
        #region WfH
        private System.Windows.Forms.Integration.ElementHost eh;
        private NewMailControlWpf uc;
        #endregion

        #region Constructors
        public NewMailControl()
        {
            InitializeComponent();

            // The WPF control lives inside an ElementHost docked to fill, so it resizes with this
            // control.
            uc = new NewMailControlWpf();
            eh = new System.Windows.Forms.Integration.ElementHost();
            eh.Child = uc;
            eh.Dock = DockStyle.Fill;
            Controls.Add(eh);
        }
        #endregion

        /// <summary>
        /// Passes the Outlook recipients straight to the hosted WPF control and does no work of its
        /// own.
        /// </summary>
        public void UpdateAddressList(Outlook.Recipients recipients)
        {
            uc.UpdateAddressList(recipients);
        }

        public void ClearAddressList()
        {
            uc.ClearAddressList();
        }
    }
}
