/*
 * Lets GetChildObject<T> be called without a name by passing the runtime type name of the object
 * being searched to the name-taking overload.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace Models
{
	public static partial class DependencyObjectExt
	{
		public static T GetChildObject<T>(this DependencyObject obj) where T : UIElement
		{
			return obj.GetChildObject<T>(obj.GetType().Name);
		}
	}
}
