/*
 * Points the inherited m_codelist field at structure.BaseCodeList.MaterialColor for this
 * converter.
 */
namespace PriveLia.RockSupport
{
    public class MaterialColorConverter : CodeListConverter
    {
        public MaterialColorConverter()
        {
            this.m_codelist = structure.BaseCodeList.MaterialColor;
        }
    }
}
