/*
 * Exposes a wire mesh to a property grid by forwarding its area, material type, corrosion
 * protection, wire diameter and mesh width to the native mesh object held by the base class. Only
 * the area is checked before being stored. The two size rows are shown as whole numbers even
 * though the native object stores doubles.
 */
using System.ComponentModel;
using PriveLia.RockSupport.Properties;
using PriveLia.Support.Services;
using structure;

namespace PriveLia.RockSupport
{
    public class WireMesh : Support
    {
        /// <summary>
        /// Typed view of the base class wrapper field. The cast throws InvalidCastException if
        /// another type is stored there.
        /// </summary>
        [Browsable(false)]
        public structure.BaseWireMesh Wrapper
        {
            get { return (structure.BaseWireMesh)m_wrapper; }
            set { m_wrapper = value; }
        }

        [PropertyOrder(PropertySortOrder.eWireMeshArea)]
        [TypeConverter(typeof(DefaultDoubleConverter))]
        [PropertyCategory("", "strCategoryProcescode", CategorySortOrder.eProcesscode)]
        [PropertyDisplayName("strDisplayWireMeshArea")]
        public double Area
        {
            get
            {
                return Wrapper.GetArea();
            }
            set
            {
                // Zero and negative areas are rejected.
                if (value <= 0)
                {
                    RockSupportMessageBox.Show(Resource.strErrValueCanNotBeZero);
                    return;
                }

                // double.MaxValue is rejected with the generic invalid-value message instead of
                // being stored.
                if (value == double.MaxValue)
                {
                    RockSupportMessageBox.Show(Resource.strErrInvalidValue);
                    return;
                }

                Wrapper.SetArea(value);
            }
        }

        [PropertyOrder(PropertySortOrder.eRockSupportMaterialType)]
        [TypeConverter(typeof(RockSupportMaterialTypeConverter))]
        [PropertyCategory("", "strCategoryAdditional", CategorySortOrder.eAdditional)]
        [PropertyDisplayName("strDisplayRockSupportMaterialType")]
        public int RockSupportMaterialType
        {
            get
            {
                return Wrapper.GetRockSupportMaterialType();
            }
            set
            {
                Wrapper.SetRockSupportMaterialType(value);
            }
        }

        [PropertyOrder(PropertySortOrder.eWireMeshCorrosionProtectionType)]
        [TypeConverter(typeof(CorrosionProtectionTypeConverter))]
        [PropertyCategory("", "strCategoryAdditional", CategorySortOrder.eAdditional)]
        [PropertyDisplayName("strDisplayCorrosionProtectionType")]
        public int CorrosionProtection
        {
            get
            {
                return Wrapper.GetCorrosionProtection();
            }
            set
            {
                Wrapper.SetCorrosionProtection(value);
            }
        }

        [PropertyOrder(PropertySortOrder.eWireDiameter)]
        [TypeConverter(typeof(DefaultIntConverter))]
        [PropertyCategory("", "strCategoryAdditional", CategorySortOrder.eAdditional)]
        [PropertyDisplayName("strDisplayWireDiameter")]
        public int WireDiameter
        {
            get
            {
                // Casting to int drops any fraction toward zero. For example, 5.8 shows as 5, and
                // writing that row back stores 5.0.
                return (int)Wrapper.GetWireDiameter();
            }
            set
            {
                Wrapper.SetWireDiameter((double)value);
            }
        }

        [PropertyOrder(PropertySortOrder.eMeshWidth)]
        [TypeConverter(typeof(DefaultIntConverter))]
        [PropertyCategory("", "strCategoryAdditional", CategorySortOrder.eAdditional)]
        [PropertyDisplayName("strDisplayMeshWidth")]
        public int MeshWidth
        {
            get
            {
                return (int)Wrapper.GetMeshWidth();
            }
            set
            {
                // Widens the int to double. Like WireDiameter, values that are read and then
                // written back lose any fractional part.
                Wrapper.SetMeshWidth((double)value);
            }
        }
        /// <summary>
        /// Creates a new native mesh and sets the wire-mesh type label.
        /// </summary>
        public WireMesh()
        {
            Wrapper = new structure.BaseWireMesh();
            SupportType = Resource.strTypeWireMesh;
        }

        /// <summary>
        /// Wraps the given native mesh as it is and sets the same type label.
        /// </summary>
        public WireMesh(structure.BaseWireMesh src)
        {
            Wrapper = src;
            SupportType = Resource.strTypeWireMesh;
        }

        /// <summary>
        /// Puts a fixed label and a tab before the base class text.
        /// </summary>
        public override string ToString()
        {
            string result = "ShotCrete" + ":\t" + base.ToString();
            return result;
        }
    }
}
