/*
 * Points the inherited m_codelist field at structure.BaseCodeList.MaterialStructure for this
 * converter.
 */
namespace PriveLia.RockSupport
{
    public class MaterialStructureConverter : CodeListConverter
    {
        public MaterialStructureConverter()
        {
            this.m_codelist = structure.BaseCodeList.MaterialStructure;
        }
    }
}
