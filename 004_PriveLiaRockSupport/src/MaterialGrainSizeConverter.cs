/*
 * Points the inherited m_codelist field at structure.BaseCodeList.MaterialGrainSize for this
 * converter.
 */
namespace PriveLia.RockSupport
{
    public class MaterialGrainSizeConverter : CodeListConverter
    {
        public MaterialGrainSizeConverter()
        {
            this.m_codelist = structure.BaseCodeList.MaterialGrainSize;
        }
    }
}
