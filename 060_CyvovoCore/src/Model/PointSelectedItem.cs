using Cyvovo.Core.Math;

namespace Cyvovo.Core.Model
{
    /// <summary>
    /// An object selected by picking a point on it.
    /// </summary>
    public class PointSelectedItem : SelectedItemBase
    {
        /// <summary>Initializes a new instance of the <see cref="PointSelectedItem"/> class.</summary>
        /// <param name="objectItem">The selected object.</param>
        /// <param name="point">The point picked on it.</param>
        public PointSelectedItem(IObjectBase objectItem, Point3D point) : base(objectItem)
        {
            Point = point;
        }

        /// <summary>Gets the point picked on the object.</summary>
        public Point3D Point { get; private set; }
    }
}
