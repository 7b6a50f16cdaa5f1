using System;
using System.Configuration;
using System.Data.SQLite;
using System.IO;
using Custom.Controls.Helper;
using Microsoft.Office.Interop.Outlook;
using MimeKit;
using MimeKit.Cryptography;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Xunit;

namespace Custom.Tests
{
    public class HelperTests
    {
        [Fact]
        public void SmtpAddressIsReadOrEmpty()
        {
            var recipient = new Recipient();
            Assert.Equal(string.Empty, OutlookHelper.GetSmtpAddress(recipient));

            recipient.PropertyAccessor.SetProperty("http://schemas.microsoft.com/mapi/proptag/0x39FE001E", "alice@example.com");
            Assert.Equal("alice@example.com", OutlookHelper.GetSmtpAddress(recipient));
        }

        [Fact]
        public void CertificateStoreIsCreatedAndSharedThroughItsFile()
        {
            // A fresh GUID name keeps runs from sharing a store, and the finally block deletes the
            // file.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sqlite");
            // The store's password is a setting of the add-in's configuration.
            var settings = (ApplicationSettingsBase)typeof(MySecureMimeContext).Assembly.GetType("Custom.Controls.Properties.Settings").GetProperty("Default").GetValue(null);
            // All stores below are opened after this assignment, so the first two contexts use
            // this password.
            settings["CertificateStorePassword"] = "store secret of the tests";
            try
            {
                using (var ctx = new MySecureMimeContext(path))
                {
                    Assert.True(File.Exists(path));
                    X509Certificate certificate;
                    using (var pkcs12 = CreatePkcs12("alice@example.com", "secret", out certificate))
                    {
                        // A self-signed certificate signs only once it is trusted.
                        ctx.Import(certificate, true);
                        // The PKCS#12 stream carries the private key and is opened with the
                        // password that CreatePkcs12 saved it under.
                        ctx.Import(pkcs12, "secret");
                    }
                }

                var alice = new MailboxAddress("Alice", "alice@example.com");
                // A second context on the same path can only sign if the first one wrote the key
                // into the file.
                using (var ctx = new MySecureMimeContext(path))
                {
                    var signed = ApplicationPkcs7Mime.Sign(ctx, alice, DigestAlgorithm.Sha256, new TextPart("plain") { Text = "signed" });
                    Assert.Equal(SecureMimeType.SignedData, signed.SecureMimeType);

                    // The round trip needs both Alice's certificate, to encrypt, and her private
                    // key, to decrypt, from the store.
                    var encrypted = ApplicationPkcs7Mime.Encrypt(ctx, new[] { alice }, new TextPart("plain") { Text = "hello" });
                    var decrypted = (TextPart)encrypted.Decrypt(ctx);
                    Assert.Equal("hello", decrypted.Text);
                }

                // The private keys are protected with the configured password, not a fixed one.
                using (var cnn = new SQLiteConnection("Data Source=" + path + ";DateTimeFormat=Ticks"))
                {
                    cnn.Open();
                    // This context's password differs from the configured one, so it cannot unlock
                    // the stored keys and signing throws; the exact exception type is left open.
                    using (var ctx = new DefaultSecureMimeContext(new SqliteCertificateDatabase(cnn, "password")))
                        Assert.ThrowsAny<Exception>(() => ApplicationPkcs7Mime.Sign(ctx, alice, DigestAlgorithm.Sha256, new TextPart("plain") { Text = "signed" }));
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        private static Stream CreatePkcs12(string address, string password, out X509Certificate certificate)
        {
            // Makes a 2048-bit RSA key pair. The certificate's validity starts a day back so that
            // a small clock difference cannot leave it not yet valid, and it ends 30 days ahead.
            var random = new SecureRandom();
            var keys = new RsaKeyPairGenerator();
            keys.Init(new KeyGenerationParameters(random, 2048));
            AsymmetricCipherKeyPair pair = keys.GenerateKeyPair();

            var name = new X509Name("CN=Test, E=" + address);
            var generator = new X509V3CertificateGenerator();
            generator.SetSerialNumber(BigInteger.ProbablePrime(64, random));
            generator.SetIssuerDN(name);
            generator.SetSubjectDN(name);
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(DateTime.UtcNow.AddDays(30));
            generator.SetPublicKey(pair.Public);
            // The address also goes in as an RFC 822 alternative name, next to the E field of the
            // subject.
            generator.AddExtension(X509Extensions.SubjectAlternativeName, false, new GeneralNames(new GeneralName(GeneralName.Rfc822Name, address)));
            // The critical key usage allows signing and key encipherment, which the sign and
            // encrypt steps use, and certificate signing for a self-signed issuer.
            generator.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(KeyUsage.DigitalSignature | KeyUsage.KeyEncipherment | KeyUsage.KeyCertSign));
            certificate = generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", pair.Private, random));

            var store = new Pkcs12StoreBuilder().Build();
            // One key entry named test holds the private key with a one-certificate chain.
            store.SetKeyEntry("test", new AsymmetricKeyEntry(pair.Private), new[] { new X509CertificateEntry(certificate) });
            var stream = new MemoryStream();
            store.Save(stream, password.ToCharArray(), random);
            // Rewinds the stream so that the import reads the store from its first byte.
            stream.Position = 0;
            return stream;
        }
    }
}
