/*
 * Places bars vertically on a drawing: each line index maps to a Y value one bar height plus gap
 * below the previous line, measured from an offset. The properties let callers adjust the offset,
 * bar height, gap and a sizeable flag after construction. The copy constructor duplicates a
 * locator and Equals compares two of them field by field.
 */
using PriveLia.Controls;
using Novapoint.Environment.Wrapper;

namespace PriveLia.Source
{
    /// <summary>
    /// Containes Locator and Sizeable...enheten har sin egen position enligt locator, sizeable om konstant hjd.
    /// </summary>
    public class BarLocator
    {
        #region Defaults
        /// <summary>
        /// Scaled X axis (pixels/meter)
        /// </summary>
        private const int C_DefaultScale = 15;
        /// <summary>
        /// Paper pixel offset from top edge to zero line.
        /// </summary>
        private const int C_DefaultOffset = 150;
        #endregion

        protected double m_Scale;
        protected double m_Offset;
        protected double m_Hgt;
        protected double m_Gap;
        /// <summary>
        /// Equals leaves this flag out, so locators that differ only here compare equal.
        /// </summary>
        protected bool m_Sizeable;

        /// <summary>
        /// Leaves every field at zero, so Locate returns 0 for any line until Offset, BarHeight and
        /// BarGap are set; the scale can only be set through the other constructors.
        /// </summary>
        public BarLocator()
        {

        }
        public BarLocator(double dScale, double dOffset, double dHgt, double dGap, bool bSizeable)
        {
            m_Scale = dScale;
            m_Offset = dOffset;
            m_Hgt = dHgt;
            m_Gap = dGap;
            m_Sizeable = bSizeable;
        }

        public BarLocator(BarLocator dCopy)
        {
            m_Scale = dCopy.m_Scale;
            m_Offset = dCopy.m_Offset;
            m_Hgt = dCopy.m_Hgt;
            m_Gap = dCopy.m_Gap;
            m_Sizeable = dCopy.m_Sizeable;
        }

        public double Offset
        {
            get
            {
                return m_Offset;
            }
            set
            {
                m_Offset = value;
            }
        }

        public double BarHeight
        {
            get
            {
                return m_Hgt;
            }
            set
            {
                m_Hgt = value;
            }
        }

        public double BarGap
        {
            get
            {
                return m_Gap;
            }
            set
            {
                m_Gap = value;
            }
        }

        public bool Sizeable
        {
            get
            {
                return m_Sizeable;
            }
            set
            {
                m_Sizeable = value;
            }
        }

        public double Locate(int iLine)
        {
            return -iLine * (BarHeight + BarGap) + Offset;
        }

        public override bool Equals(object obj)
        {
            // Passes only when this object is of obj's runtime type or derives from it, so a
            // base-class obj can equal a derived this but not the reverse.
            if (!obj.GetType().IsInstanceOfType(this))
                return false;
            BarLocator b = (BarLocator)obj;
            if (m_Scale != b.m_Scale)
                return false;
            if (m_Offset != b.m_Offset)
                return false;
            if (m_Hgt != b.m_Hgt)
                return false;
            if (m_Gap != b.m_Gap)
                return false;
            return true;
        }
    }
}
