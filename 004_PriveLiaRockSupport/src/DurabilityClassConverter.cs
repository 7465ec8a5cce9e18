/*
 * Points m_codelist at structure.BaseCodeList.DurabilityClass and sets the inherited bCompulsory
 * flag on.
 */
namespace PriveLia.RockSupport
{
    public class DurabilityClassConverter : CodeListConverter
    {
        public DurabilityClassConverter()
        {
            this.bCompulsory = true;
            this.m_codelist = structure.BaseCodeList.DurabilityClass;
        }
    }
}
