/*
 * Points the inherited m_codelist field at structure.BaseCodeList.AdditiveCompoundType for this
 * converter.
 */
namespace PriveLia.RockSupport
{
    public class AdditiveCompoundTypeConverter : CodeListConverter
    {
        public AdditiveCompoundTypeConverter()
        {
            this.m_codelist = structure.BaseCodeList.AdditiveCompoundType;
        }
    }
}
