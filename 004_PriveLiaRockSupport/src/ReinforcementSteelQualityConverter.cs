/*
 * Points the inherited m_codelist field at structure.BaseCodeList.ReinforcementSteelQuality for
 * this converter.
 */
namespace PriveLia.RockSupport
{
    public class ReinforcementSteelQualityConverter : CodeListConverter
    {
        public ReinforcementSteelQualityConverter()
        {
            this.m_codelist = structure.BaseCodeList.ReinforcementSteelQuality;
        }
    }
}
