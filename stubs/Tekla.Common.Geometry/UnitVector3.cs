// Stand-in for Tekla.Common.Geometry: UnitVector3 (Tekla.Common.Geometry), written from what our callers use.
using System;

namespace Tekla.Common.Geometry
{
    /// <summary>
    /// A direction: a vector of length one.
    /// </summary>
    public struct UnitVector3
    {
        public UnitVector3(Vector3 direction)
        {
            double length = direction.Length;
            if (length == 0 || double.IsNaN(length) || double.IsInfinity(length))
                throw new ArgumentException("A zero, infinite or undefined vector has no direction.", "direction");
            X = direction.X / length;
            Y = direction.Y / length;
            Z = direction.Z / length;
        }

        public static UnitVector3 UnitX { get { return new UnitVector3(new Vector3(1, 0, 0)); } }

        public static UnitVector3 UnitY { get { return new UnitVector3(new Vector3(0, 1, 0)); } }

        public static UnitVector3 UnitZ { get { return new UnitVector3(new Vector3(0, 0, 1)); } }

        public double X { get; private set; }

        public double Y { get; private set; }

        public double Z { get; private set; }

        public static implicit operator Vector3(UnitVector3 unit)
        {
            return new Vector3(unit.X, unit.Y, unit.Z);
        }

        public override string ToString()
        {
            return ((Vector3)this).ToString();
        }
    }
}
