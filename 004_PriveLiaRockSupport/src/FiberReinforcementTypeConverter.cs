/*
 * Points the inherited m_codelist field at structure.BaseCodeList.FiberReinforcementType for this
 * converter.
 */
namespace PriveLia.RockSupport
{
    public class FiberReinforcementTypeConverter : CodeListConverter
    {
        public FiberReinforcementTypeConverter()
        {
            this.m_codelist = structure.BaseCodeList.FiberReinforcementType;
        }
    }
}
