/*
 * Points the inherited m_codelist field at structure.BaseCodeList.BoltPlateType for this
 * converter.
 */
namespace PriveLia.RockSupport
{
    public class BoltPlateTypeConverter : CodeListConverter
    {
        public BoltPlateTypeConverter()
        {
            this.m_codelist = structure.BaseCodeList.BoltPlateType;
        }
    }
}
