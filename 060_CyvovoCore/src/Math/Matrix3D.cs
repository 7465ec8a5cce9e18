using System;

namespace Cyvovo.Core.Math
{
    /// <summary>
    /// A 4x4 transform of model space for points written as rows: a point p becomes p * M, so in
    /// a product A * B the transform A is applied first and B after it.
    /// </summary>
    [Serializable]
    public class Matrix3D
    {
        /// <summary>The names under which a translation is asked for.</summary>
        public enum TranslateType
        {
            Move,
            TranslateXYZ,
            translate = TranslateXYZ
        }

        /// <summary>The names under which a uniform scale is asked for.</summary>
        public enum ScaleType
        {
            Scale,
            scale = Scale
        }

        /// <summary>The names under which a rotation is asked for.</summary>
        public enum RotateType
        {
            /// <summary>Counter-clockwise about the given axis (ax, ay, az).</summary>
            AroundZAxis
        }

        private readonly double[,] m_m = new double[4, 4];

        /// <summary>The identity.</summary>
        public Matrix3D()
        {
            for (int i = 0; i < 4; i++)
            {
                m_m[i, i] = 1.0;
            }
        }

        /// <summary>A move by (dx, dy, dz).</summary>
        public Matrix3D(TranslateType type, double dx, double dy, double dz)
            : this()
        {
            m_m[3, 0] = dx;
            m_m[3, 1] = dy;
            m_m[3, 2] = dz;
        }

        /// <summary>A move by <paramref name="offset"/>.</summary>
        public Matrix3D(TranslateType type, Vec3D offset)
            : this(type, offset.X, offset.Y, offset.Z)
        {
        }

        /// <summary>A uniform scale about the origin.</summary>
        public Matrix3D(ScaleType type, double factor)
            : this()
        {
            m_m[0, 0] = m_m[1, 1] = m_m[2, 2] = factor;
        }

        /// <summary>
        /// A counter-clockwise rotation by <paramref name="angle"/> about the axis (ax, ay, az)
        /// through the origin.
        /// </summary>
        public Matrix3D(RotateType type, double ax, double ay, double az, Angle angle)
            : this()
        {
            double length = System.Math.Sqrt(ax * ax + ay * ay + az * az);
            double x = ax / length, y = ay / length, z = az / length;
            double c = System.Math.Cos(angle.Radians), s = System.Math.Sin(angle.Radians), t = 1.0 - c;
            // Rows hold the images of the unit axes (row-vector convention).
            m_m[0, 0] = t * x * x + c;     m_m[0, 1] = t * x * y + s * z; m_m[0, 2] = t * x * z - s * y;
            m_m[1, 0] = t * x * y - s * z; m_m[1, 1] = t * y * y + c;     m_m[1, 2] = t * y * z + s * x;
            m_m[2, 0] = t * x * z + s * y; m_m[2, 1] = t * y * z - s * x; m_m[2, 2] = t * z * z + c;
        }

        /// <summary>The point moved by this transform.</summary>
        public Point3D Transform(Point3D p)
        {
            double x = p.X * m_m[0, 0] + p.Y * m_m[1, 0] + p.Z * m_m[2, 0] + m_m[3, 0];
            double y = p.X * m_m[0, 1] + p.Y * m_m[1, 1] + p.Z * m_m[2, 1] + m_m[3, 1];
            double z = p.X * m_m[0, 2] + p.Y * m_m[1, 2] + p.Z * m_m[2, 2] + m_m[3, 2];
            double w = p.X * m_m[0, 3] + p.Y * m_m[1, 3] + p.Z * m_m[2, 3] + m_m[3, 3];
            return w == 1.0 || w == 0.0 ? new Point3D(x, y, z) : new Point3D(x / w, y / w, z / w);
        }

        /// <summary>The transform that applies <paramref name="a"/> first and then <paramref name="b"/>.</summary>
        public static Matrix3D operator *(Matrix3D a, Matrix3D b)
        {
            var result = new Matrix3D();
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    double sum = 0.0;
                    for (int k = 0; k < 4; k++)
                    {
                        sum += a.m_m[i, k] * b.m_m[k, j];
                    }
                    result.m_m[i, j] = sum;
                }
            }
            return result;
        }
    }
}
