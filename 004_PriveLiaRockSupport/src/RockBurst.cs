/*
 * Wraps a structure.RockBurst and exposes its integer type code as a property for a property grid.
 * ToString turns that code into a name through the RockBurst code list.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace PriveLia.RockSupport
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RockBurst
    {
        protected structure.RockBurst m_wrapper;
        [Browsable(false)]
        public structure.RockBurst Wrapper
        {
            get { return m_wrapper; }
            set { m_wrapper = value; }
        }

        #region Property Accessors

        [TypeConverter(typeof(RockBurstTypeConverter))]
        [PropertyOrder(PropertySortOrder.eRockBurstType)]
        [PropertyCategory("", "strCategoryAdditional", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplayRockBurstType")]
        public int Type
        {
            get

            { 
                // This calls structure.RockBurst's own GetType, which returns an int type code,
                // not object.GetType.
                return m_wrapper.GetType();
            }
            set
            {
                this.Wrapper.SetType(value);
            }

        }

        # endregion


        public RockBurst()
        {
            m_wrapper = new structure.RockBurst();
        }

        public RockBurst(structure.RockBurst src)
        {
            m_wrapper = src;
        }

        public override string ToString()
        {
            // Looks up the display name for the current type code in the shared RockBurst code
            // list.
            String type = structure.BaseCodeList.RockBurst.GetNameForCode(this.Type);
            return String.Format("Rock Burst Type={0}", type);
        }
    }
}
