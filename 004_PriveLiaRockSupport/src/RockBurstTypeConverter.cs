/*
 * Points the inherited m_codelist field at structure.BaseCodeList.RockBurst for this converter.
 */
namespace PriveLia.RockSupport
{
    public class RockBurstTypeConverter : CodeListConverter
    {
        public RockBurstTypeConverter()
        {
            this.m_codelist = structure.BaseCodeList.RockBurst;
        }
    }
}
