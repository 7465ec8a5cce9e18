/*
 * Points the inherited m_codelist field at structure.BaseCodeList.CorrosionProtectionType for this
 * converter.
 */
namespace PriveLia.RockSupport
{
    public class CorrosionProtectionTypeConverter : CodeListConverter
    {
        public CorrosionProtectionTypeConverter()
        {
            this.m_codelist = structure.BaseCodeList.CorrosionProtectionType;
        }
    }
}
