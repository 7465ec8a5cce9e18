/*
 * Points the inherited m_codelist field at structure.BaseCodeList.WaterFrostType for this
 * converter.
 */
namespace PriveLia.RockSupport
{
    public class WaterFrostTypeConverter : CodeListConverter
    {
        public WaterFrostTypeConverter()
        {
            this.m_codelist = structure.BaseCodeList.WaterFrostType;
        }
    }
}
