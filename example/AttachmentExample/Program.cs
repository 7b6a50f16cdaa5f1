using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Custom.Controls;
using Custom.Controls.Controls;
using NLog;

namespace AttachmentExample
{
    /// <summary>
    /// What an add-in does with these controls: a ToolStrip holding a ToolStripPanel2 whose Panel
    /// shows the file given on the command line as an AttachmentPanel; its link opens
    /// frmOpenOrSaveAttachment for that file. Start: mono AttachmentExample.exe FILE [SENDER]
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            if (args.Length < 1 || !File.Exists(args[0]))
            {
                Console.Error.WriteLine("usage: AttachmentExample.exe FILE [SENDER]");
                Environment.Exit(2);
            }

            string path = Path.GetFullPath(args[0]);
            string name = Path.GetFileName(path);
            Application.EnableVisualStyles();

            var form = new Form { Text = "Attachment example", Width = 480, Height = 200 };
            var attachment = new AttachmentPanel(name, new Bitmap(Icon.ExtractAssociatedIcon(path).ToBitmap(), 16, 16));
            attachment.AttachmentLabel.LinkClicked += (sender, e) =>
            {
                using (var dialog = new frmOpenOrSaveAttachment
                {
                    LocalPath = path,
                    AttachmentName = name,
                    From = args.Length > 1 ? args[1] : "sender@mail.example",
                    Logger = LogManager.GetCurrentClassLogger()
                })
                {
                    dialog.ShowDialog(form);
                }
            };

            var host = new ToolStripPanel2 { AutoSize = false, Size = attachment.Size };
            host.Panel.Controls.Add(attachment);
            // AttachmentPanel sized its link for the default font, so the strip keeps that font.
            var strip = new ToolStrip { Font = form.Font };
            strip.Items.Add(host);
            form.Controls.Add(strip);
            Application.Run(form);
        }
    }
}
