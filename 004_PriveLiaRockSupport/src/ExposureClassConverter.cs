/*
 * Points the inherited m_codelist field at structure.BaseCodeList.ExposureClass for this
 * converter.
 */
namespace PriveLia.RockSupport
{
    public class ExposureClassConverter : CodeListConverter
    {
        public ExposureClassConverter()
        {
            this.m_codelist = structure.BaseCodeList.ExposureClass;
        }
    }
}
