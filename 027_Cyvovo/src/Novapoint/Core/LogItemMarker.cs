#nullable disable annotations

using Cyvovo.Core.Math;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// A temporary marker shown with a model at a point (drawn as a log item): e.g. the chainage an editor points at.
    /// </summary>
    public class LogItemMarker : TemporaryBaseObjectItem
    {
        public LogItemMarker(QuadriModel model, Point3D position, string text)
            : base(model)
        {
            m_Position = position;
            Text = text;
        }

        /// <summary>
        /// Where the marker stands.
        /// </summary>
        public Point3D Position
        {
            get
            {
                return m_Position;
            }
            set
            {
                m_Position = value;
                NotifyChange();
            }
        }

        /// <summary>
        /// What the marker tells.
        /// </summary>
        public string Text { get; private set; }

        /// <summary>
        /// The box of the marker's point.
        /// </summary>
        public override BoundingBox3D BoundingBox
        {
            get
            {
                return new BoundingBox3D(m_Position, m_Position);
            }
        }

        public override bool IsInsideQuery(IQuery query)
        {
            return query is TemporaryModelQuery && Enabled;
        }

        private Point3D m_Position;
    }
}
