/*
 * Points the inherited m_codelist field at structure.BaseCodeList.MaterialStrength for this
 * converter.
 */
namespace PriveLia.RockSupport
{
    public class MaterialStrengthConverter : CodeListConverter
    {
        public MaterialStrengthConverter()
        {
            this.m_codelist = structure.BaseCodeList.MaterialStrength;
        }
    }
}
