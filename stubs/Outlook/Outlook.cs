// Stand-in for Outlook's interop assembly Microsoft.Office.Interop.Outlook. Outlook is a host
// program that can't be had here; this holds only the members the library calls, so that its code
// builds and runs without Outlook.
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    public interface _MailItem
    {
    }

    /// <summary>Reads and sets a recipient's MAPI properties by their DASL names.</summary>
    public class PropertyAccessor
    {
        private readonly Dictionary<string, string> _properties = new Dictionary<string, string>();

        /// <summary>Fails for a property that was never set, as Outlook does.</summary>
        public string GetProperty(string schemaName)
        {
            string value;
            if (!_properties.TryGetValue(schemaName, out value))
                throw new COMException("The property \"" + schemaName + "\" is unknown or cannot be found.", unchecked((int)0x8004010F));
            return value;
        }

        public void SetProperty(string schemaName, string value)
        {
            _properties[schemaName] = value;
        }
    }

    public class Recipient
    {
        public PropertyAccessor PropertyAccessor { get; } = new PropertyAccessor();
    }

    public class Recipients : List<Recipient>
    {
    }
}
