/*
 * Enums for a phone category and a Websafe PIN delivery channel.
 */
using System.Windows;
using System.Windows.Controls;

namespace Models
{
	public enum PhoneType {None,Private, Business}
	public enum WebsafePinMode { None, Email, SMS };
}
