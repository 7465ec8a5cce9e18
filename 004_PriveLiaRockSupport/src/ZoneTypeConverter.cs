/*
 * Points the inherited m_codelist field at structure.BaseCodeList.ZoneType for this converter.
 */
namespace PriveLia.RockSupport
{
    public class ZoneTypeConverter : CodeListConverter
    {
        public ZoneTypeConverter()
        {
            this.m_codelist = structure.BaseCodeList.ZoneType;
        }
    }
}
