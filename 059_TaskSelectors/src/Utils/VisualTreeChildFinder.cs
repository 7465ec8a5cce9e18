/*
 * Walks a WPF visual tree depth-first to return the n-th descendant whose runtime type equals a
 * given type. Matches are counted across the whole walk.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace TaskSelectors.Utils
{
    /// <summary>
    /// Finds visual children in a visual tree
    /// </summary>
    class VisualTreeChildFinder
    {
        /// <summary>
        /// Returns the visual child of a control with the given sequence number
        /// </summary>
        public T FindVisualChild<T>(DependencyObject parent, Type childType, int index)
            where T : DependencyObject
        {
            // The counter is shared by the whole recursion through the ref parameter, so matches
            // in different branches are numbered in one sequence.
            int hitCount = 0;
            T res = FindVisualChild<T>(parent, childType, index, ref hitCount);
            return res ?? default(T);
        }


        protected T FindVisualChild<T>(DependencyObject parent, Type childType, int index, ref int hitCount)
            where T : DependencyObject
        {
            if (parent == null)
                return null;

            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);

            for (int i = 0; i < childrenCount; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                // The test is exact type equality, so subclasses of childType do not count. A
                // matching node's own descendants are not searched.
                if (child.GetType() == childType)
                {
                    // The index is zero-based. With index 1 and two matching buttons, the first
                    // match raises hitCount from 0 to 1 and the second is returned.
                    if (hitCount == index)
                    {
                        return child as T;
                    }
                    hitCount++;
                }
                else
                {
                    // Recurses into children that do not match. A non-null result only comes back
                    // once the counter has reached index, so it is passed straight up.
                    DependencyObject res = (DependencyObject)FindVisualChild<T>(child, childType, index, ref hitCount);
                    if (res != null)
                    {
                        if (hitCount == index)
                        {
                            return res as T;
                        }
                        hitCount++;
                    }
                }
            }

            return null;
        }

    }
}
