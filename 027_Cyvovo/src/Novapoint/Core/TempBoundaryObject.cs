#nullable disable annotations

using System;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// A temporary outline shown with a model: an area of interest, a server boundary, a lock or a query shape.
    /// Without a polygon of its own it takes the model's area of interest.
    /// </summary>
    public class TempBoundaryObject : TemporaryBaseObjectItem
    {
        public TempBoundaryObject(QuadriModel model, Polygon2D boundary)
            : base(model)
        {
            m_Boundary = boundary;
        }

        public TempBoundaryObject(QuadriModel model)
            : this(model, null == model || null == model.Information ? null : model.Information.AreaOfInterest)
        {
        }

        public TempBoundaryObject()
            : this(null, null)
        {
        }

        /// <summary>
        /// The key and value pairs the outline is tagged with (what it stands for), as boundary conditions test them.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> KeyValueProperties { get; } = new System.Collections.Generic.Dictionary<string, string>();

        /// <summary>
        /// The outline.
        /// </summary>
        public Polygon2D Boundary
        {
            get
            {
                return m_Boundary;
            }
            set
            {
                m_Boundary = value;
                NotifyChange();
            }
        }

        /// <summary>
        /// The box around the outline, flat at height 0, or null without an outline.
        /// </summary>
        public override BoundingBox3D BoundingBox
        {
            get
            {
                if (null == m_Boundary || 0 == m_Boundary.Count)
                {
                    return null;
                }
                double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
                foreach (Point2D point in m_Boundary)
                {
                    minX = System.Math.Min(minX, point.X);
                    minY = System.Math.Min(minY, point.Y);
                    maxX = System.Math.Max(maxX, point.X);
                    maxY = System.Math.Max(maxY, point.Y);
                }
                return new BoundingBox3D(new Point3D(minX, minY, 0.0), new Point3D(maxX, maxY, 0.0));
            }
        }

        public override bool IsInsideQuery(IQuery query)
        {
            return query is TemporaryModelQuery && Enabled;
        }

        private Polygon2D m_Boundary;
    }
}
