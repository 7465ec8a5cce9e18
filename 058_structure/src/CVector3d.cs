/*
 * A mutable value type holding three double coordinates; each property reads or writes its own
 * private field directly.
 */
using System;
using System.Runtime.ExceptionServices;

namespace structure
{
    public struct CVector3d
    {
        /// <summary>
        /// Sets all three coordinates; a default CVector3d, made without this constructor, has all
        /// three at 0.
        /// </summary>
        public CVector3d(double x, double y, double z)
        {
            m_X = x;
            m_Y = y;
            m_Z = z;
        }

        public Double X
        {
            set
            {
                m_X = value;
            }
            get
            {
                double num = m_X;
                return (num);
            }
        }

        public Double Y
        {
            set
            {
                m_Y = value;
            }
            get
            {
                double num = m_Y;
                return (num);
            }
        }

        public Double Z
        {
            set
            {
                m_Z = value;
            }
            get
            {
                double num = m_Z;
                return (num);
            }
        }

        private double m_X;

        private double m_Y;

        private double m_Z;
    }
}
