/*
 * Loads the status and button icons once from the application's embedded resources and hands them
 * out by mode. The static constructor fills a list in a fixed order, and GetDeleteButtonImage and
 * GetEncryptionImage pick entries by position, so the order of the Add calls is what links each
 * mode to its icon. A resource that fails to load leaves null in its slot, and that null is what
 * the lookups return.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Models
{
    public static class ResourceHandler
    {
        private static List<ImageSource> _images;

        static ResourceHandler()
        {
            if (_images == null)
            {
                _images = new List<ImageSource>();

                // Positions used below: 0 for both unresolved modes, 2 and 3 for the delete
                // button, 5 and 6 for Insecure and Secure; inserting or reordering entries shifts
                // all of them.
                _images.Add(LoadBitmapFromResource("Resources/1fragezeichen_grau.png"));
                _images.Add(LoadBitmapFromResource("Resources/1fragezeichen_rot.png"));
                _images.Add(LoadBitmapFromResource("Resources/1kreuz_grau.png"));
                _images.Add(LoadBitmapFromResource("Resources/1kreuz_rot.png"));
                _images.Add(LoadBitmapFromResource("Resources/1schloss_offen_gruen.png"));
                _images.Add(LoadBitmapFromResource("Resources/1schloss_offen_rot.png"));
                _images.Add(LoadBitmapFromResource("Resources/1schloss_zu_gruen.png"));
                _images.Add(LoadBitmapFromResource("Resources/1schloss_zu_rot.png"));

            }
        }

        /// <summary>
        /// Returns the shared list itself, so a caller that changes it changes what every later
        /// lookup sees.
        /// </summary>
        public static List<ImageSource> GetImageList()
        {
            if (_images == null)
            {
                _images = new List<ImageSource>();
            }
            return _images;
        }

        public static ImageSource GetDeleteButtonImage(DeleteButtonMode mode)
        {
            switch (mode)
            {
                case DeleteButtonMode.Active:
                    return GetImageList()[3];
                case DeleteButtonMode.Inactive:
                    return GetImageList()[2];
                default:
                    return null;
            }
        }

        public static ImageSource GetEncryptionImage(EncryptionMode mode)
        {
            switch (mode)
            {
                case EncryptionMode.Unresolved:
                    return GetImageList()[0];
                case EncryptionMode.UnresolvedError:
                    return GetImageList()[0];
                case EncryptionMode.Secure:
                    return GetImageList()[6];
                case EncryptionMode.Insecure:
                    return GetImageList()[5];
                default:
                    return null;
            }
        }

        public static ImageSource LoadBitmapFromResource(string pathInApplication, Assembly assembly = null)
        {
            if (assembly == null)
            {
                // When called from the static constructor, the calling assembly is the one holding
                // ResourceHandler, so the resources are looked up there.
                assembly = Assembly.GetCallingAssembly();
            }

            // The leading slash is dropped because the URI built below already supplies one after
            // component.
            if (pathInApplication[0] == '/')
            {
                pathInApplication = pathInApplication.Substring(1);
            }
            
            try
            {
                return new BitmapImage(new Uri(@"pack://application:,,,/" + assembly.GetName().Name + ";component/" + pathInApplication, UriKind.Absolute));
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
