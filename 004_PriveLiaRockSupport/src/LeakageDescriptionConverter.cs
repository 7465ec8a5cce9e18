/*
 * Points the inherited m_codelist field at structure.BaseCodeList.LeakageDescription for this
 * converter.
 */
namespace PriveLia.RockSupport
{
    public class LeakageDescriptionConverter : CodeListConverter
    {
        public LeakageDescriptionConverter()
        {
            this.m_codelist = structure.BaseCodeList.LeakageDescription;
        }
    }
}
