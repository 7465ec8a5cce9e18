/*
 * Points the inherited m_codelist field at structure.BaseCodeList.MaterialType for this converter.
 */
namespace PriveLia.RockSupport
{
    public class MaterialTypeConverter : CodeListConverter
    {
        public MaterialTypeConverter()
        {
            this.m_codelist = structure.BaseCodeList.MaterialType;
        }
    }
}
