/*
 * Reads MAPI properties of Outlook recipients by DASL name through their property accessor,
 * turning any failure of the read into an empty string instead of an exception.
 */
using Microsoft.Office.Interop.Outlook;
using System;

namespace Custom.Controls.Helper
{
    public static class OutlookHelper
    {
        /// <summary>
        /// DASL name of the recipient's SMTP address property, read by GetSmtpAddress.
        /// </summary>
        private static string PR_SMTP_ADDRESS = @"http://schemas.microsoft.com/mapi/proptag/0x39FE001E";
  
        public static string GetSmtpAddress(Recipient rcpt)
        {
            return GetRecipientProperty(PR_SMTP_ADDRESS, rcpt);
        }

        public static string GetRecipientProperty(string DASL, Recipient rcpt)
        {
            return GetProperty(DASL, rcpt.PropertyAccessor);
        }

        public static string GetProperty(string DASL, PropertyAccessor pa)
        {
            try
            {
                return pa.GetProperty(DASL);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
