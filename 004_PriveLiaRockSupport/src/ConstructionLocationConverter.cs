/*
 * Points m_codelist at structure.BaseCodeList.ConstructionLocation and sets the inherited
 * bCompulsory flag on.
 */
namespace PriveLia.RockSupport
{
    public class ConstructionLocationConverter : CodeListConverter
    {
        public ConstructionLocationConverter()
        {
            this.m_codelist = structure.BaseCodeList.ConstructionLocation;
            this.bCompulsory = true;
        }
    }
}
