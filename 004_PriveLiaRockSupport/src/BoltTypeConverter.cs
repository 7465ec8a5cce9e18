/*
 * Points m_codelist at structure.BaseCodeList.BoltType and sets the inherited bCompulsory flag.
 */
namespace PriveLia.RockSupport
{
    public class BoltTypeConverter : CodeListConverter
    {
        public BoltTypeConverter()
        {
            this.m_codelist = structure.BaseCodeList.BoltType;
            this.bCompulsory = true;
        }
    }
}
