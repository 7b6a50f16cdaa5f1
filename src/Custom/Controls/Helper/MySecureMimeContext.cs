/*
 * Gives MimeKit's default S/MIME context a certificate store kept in an SQLite file. The file is
 * either at a fixed path under the user's local application data folder or at a path the caller
 * passes. Both constructors open the database before the base constructor runs.
 */
using MimeKit.Cryptography;
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace Custom.Controls.Helper
{
    public class MySecureMimeContext : DefaultSecureMimeContext
    {
        public MySecureMimeContext()
            : base(OpenDatabase(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Vellarel", "Outlook Add-In", "certdb.sqlite")))
        {
        }

        public MySecureMimeContext(string sqlitePath)
            : base(OpenDatabase(sqlitePath))
        {
        }

        static IX509CertificateDatabase OpenDatabase(string fileName)
        {
            var csb = new SQLiteConnectionStringBuilder();
            csb.DateTimeFormat = SQLiteDateFormats.Ticks;
            csb.DataSource = fileName;

            // A missing file is created empty first; an existing one is reused as is.
            if (!File.Exists(fileName))
                SQLiteConnection.CreateFile(fileName);

            var cnn = new SQLiteConnection(csb.ConnectionString);
            cnn.Open();

            // Note: the password is required to password-protect the exported certificates. It is
            // the setting CertificateStorePassword of the add-in's configuration.
            return new SqliteCertificateDatabase(cnn, Properties.Settings.Default.CertificateStorePassword);
        }

    }
}
