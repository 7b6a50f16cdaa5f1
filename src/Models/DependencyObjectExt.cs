using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Models
{
    public static partial class DependencyObjectExt
    {
        /// <summary>Searches for child objects with a given type in a given class and name.</summary>
        /// <returns>A list including all childs which are matching the given type and name.</returns>
        public static List<T> GetChildObjects<T>(this DependencyObject obj, string name = null)
        {
            var returnList = new List<T>();
  
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                var child = VisualTreeHelper.GetChild(obj, i);
               
                if (child.GetType().FullName == typeof(T).FullName)
                {
                    if (string.IsNullOrEmpty(name) || ((FrameworkElement) child).Name == name)
                    {
                        returnList.Add((T) (object) child);
                    }
                }

                // The recursive call always returns a list, possibly empty, never null.
                var childItems = child.GetChildObjects<T>(name);

                if (childItems != null)
                {
                    returnList.AddRange(childItems);
                }
            }
            return returnList;
        }

        /// <summary>Searches for a child object with a given type in a given class and name.</summary>
        /// <returns>The first child matching the given type and name, or null.</returns>
        public static T GetChildObject<T>(this DependencyObject obj, string name = null) where T : DependencyObject
        {

            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                var child = VisualTreeHelper.GetChild(obj, i);
                
                if (child.GetType().FullName == typeof(T).FullName)
                {
                    if (string.IsNullOrEmpty(name) || ((FrameworkElement) child).Name == name)
                    {
                        return (T) child;
                    }
                }

                var childItems = child.GetChildObject<T>(name);

                if (childItems != null)
                {
                    return childItems;
                }
            }

            return null;
        }

        /// <summary>Searches for child objects with a given type in a given class and name.</summary>
        /// <returns>An enumerator including all childs which are matching the given type and name.</returns>
        public static IEnumerable<T> GetChildObjects2<T>(this DependencyObject obj, string name = null) where T : DependencyObject
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                var child = VisualTreeHelper.GetChild(obj, i);

                if (child is T && (string.IsNullOrEmpty(name) || ((FrameworkElement) child).Name == name))
                {
                    yield return (T) child;
                }

                var childItems = child.GetChildObjects2<T>(name);

                if (childItems != null)
                {
                    foreach (var childItem in childItems)
                    {
                        yield return childItem;
                    }
                }
            }
        }
    }
}
