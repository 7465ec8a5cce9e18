/*
 * Holds a fixed list of temporary objects, taken when the set is built, and answers picking and
 * window searches by their bounding boxes in plan, leaving height out. Each search builds a new
 * set over the same model and leaves this one unchanged. An object without a box adds nothing to
 * the combined box and is never found by a window search. Distance searches treat it as lying at
 * double.MaxValue. Segment selection and snapping always report nothing.
 */
#nullable disable annotations

using System;
using System.Collections.Generic;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// A set of temporary objects of a model (the result of a TemporaryModelQuery).
    /// </summary>
    public class TemporaryBaseObjectSet : IObjectSet
    {
        internal TemporaryBaseObjectSet(QuadriModel model, IEnumerable<TemporaryBaseObjectItem> items)
        {
            m_Model = model;
            // Copies the items, so later changes to the source do not show here; duplicates in the
            // source are kept, as only AddItem checks for them.
            m_Items = new List<TemporaryBaseObjectItem>(items);
        }

        public IModel Model
        {
            get
            {
                return m_Model;
            }
        }

        public int Count
        {
            get
            {
                return m_Items.Count;
            }
        }

        /// <summary>
        /// The box around the objects, or null when none has one.
        /// </summary>
        public BoundingBox3D BoundingBox
        {
            get
            {
                BoundingBox3D box = null;
                foreach (TemporaryBaseObjectItem item in m_Items)
                {
                    BoundingBox3D itemBox = item.BoundingBox;
                    if (null != itemBox)
                    {
                        // The first box found starts the result, so a null box is never combined;
                        // later boxes are combined with it by the + operator of BoundingBox3D.
                        box = null == box ? itemBox : box + itemBox;
                    }
                }
                return box;
            }
        }

        public IObjectBase GetItem(int index)
        {
            return m_Items[index];
        }

        public void AddItem(IObjectBase objectItem)
        {
            TemporaryBaseObjectItem item = objectItem as TemporaryBaseObjectItem;
            if (null == item)
            {
                // Objects of other kinds are rejected with an exception rather than ignored.
                throw new ArgumentException("Only temporary objects can be added", "objectItem");
            }
            if (!m_Items.Contains(item))
            {
                m_Items.Add(item);
            }
        }

        public bool ContainsItem(IObjectBase objectItem)
        {
            return m_Items.Contains(objectItem as TemporaryBaseObjectItem);
        }

        /// <summary>
        /// The object whose box centre lies nearest <paramref name="point"/>, within <paramref name="distance"/>.
        /// </summary>
        public IObjectBase FindNearestItem(Point2D point, double distance)
        {
            TemporaryBaseObjectItem nearest = null;
            // Starts at the limit, so only objects within it qualify; the <= lets an object
            // exactly at the limit win, and on a tie the later object in the list wins. Example:
            // limit 5, two centres both at distance 3: the second is returned.
            double nearestDistance = distance;
            foreach (TemporaryBaseObjectItem item in m_Items)
            {
                double itemDistance = DistanceTo(item, point);
                if (itemDistance <= nearestDistance)
                {
                    nearest = item;
                    nearestDistance = itemDistance;
                }
            }
            return nearest;
        }

        public IObjectSet FindNearItems(Point2D point, double distance)
        {
            // Keeps every object whose box centre lies within the distance, in list order.
            return new TemporaryBaseObjectSet(m_Model, m_Items.FindAll(item => DistanceTo(item, point) <= distance));
        }

        public IObjectSet FindItemsInsideWindow(BoundingBox2D window)
        {
            // Whole containment: an object counts only when its box lies fully inside the window.
            return new TemporaryBaseObjectSet(m_Model, m_Items.FindAll(item => IsInside(item.BoundingBox, window, true)));
        }

        public IObjectSet FindItemsCrossingWindow(BoundingBox2D window)
        {
            // Crossing: an object counts when its box overlaps the window at all.
            return new TemporaryBaseObjectSet(m_Model, m_Items.FindAll(item => IsInside(item.BoundingBox, window, false)));
        }

        /// <summary>
        /// Temporary objects have no segments.
        /// </summary>
        public ICollection<SelectedSegment> SelectSegment(Point2D startPoint, Point2D endPoint, double distance)
        {
            return new List<SelectedSegment>();
        }

        /// <summary>
        /// Temporary objects offer no snap points.
        /// </summary>
        public bool GetSnapPoint2D(Point2D inPoint, List<SnapType> snapTypes, double maxDistance, ref Point2D outPoint)
        {
            return false;
        }

        private static double DistanceTo(TemporaryBaseObjectItem item, Point2D point)
        {
            BoundingBox3D box = item.BoundingBox;
            if (null == box)
            {
                // Counts as infinitely far, so distance searches pass over it unless the limit
                // reaches double.MaxValue.
                return double.MaxValue;
            }
            double dx = box.Center.X - point.X;
            double dy = box.Center.Y - point.Y;
            return System.Math.Sqrt(dx * dx + dy * dy);
        }

        private static bool IsInside(BoundingBox3D box, BoundingBox2D window, bool whole)
        {
            if (null == box)
            {
                return false;
            }
            if (whole)
            {
                // Example: box (1,1)-(3,3) inside window (0,0)-(4,4) passes; box (3,3)-(6,6) fails
                // here but passes the crossing test below.
                return box.MinPoint.X >= window.MinPoint.X && box.MaxPoint.X <= window.MaxPoint.X && box.MinPoint.Y >= window.MinPoint.Y && box.MaxPoint.Y <= window.MaxPoint.Y;
            }
            // Overlap on both axes; boxes that only touch the window's edge count as crossing.
            return box.MaxPoint.X >= window.MinPoint.X && box.MinPoint.X <= window.MaxPoint.X && box.MaxPoint.Y >= window.MinPoint.Y && box.MinPoint.Y <= window.MaxPoint.Y;
        }

        private readonly QuadriModel m_Model;
        private readonly List<TemporaryBaseObjectItem> m_Items;
    }
}
