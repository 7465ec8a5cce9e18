/*
 * Points the inherited m_codelist field at structure.BaseCodeList.SupervisionClass for this
 * converter.
 */
namespace PriveLia.RockSupport
{
    public class SupervisionClassConverter : CodeListConverter
    {
        public SupervisionClassConverter()
        {
            this.m_codelist = structure.BaseCodeList.SupervisionClass;
        }
    }
}
