/*
 * Asks the user whether to open or save a mail attachment already stored at LocalPath. Callers set
 * LocalPath, AttachmentName, From and Logger before showing the form, and the Load handler fills
 * in every visible text from the translation resources. Open starts the file with its associated
 * program and falls back to the save dialog if that fails. Save copies the file to a place the
 * user picks. Each path ends with DialogResult OK on success or Cancel otherwise.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;

using Custom.Controls.Resources;

using NLog;

namespace Custom.Controls
{
    public partial class frmOpenOrSaveAttachment : Form
    {
        #region Properties
        public string LocalPath { get; set; }

        public string AttachmentName { get; set; }

        public string From { get; set; }

        public Logger Logger { get; set; }
        #endregion

        #region Constructors
        public frmOpenOrSaveAttachment()
        {
            InitializeComponent();
        }
        #endregion

        #region Form
        private void SetFormText()
        {
            Text = Translation.frmAttachment_Title;
            // Builds two lines: the from label and From, then the attachment label and
            // AttachmentName; null values format as empty text.
            tbAttachment.Text = string.Format("{0} {1}\r\n{2} {3}",
                                             Translation.frmAttachment_From, From,
                                             Translation.frmAttachment_lblAttachment, AttachmentName);
            tbQuestion.Text = Translation.frmAttachment_Question;
            btnOpen.Text = Translation.frmAttachment_btnOpen;
            btnSave.Text = Translation.frmAttachment_btnSave;
            btnCancel.Text = Translation.frmAttachment_btnCancel;
        }
        #endregion

        /// <summary>
        /// Starts in the user's Personal folder with the local file's name as the default, and
        /// overwrites an existing target. Returns true only when the user confirms and the copy
        /// succeeds; a cancelled dialog returns false, and a copy error is logged and also returns
        /// false.
        /// </summary>
        private bool ShowSaveFileDialog()
        {
            FileInfo fi = new FileInfo(LocalPath);

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            dlg.Filter = "All Files (*.*)|*.*";
            dlg.FilterIndex = 1;
            dlg.FileName = fi.Name;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    File.Copy(fi.FullName, dlg.FileName, true);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    return false;
                }
                return true;
            }
            return false;
        }

        private void CloseOk()
        {
            // Setting DialogResult ends a modal dialog; Close also closes the form when it was
            // shown non-modally.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void CloseCancel()
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }


        private void frmOpenOrSaveAttachment_Load(object sender, EventArgs e)
        {
            SetFormText();
        }

        #region Button Events
        private void btnOpen_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the file through the shell with its associated program; any failure, such
                // as a missing association, switches to offering a save instead.
                Process.Start(LocalPath);
            }
            catch (Exception)
            {
                if (ShowSaveFileDialog())
                    CloseOk();
                else
                    CloseCancel();
                return;
            }

            CloseOk();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Reports OK only when the file was actually copied; a cancelled dialog or a failed
            // copy reports Cancel.
            if (ShowSaveFileDialog())
            {
                CloseOk();
                return;
            }

            CloseCancel();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            CloseCancel();
        }
        #endregion
    }
}
