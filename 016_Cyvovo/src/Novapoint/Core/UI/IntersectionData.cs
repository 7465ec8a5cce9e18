using Cyvovo.Core.Math;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// One object hit by the pick ray under the mouse in a 3D view, and where it was hit.
    /// </summary>
    public class IntersectionData
    {
        public IntersectionData(IObjectItem objectItem, Point3D intersectionPoint, ulong nodeId)
        {
            ObjectItem = objectItem;
            IntersectionPoint = intersectionPoint;
            NodeID = nodeId;
        }

        /// <summary>
        /// A hit on the object taken over from a hit on another (a feature's hit made a hit on its ref link): its
        /// point is set after.
        /// </summary>
        public IntersectionData(IObjectItem objectItem)
            : this(objectItem, new Point3D(), 0)
        {
        }

        /// <summary>
        /// The model object that was hit.
        /// </summary>
        public IObjectItem ObjectItem { get; }

        /// <summary>
        /// The world point where the ray hit it.
        /// </summary>
        public Point3D IntersectionPoint { get; set; }

        /// <summary>
        /// The id of the drawing that was hit (a locational attribute's drawing has an id of a million or more).
        /// </summary>
        public ulong NodeID { get; }
    }
}
