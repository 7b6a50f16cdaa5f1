/*
 * Holds one mail header row for display: images for direction and attachment marker, date, sender,
 * recipients, subject, size, mail id and attachment names.
 */
using System;
using System.Drawing;

using MimeKit;

namespace Custom.Controls
{
    public class MailHeaderGridItem
    {
        public Image Direction { get; set; }
        public DateTime Date { get; set; }
        public string From { get; set; }
        public string Subject { get; set; }
        public Image Attachment { get; set; }
        public int Size { get; set; }
        public string MailId { get; set; }
        public string Attachments { get; set; }
        public string To { get; set; }
        /// <summary>
        /// Internal, so only this assembly sees it, and kept as a MimeKit address list rather than
        /// a string like To.
        /// </summary>
        internal InternetAddressList Cc { get; set; }
    }
}
