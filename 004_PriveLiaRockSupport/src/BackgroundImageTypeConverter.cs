/*
 * Points the inherited m_codelist field at structure.BaseCodeList.BackgroundImage for this
 * converter.
 */
namespace PriveLia.RockSupport
{
    public class BackgroundImageTypeConverter : CodeListConverter
    {
        public BackgroundImageTypeConverter()
        {
            this.m_codelist = structure.BaseCodeList.BackgroundImage;
        }
    }
}
