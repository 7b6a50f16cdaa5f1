/*
 * Maps each EncryptionType to the label shown to users, such as the Secure tooltip line in Header;
 * a value with no case, for example a number cast to the enum, yields an empty string.
 */
namespace Models
{
    public static class EncryptionTypeExt
    {
        public static string ToFriendlyString(this EncryptionType type)
        {
            switch (type)
            {
                case EncryptionType.None:
                    return "No Encryption";
                case EncryptionType.Websafe:
                    return "Websafe";
                case EncryptionType.TLS:
                    return "TLS";
                case EncryptionType.DANE:
                    return "DANE";
                case EncryptionType.Emig:
                    return "Email Made In Germany (EmiG)";
                case EncryptionType.PGP:
                    return "PGP";
                case EncryptionType.SMIME:
                    return "S/MIME";
                default:
                    return string.Empty;
            }
        }
    }
}
