/*
 * Points m_codelist at structure.BaseCodeList.DrillingDirection and sets the inherited bCompulsory
 * flag on.
 */
namespace PriveLia.RockSupport
{
    public class DrillingDirectionTypeConverter : CodeListConverter
    {
        public DrillingDirectionTypeConverter()
        {
            this.m_codelist = structure.BaseCodeList.DrillingDirection;
            this.bCompulsory = true;
        }
    }
}
