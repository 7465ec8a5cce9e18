/*
 * Points the inherited m_codelist field at structure.BaseCodeList.MaterialTexture for this
 * converter.
 */
namespace PriveLia.RockSupport
{
    public class MaterialTextureConverter : CodeListConverter
    {
        public MaterialTextureConverter()
        {
            this.m_codelist = structure.BaseCodeList.MaterialTexture;
        }
    }
}
