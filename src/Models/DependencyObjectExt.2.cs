using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace Models
{
	/// <summary>
	/// Visual-tree search helpers; they see only elements already in the visual tree, so templates
	/// must be applied first.
	/// </summary>
	public static class DependencyObjectExt
	{
		public static T GetChildObject<T>(this DependencyObject obj,string name) where T:UIElement
		{
			if (obj == null) return null;
			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj);i++)
			{
				var child = VisualTreeHelper.GetChild(obj, i);
				var result = child as T;
				if (result == null) result = GetChildObject<T>(child, name);
				// Assumes the matching child is a FrameworkElement; a T without a Name would fail
				// the cast.
				if (result != null && (child as FrameworkElement).Name == name) return result;
			}
			return null;
		}
		public static T GetChildObject<T>(this DependencyObject obj) where T : UIElement
		{
			// Searches for a child named after the parent's own type name.
			return obj.GetChildObject<T>(obj.GetType().Name);
		}
		public static IEnumerable<T> GetChildObjects2<T>(this DependencyObject obj, string name) where T : UIElement
		{
			#region Test

			var textBoxes = new List<TextBox>();

			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
			{
				var child = VisualTreeHelper.GetChild(obj, i);

				if (child is TextBox)
				{
					textBoxes.Add((TextBox)child);
				}

				var subTextBoxes = GetChildObjects2<T>(child, name);

				textBoxes.AddRange(subTextBoxes.OfType<TextBox>());
			}

			// Only TextBox instances are collected whatever T is, then filtered by exact name.
			return textBoxes.Where(x => x.Name == name).Cast<T>();

			#endregion
		}

		public static IEnumerable<T> GetChildObjects<T>(this DependencyObject obj, string name) where T : UIElement
		{
			var result = new List<T>();
			if (obj == null) return result;
			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
			{
				var child = VisualTreeHelper.GetChild(obj, i);
				var result2 = child as T;
				if (result2 == null)
				{
					// Recurses only into children that are not T, so matches nested inside a match
					// are not found.
					result.AddRange(GetChildObjects<T>(child, name));
				}
				if (result2 != null && (child as FrameworkElement).Name == name)
				{
					result.Add(result2);
				}
			}
			return result;
		}
	}
}
