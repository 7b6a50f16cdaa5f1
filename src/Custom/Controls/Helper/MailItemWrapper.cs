/*
 * Carries a year and mail id set by the constructor, and exposes an Outlook mail item reference
 * and an untyped object reference through get-only properties; both backing fields start as null.
 */
namespace Custom.Controls.Helper
{
    public class MailItemWrapper
    {
        private Microsoft.Office.Interop.Outlook._MailItem m_item = null;
        private object _item = null;

        public int Year;

        public string MailId;
        
        public MailItemWrapper(int year, string mail_id)
        {
            Year = year;
            MailId = mail_id;
        }

        public object DynItem
        {
            get { return _item; }
        }

        public Microsoft.Office.Interop.Outlook._MailItem Item
        {
            get { return m_item; }
        }        
    }
}
