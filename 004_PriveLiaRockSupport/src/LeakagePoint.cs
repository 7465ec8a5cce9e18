/*
 * Adapts a structure.LeakagePoint for a property grid. The attributes set order, category and
 * display name, and each value property reads or writes the wrapped object directly, so edits take
 * effect immediately. The leakage value is rounded to one decimal both when read and when written,
 * so 2.46 becomes 2.5 and 2.44 becomes 2.4.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Design;

using System.ComponentModel.Design;
using PriveLiaClassLibrary.Source;

namespace PriveLia.RockSupport
{
    [TypeConverter(typeof(PropertySorter))]
    public class LeakagePoint : Leakage
    {
        private structure.LeakagePoint m_wrapper = null;
        private GlobalData m_globalData = null;

        [Browsable(false)]
        public structure.LeakagePoint Wrapper
        {
            get
            {
                return m_wrapper;
            }
            set
            {
                m_wrapper = value;
            }
        }

        [PropertyOrder(PropertySortOrder.eLeakageType),
        PropertyCategory("", "strCategoryGeneric", CategorySortOrder.eGeneric),
        PropertyDisplayName("strDisplayLeakageType")]
        public string LeakageType
        {
            // Returns a fixed resource text; the setter discards any assigned value, so the type
            // cannot be changed from the grid.
            get 
            {
                return PriveLia.RockSupport.Properties.Resource.strLeakagePoint; 
            }
            set 
            {
            }
        }

        [TypeConverter(typeof(LeakageDescriptionConverter)),
        PropertyOrder(PropertySortOrder.eLeakageDescription),
        PropertyCategory("", "strCategoryLeakage", CategorySortOrder.eLeakage),
        PropertyDisplayName("strDisplayLeakageDescription")]
        public int LeakageDescription
        {
            get
            {
                return Wrapper.GetLeakageDescriptionIndex();
            }
            set
            {
                Wrapper.SetLeakageDescriptionIndex(value);
            }
        }

        [TypeConverter(typeof(DefaultDoubleConverter)),
        PropertyOrder(PropertySortOrder.eLeakageValue),
        PropertyCategory("", "strCategoryLeakage", CategorySortOrder.eLeakage),
        PropertyDisplayName("strDisplayLeakageLeakage")]
        public double Leakage
        {
            get
            {
                return System.Math.Round(Wrapper.GetLeakage(), 1);
            }
            set
            {
                Wrapper.SetLeakage(System.Math.Round(value, 1));
            }
        }

        [TypeConverter(typeof(DefaultIntConverter))]
        [PropertyOrder(PropertySortOrder.eLeakageValue)]
        [PropertyCategory("", "strCategoryLeakage", CategorySortOrder.eLeakage)]
        [PropertyDisplayName("strDisplayLeakageDripFrequency")]
        public int GetDripFrequency
        {
            // The drip frequency is passed through unchanged, with no rounding and no range check.
            get
            {
                return Wrapper.GetDripFrequency();
            }
            set
            {
                Wrapper.SetDripFrequency(value);
            }
        }

        /// <summary>
        /// src goes both to the base class and to m_wrapper. Every property here reads through
        /// Wrapper, so assigning Wrapper later redirects them all.
        /// </summary>
        public LeakagePoint(structure.LeakagePoint src)
            : base(src)
        {
            m_wrapper = src;
            m_globalData = GlobalData.GetSingleton();
        }

        /// <summary>
        /// Returns the fixed text "LeakagePoint" whatever the wrapped data holds.
        /// </summary>
        public override String ToString()
        {
            StringBuilder s = new StringBuilder();

            s.Append("LeakagePoint");

            return s.ToString();
        }
    }
}
