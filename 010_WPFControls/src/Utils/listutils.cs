/*
 * Helpers that locate list box items under a point and walk the visual tree. Both point lookups
 * hit-test the list box, then climb visual parents until the ItemContainerGenerator recognises an
 * element as an item container. They return that container's data item, or null when the climb
 * leaves UIElements or reaches the list box itself.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WPFControls.Utils
{
    [NineRays.Obfuscator.NotObfuscate]
    static public class ListUtils
    {
        static public object GetDataFromListBox(ListBox listBox, Point point)
        {
            if (listBox == null)
            {
                throw new ArgumentNullException("listBox");
            }

            // The point is relative to the list box; a hit on nothing returns null at once.
            UIElement element = listBox.InputHitTest(point) as UIElement;
            if (element == null)
            {
                return null;
            }

            object data = DependencyProperty.UnsetValue;
            while (data == DependencyProperty.UnsetValue)
            {
                // If a parent is not a UIElement, element becomes null and no item is found.
                if (element != null)
                {
                    // ItemFromContainer returns UnsetValue for elements that are not item
                    // containers, such as the content inside an item, which is why the loop
                    // climbs.
                    data = listBox.ItemContainerGenerator.ItemFromContainer(element);
                    if (data == DependencyProperty.UnsetValue)
                    {
                        element = VisualTreeHelper.GetParent(element) as UIElement;
                    }

                    // Reaching the list box means no item container lies between the hit element
                    // and the list box.
                    if (element == listBox)
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }

            if (data != DependencyProperty.UnsetValue)
            {
                return data;
            }

            return null;
        }

        /// <summary>
        /// Get object which contain receiving point
        /// </summary>
        /// <param name="source">UI list box</param>
        /// <param name="point">point</param>
        /// <param name="dataContainer">main container for list item object</param>
        /// <returns></returns>
        static public object GetObjectDataFromPoint(ListBox source, Point point, out UIElement dataContainer)
        {
            // Unlike GetDataFromListBox, this method does not check for a null source;
            // dataContainer stays null on every path that returns null.
            dataContainer = null;

            UIElement element = source.InputHitTest(point) as UIElement;
            if (element == null)
            {
                return null;
            }

            object data = DependencyProperty.UnsetValue;

            while (data == DependencyProperty.UnsetValue)
            {
                data = source.ItemContainerGenerator.ItemFromContainer(element);
                if (data == DependencyProperty.UnsetValue)
                {
                    // need to keep track of the parent < element in order to get the object data
                    element = VisualTreeHelper.GetParent(element) as UIElement;
                }

                if (element == null || element == source)
                {
                    return null;
                }
            }

            if (data != DependencyProperty.UnsetValue)
            {
                // The element that mapped to the item, which is its container, is returned
                // alongside the data.
                dataContainer = element;
                return data;
            }

            return null;
        }

        /// <summary>
        /// Finds all visual children of the given type below the specified object.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="depObj"></param>
        /// <returns></returns>
        static public IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                // The walk is depth-first, pre-order and lazy: each matching child is yielded
                // before its own matching descendants, depObj itself is never yielded, and a null
                // depObj yields nothing.
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    // The recursion descends into every child, matching or not, so nested matches
                    // under a non-matching parent are found.
                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }
    }
}
