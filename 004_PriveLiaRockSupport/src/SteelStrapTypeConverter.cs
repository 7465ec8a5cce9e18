/*
 * Points the inherited m_codelist field at structure.BaseCodeList.SteelStrapType for this
 * converter.
 */
namespace PriveLia.RockSupport
{
    public class SteelStrapTypeConverter : CodeListConverter
    {
        public SteelStrapTypeConverter()
        {
            this.m_codelist = structure.BaseCodeList.SteelStrapType;
        }
    }
}
