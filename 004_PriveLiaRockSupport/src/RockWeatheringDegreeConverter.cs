/*
 * Points the inherited m_codelist field at structure.BaseCodeList.RockWeatheringDegree for this
 * converter.
 */
namespace PriveLia.RockSupport
{
    public class RockWeatheringDegreeConverter : CodeListConverter
    {
        public RockWeatheringDegreeConverter()
        {
            this.m_codelist = structure.BaseCodeList.RockWeatheringDegree;
        }
    }
}
