/*
 * Depth-first search of the WPF visual tree for the first descendant of an exact type, optionally
 * with a given Name. Null is returned when nothing matches or the start element is null.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace ComboboxHelper
{
    public static class UIChildFinder
    {
        public static DependencyObject FindChild(this DependencyObject reference, Type childType, string childName)
        {

            DependencyObject foundChild = null;

            if (reference == null)
                return foundChild;

            int childrenCount = VisualTreeHelper.GetChildrenCount(reference);
            for (int i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(reference, i);

                // The type test is exact, so subclasses never match. A child of the right type but
                // with the wrong name is skipped without searching beneath it: a search for a
                // TextBox named PART_EditableTextBox passes over an unnamed TextBox and its
                // subtree.
                if (child.GetType() != childType)
                {
                    foundChild = child.FindChild(childType, childName);
                    if (foundChild != null) break;
                }
                else if (!string.IsNullOrEmpty(childName))
                {
                    var frameworkElement = child as FrameworkElement;
                    if (frameworkElement != null && frameworkElement.Name == childName)
                    {
                        foundChild = child;
                        break;
                    }
                }
                else
                {
                    // child element found
                    foundChild = child;
                    break;
                }
            }

            return foundChild;
        }
    }
}
