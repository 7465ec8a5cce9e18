#nullable disable annotations

using System;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Base of the location shapes of a query: the place (a free polygon, a section of a net element, ...) the
    /// query's features must lie in. A change to a shape is reported through Changed.
    /// </summary>
    public abstract class QuadriLocationShapeBase
    {
        /// <summary>
        /// Raised when the shape has changed.
        /// </summary>
        public event EventHandler Changed;

        /// <summary>
        /// The kind of shape.
        /// </summary>
        public abstract LocationShapeType ShapeType { get; }

        /// <summary>
        /// The shape as a polygon, or null for shapes that are not areas.
        /// </summary>
        public abstract Polygon2D Shape { get; }

        /// <summary>
        /// The shape as a line, or null for shapes that are not lines.
        /// </summary>
        public abstract LineString2D LineStringShape { get; }

        /// <summary>
        /// True when the query leaves out what lies in the shape instead of taking it.
        /// </summary>
        public bool Exclude
        {
            get
            {
                return m_Exclude;
            }
            set
            {
                if (value != m_Exclude)
                {
                    m_Exclude = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// The number of the shape in its query: its place among the query's shapes when it was added.
        /// </summary>
        public int Index { get; internal set; }

        /// <summary>
        /// True when <paramref name="other"/> stands for the same place.
        /// </summary>
        public abstract bool IsEqualLocationShape(QuadriLocationShapeBase other);

        /// <summary>
        /// A copy of the shape.
        /// </summary>
        public abstract QuadriLocationShapeBase Clone();

        /// <summary>
        /// Reports that the shape has changed.
        /// </summary>
        protected void NotifyChange()
        {
            EventHandler changed = Changed;
            if (null != changed)
            {
                changed(this, EventArgs.Empty);
            }
        }

        private bool m_Exclude;
    }
}
