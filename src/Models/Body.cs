/*
 * Holds the state behind a Websafe settings panel: a header text, two labelled choices for where a
 * PIN goes, a phone list, and the chosen WebsafePinMode. PinMode is the single source for the two
 * check flags: setting it rewrites both flags, and setting either flag routes back through
 * PinMode. GbWebsafeHeader and the two flags raise PropertyChanged through ModelBase when they
 * change, while PinMode raises none itself. Visibility is write-only and only switches the header
 * text.
 */
namespace Models
{
    public class Body : ModelBase
    {
        private bool _isEmailChecked;
        private bool _isSmsChecked;
        private WebsafePinMode _pinMode;
        private string _gbWebsafeHeader;

        public Body() 
        {
            GbWebsafeHeader = string.Empty;
            RbEmailText = "Pin per Email an Versender";
            RbSmsText = "Pin per SMS an Empfänger";
            PhoneList = new PhoneList();
        }

        /// <summary>
        /// Runs the parameterless constructor first, so the labels and PhoneList exist before the
        /// mode sets the flags.
        /// </summary>
        public Body(WebsafePinMode mode) : this()
        {
            PinMode = mode;
        }

        public string GbWebsafeHeader
        {
            get
            {
                return _gbWebsafeHeader;
            }
            set
            {
                if (_gbWebsafeHeader == value)
                {
                    return;
                }

                _gbWebsafeHeader = value;
                OnPropertyChanged("GbWebsafeHeader");
            }
        }

        public string RbEmailText {get; set;}

        public string RbSmsText {get; set;}

        public PhoneList PhoneList {get; set;}

        public WebsafePinMode PinMode
        {
            get
            {
                return _pinMode;
            }
            set
            {
                // Only a real change rewrites the flags; for example, moving from SMS to Email
                // leaves _isEmailChecked true and _isSmsChecked false. A value outside the three
                // cases stores the mode but keeps the old flags.
                if (_pinMode != value)
                {
                    _pinMode = value;
                    switch (value)
                    {
                        case WebsafePinMode.Email:
                            _isEmailChecked = true;
                            _isSmsChecked = false;
                            break;
                        case WebsafePinMode.SMS:
                            _isEmailChecked = false;
                            _isSmsChecked = true;
                            break;
                        case WebsafePinMode.None:
                            _isEmailChecked = false;
                            _isSmsChecked= false;
                            break;
                    }
                }
            }    
        }

        public bool IsEmailChecked
        {
            get
            {
                return _isEmailChecked;
            }
            set
            {
                if(_isEmailChecked != value)
                {
                    _isEmailChecked = value;
                    // Moving PinMode to Email after storing the flag clears _isSmsChecked in the
                    // field directly when the mode was SMS, so no IsSmsChecked notification
                    // follows from here.
                    PinMode = WebsafePinMode.Email;
                    OnPropertyChanged("IsEmailChecked");
                }
            }
        }
        public bool IsSmsChecked
        {
            get
            {
                return _isSmsChecked;
            }
            set
            {
                if (_isSmsChecked != value)
                {
                    _isSmsChecked = value;
                    PinMode = WebsafePinMode.SMS;
                    OnPropertyChanged("IsSmsChecked");
                }
            }
        }
        /// <summary>
        /// Write-only: true puts the title into GbWebsafeHeader and false clears it, and that
        /// setter raises a change only when the text differs.
        /// </summary>
        public bool Visibility
        {
            set
            {
                if (value)
                {
                    GbWebsafeHeader = "Websafe Einstellungen";
                }
                else
                {
                    GbWebsafeHeader = string.Empty;
                }
            }
        }
    }
}
