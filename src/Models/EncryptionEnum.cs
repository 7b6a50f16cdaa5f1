/*
 * Enums for the encryption kind and the resolution state of a recipient.
 */
using System.Windows.Controls;

using System.Windows;


namespace Models
{
	public enum EncryptionType { None, Websafe, TLS, DANE, Emig, PGP, SMIME };
	public enum EncryptionMode { Unresolved, UnresolvedError, Secure, Insecure };
}
