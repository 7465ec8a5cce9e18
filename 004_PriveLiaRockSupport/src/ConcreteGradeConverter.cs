/*
 * Points m_codelist at structure.BaseCodeList.ConcreteGrade and sets the inherited bCompulsory
 * flag.
 */
namespace PriveLia.RockSupport
{
    public class ConcreteGradeConverter : CodeListConverter
    {
        public ConcreteGradeConverter()
        {
            this.bCompulsory = true;
            this.m_codelist = structure.BaseCodeList.ConcreteGrade;
        }
    }
}
