/*
 * Points the inherited m_codelist field at structure.BaseCodeList.RockSupportMaterialType for this
 * converter.
 */
namespace PriveLia.RockSupport
{
    public class RockSupportMaterialTypeConverter : CodeListConverter
    {
        public RockSupportMaterialTypeConverter()
        {
            this.m_codelist = structure.BaseCodeList.RockSupportMaterialType;
        }
    }
}
