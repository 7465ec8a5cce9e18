/*
 * Points the inherited m_codelist field at structure.BaseCodeList.InjectionType for this
 * converter.
 */
namespace PriveLia.RockSupport
{
    public class InjectionTypeConverter : CodeListConverter
    {
        public InjectionTypeConverter()
        {
            this.m_codelist = structure.BaseCodeList.InjectionType;
        }
    }
}
