/*
 * Points m_codelist at structure.BaseCodeList.InverseProfileSectorBoundary and sets the inherited
 * bCompulsory and bMirror flags on.
 */
namespace PriveLia.RockSupport
{
    public class InverseProfileBoundaryConverter : CodeListConverter
    {
        public InverseProfileBoundaryConverter()
        {
            this.m_codelist = structure.BaseCodeList.InverseProfileSectorBoundary;
            this.bCompulsory = true;
            this.bMirror = true;
        }
    }
}
