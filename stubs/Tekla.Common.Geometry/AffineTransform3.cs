// Stand-in for Tekla.Common.Geometry: AffineTransform3 (Tekla.Common.Geometry), written from what our callers use.

namespace Tekla.Common.Geometry
{
    /// <summary>
    /// A placement: the images of the three axes and a translation. A point p goes to
    /// XAxis * p.X + YAxis * p.Y + ZAxis * p.Z + Translation.
    /// </summary>
    public struct AffineTransform3
    {
        public AffineTransform3(UnitVector3 xAxis, UnitVector3 yAxis, UnitVector3 zAxis, Vector3 translation)
            : this((Vector3)xAxis, (Vector3)yAxis, (Vector3)zAxis, translation)
        {
        }

        internal AffineTransform3(Vector3 xAxis, Vector3 yAxis, Vector3 zAxis, Vector3 translation)
        {
            XAxis = xAxis;
            YAxis = yAxis;
            ZAxis = zAxis;
            Translation = translation;
        }

        public Vector3 XAxis { get; private set; }

        public Vector3 YAxis { get; private set; }

        public Vector3 ZAxis { get; private set; }

        public Vector3 Translation { get; private set; }

        public Vector3 TransformPoint(Vector3 point)
        {
            return TransformVector(point) + Translation;
        }

        public Vector3 TransformVector(Vector3 vector)
        {
            return XAxis * vector.X + YAxis * vector.Y + ZAxis * vector.Z;
        }

        public override string ToString()
        {
            return "[" + XAxis + " " + YAxis + " " + ZAxis + " " + Translation + "]";
        }
    }
}
