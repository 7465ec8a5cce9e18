/*
 * Points the inherited m_codelist field at structure.BaseCodeList.DrainageClothType for this
 * converter.
 */
namespace PriveLia.RockSupport
{
    public class DrainageClothTypeConverter : CodeListConverter
    {
        public DrainageClothTypeConverter()
        {
            this.m_codelist = structure.BaseCodeList.DrainageClothType;
        }
    }
}
