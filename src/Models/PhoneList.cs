/*
 * Models the phone numbers offered in Body's phone list, each with a PhoneType that picks the
 * label suffix in NumberAndType. PhoneList is a plain List<Phone> that every new instance fills
 * with the same three entries, so each Body starts with identical choices.
 */
using System;
using System.Collections.Generic;

namespace Models
{
    public class Phone
    {
        private string _number;
        private PhoneType _type;

        public Phone(string number, PhoneType type)
        {
            _number = number;
            Type = type;
        }

        public string Number
        {
            get
            {
                return _number;
            }
            set
            {
                _number = value;
            }
        }

        public PhoneType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
                switch (_type)
                {
                    case PhoneType.None:
                        break;
                    case PhoneType.Private:
                        break;
                    case PhoneType.Business:
                        break;
                }
            }
        }

        public string NumberAndType
        {
            get
            {
                // A Business entry, for example, yields the number followed by (Geschäftlich); a
                // None entry returns Number unchanged, and a type with no case returns an empty
                // string.
                switch (Type)
                {
                    case PhoneType.None:
                        return Number;
                    case PhoneType.Private:
                        return string.Format("{0} ({1})", Number, "Privat");
                    case PhoneType.Business:
                        return string.Format("{0} ({1})", Number, "Geschäftlich");
                    default:
                        return string.Empty;
                }
            }
        }
    }

    public class PhoneList : List<Phone>
    {
        public PhoneList()
        {
            // Insertion order is display order; the last entry has PhoneType.None, so its text
            // appears without a suffix.
            Add(new Phone("+49 555 010 203-04", PhoneType.Business));
            Add(new Phone("+49 1500 000 00 00", PhoneType.Private));
            Add(new Phone("Add new number ...", PhoneType.None));
        }
    }
}
