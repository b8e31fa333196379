/*
 * Extension methods that walk the WPF visual tree through VisualTreeHelper: Children yields the
 * direct visual children, Descendants builds on it recursively, and the generic overloads filter
 * either sequence by type.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace PPProLib_02
{
    public static class DependencyObjectExtensionsClass
    {
        /// <summary>
        /// This is an iterator, so the null check runs only when enumeration starts, not at the
        /// call; null children are skipped.
        /// </summary>
        public static IEnumerable<DependencyObject> Children(this DependencyObject obj)
        {
            if (obj == null) { throw new ArgumentNullException("obj"); }
            var cnt = VisualTreeHelper.GetChildrenCount(obj);
            if (cnt == 0) { yield break; }
            for (int i = 0; i < cnt; ++i)
            {
                var v = VisualTreeHelper.GetChild(obj, i);
                if (v == null) { continue; }
                yield return v;
            }
        }
        /// <summary>
        /// Walks depth-first in pre-order, so a root with children A (which has child A1) and B
        /// yields A, A1, B.
        /// </summary>
        public static IEnumerable<DependencyObject> Descendants(this DependencyObject obj)
        {
            if (obj == null) { throw new ArgumentNullException("obj"); }
            foreach (var child in obj.Children())
            {
                yield return child;
                foreach (var v in child.Descendants())
                {
                    yield return v;
                }
            }
        }
        public static IEnumerable<T> Children<T>(this DependencyObject obj) where T : DependencyObject
        {
            // The is check guarantees that the as cast never yields null.
            return from v in obj.Children() where v is T select v as T;
        }

        public static IEnumerable<T> Descendants<T>(this DependencyObject obj) where T : DependencyObject
        {
            return from v in obj.Descendants() where v is T select v as T;
        }
    }
}
