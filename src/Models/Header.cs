/*
 * Backs the encryption status shown for one address: a text, a status icon and a two-line tooltip.
 * EncryptionMode drives the rest: each change rewrites the tooltip lines and asks ResourceHandler
 * for the matching icon, and those setters raise PropertyChanged through ModelBase. The Secure
 * tooltip reads EncryptionType, so callers set the type before the mode, as Reciever does.
 * EncryptionMode raises no notification of its own, so listeners see its changes through the
 * tooltip and Picture updates.
 */
using System.Windows.Media;

namespace Models
{
    public class Header : ModelBase
    {

        private ImageSource _picture;
        private EncryptionMode _encryptionMode;
        private EncryptionType _encryptionType;
        private string _tooltipHeadline;
        private string _tooltipTextline;

        public Header()
        {
            TooltipHeadline = "Bitte warten... ";
            TooltipTextline = "Der Verschlüsselungsstatus dieser Email Addresse wird gerade geprüft.";
            EncryptionType = EncryptionType.None;
            EncryptionMode = EncryptionMode.Unresolved;
            // If the field already held Unresolved, the mode setter above returned early and
            // loaded no icon, so this fills Picture for the current mode.
            if (Picture == null)
            {
                Picture = ResourceHandler.GetEncryptionImage(_encryptionMode);
            }
        }

        public Header(EncryptionMode mode) : this()
        {
            EncryptionMode = mode;
        }

        /// <summary>
        /// Chains through Header(mode) to this(), so the text is set last and does not affect the
        /// tooltip.
        /// </summary>
        public Header(string text, EncryptionMode mode) : this (mode)
        {
            Text = text;
        }


        public string Text { get; set; }

        public EncryptionMode EncryptionMode
        {
            get
            {
                return _encryptionMode;
            }
            set
            {
                // Setting the same mode again is ignored, so the tooltip and icon are not
                // recomputed even if EncryptionType changed in the meantime.
                if (_encryptionMode == value)
                {
                    return;
                }

                _encryptionMode = value;



                switch (EncryptionMode)
                {
                    case EncryptionMode.Unresolved:
                        TooltipHeadline = "Bitte warten... ";
                        TooltipTextline = "Der Verschlüsselungsstatus dieser Email Addresse wird gerade geprüft.";
                        break;
                    case EncryptionMode.UnresolvedError:
                        TooltipHeadline = "Fehler";
                        TooltipTextline = string.Format("Die Überprüfung des Verschlüsselungstatus dieser Email Addresse konnte nicht statt finden.");
                        break;
                    case EncryptionMode.Secure:
                        TooltipHeadline = "Sichere Kommunikation";
                        // With EncryptionType SMIME, for example, this line becomes S/MIME; a type
                        // assigned only after the mode has changed is not reflected here.
                        TooltipTextline = EncryptionType.ToFriendlyString();
                        break;
                    case EncryptionMode.Insecure:
                        TooltipHeadline = "Unsichere Kommunikation";
                        TooltipTextline = "Klicken Sie auf 'Vertraulich', um per Websafe zu verschlüsseln.";
                        break;
                }

                // Runs for every real change, including a mode with no tooltip case, for which
                // GetEncryptionImage returns null.
                Picture = ResourceHandler.GetEncryptionImage(_encryptionMode);
            }
        }
        public ImageSource Picture
        {
            get
            {
                return _picture;
            }
            set
            {
                // Assigning the same instance raises nothing; for example, going from Unresolved
                // to UnresolvedError yields the same cached image at index 0, so Picture reports
                // no change.
                if (Equals(_picture, value)) return;
                _picture = value;
                OnPropertyChanged("Picture");
            }
        }
        public string TooltipHeadline
        {
            get
            {
                return _tooltipHeadline;
            }
            set
            {
                if (_tooltipHeadline == value)
                {
                    return;
                }

                _tooltipHeadline = value;
                OnPropertyChanged("TooltipHeadline");
            }
        }
        public string TooltipTextline
        {
            get
            {
                return _tooltipTextline;
            }
            set
            {
                if (_tooltipTextline == value)
                {
                    return;
                }

                _tooltipTextline = value;
                OnPropertyChanged("TooltipTextline");
            }
        }
        public EncryptionType EncryptionType 
        {
            get
            {
                return _encryptionType;
            }
            set
            {
                if(_encryptionType == value)
                {
                    return;
                }

                _encryptionType = value;
                OnPropertyChanged("EncryptionType");
            }
        }
    }
}
