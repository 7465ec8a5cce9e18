/*
 * Points m_codelist at structure.BaseCodeList.EnergyAbsorptionClass and sets the inherited
 * bCompulsory flag on.
 */
namespace PriveLia.RockSupport
{
    public class EnergyAbsorptionClassConverter : CodeListConverter
    {
        public EnergyAbsorptionClassConverter()
        {
            this.bCompulsory = true;
            this.m_codelist = structure.BaseCodeList.EnergyAbsorptionClass;
        }
    }
}
