/*
 * Exercises the Models types: Body's pin-mode flags and header text, Phone's display text, and
 * EncryptionType's friendly names. Each value is compared with a fixed expected string or flag.
 * Undefined enum values cast from integers are included and give empty strings.
 */
using System.Collections.Generic;
using Models;
using Xunit;

namespace Custom.Tests
{
    public class ModelsTests
    {
        [Fact]
        public void SettingAFlagMovesPinModeAndRewritesBothFlags()
        {
            // Body is built in SMS mode, so IsSmsChecked is already true before any setter runs.
            var body = new Body(WebsafePinMode.SMS);
            var changed = new List<string>();
            // Records each PropertyChanged name so the number and order of notifications can be
            // checked after the two flag setters.
            body.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            Assert.True(body.IsSmsChecked);

            body.IsEmailChecked = true;
            Assert.Equal(WebsafePinMode.Email, body.PinMode);
            Assert.True(body.IsEmailChecked);
            Assert.False(body.IsSmsChecked);

            body.IsSmsChecked = true;
            Assert.Equal(WebsafePinMode.SMS, body.PinMode);
            Assert.False(body.IsEmailChecked);
            Assert.True(body.IsSmsChecked);
            // The list holds exactly two names, one per setter call, so neither the flag that
            // flips off nor PinMode raises its own notification in these steps.
            Assert.Equal(new[] { "IsEmailChecked", "IsSmsChecked" }, changed);

            // Setting PinMode directly to None clears both flags, so the flags follow PinMode and
            // not a separate stored value.
            body.PinMode = WebsafePinMode.None;
            Assert.False(body.IsEmailChecked);
            Assert.False(body.IsSmsChecked);
        }

        [Fact]
        public void VisibilitySetsAndClearsTheHeaderText()
        {
            var body = new Body();
            // A Body from the parameterless constructor starts with an empty header until
            // Visibility is set to true.
            Assert.Equal(string.Empty, body.GbWebsafeHeader);
            body.Visibility = true;
            Assert.Equal("Websafe Einstellungen", body.GbWebsafeHeader);
            body.Visibility = false;
            Assert.Equal(string.Empty, body.GbWebsafeHeader);
        }

        [Fact]
        public void PhoneShowsItsKind()
        {
            Assert.Equal("123", new Phone("123", PhoneType.None).NumberAndType);
            Assert.Equal("123 (Privat)", new Phone("123", PhoneType.Private).NumberAndType);
            Assert.Equal("123 (Geschäftlich)", new Phone("123", PhoneType.Business).NumberAndType);
            // An undefined PhoneType such as 7 gives an empty string, not the bare number that
            // None gives.
            Assert.Equal(string.Empty, new Phone("123", (PhoneType)7).NumberAndType);
        }

        [Fact]
        public void EncryptionTypesHaveFriendlyNames()
        {
            Assert.Equal("No Encryption", EncryptionType.None.ToFriendlyString());
            Assert.Equal("Websafe", EncryptionType.Websafe.ToFriendlyString());
            Assert.Equal("TLS", EncryptionType.TLS.ToFriendlyString());
            Assert.Equal("DANE", EncryptionType.DANE.ToFriendlyString());
            Assert.Equal("Email Made In Germany (EmiG)", EncryptionType.Emig.ToFriendlyString());
            Assert.Equal("PGP", EncryptionType.PGP.ToFriendlyString());
            Assert.Equal("S/MIME", EncryptionType.SMIME.ToFriendlyString());
            // 99 is not a defined member, so ToFriendlyString falls back to an empty string.
            Assert.Equal(string.Empty, ((EncryptionType)99).ToFriendlyString());
        }
    }
}
