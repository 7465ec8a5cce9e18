// Stand-in for the native model engine's feature catalogue API (the type registry as objects, built and saved).

namespace Cyvovo.Beldalio.Core.IO.Quadri
{
    /// <summary>
    /// A constraint on an attribute type's values, valid from a start to an end date, numbered.
    /// </summary>
    public abstract class Nf_Constraint : Nf_Object
    {

        private System.DateTime? m_StartDate;
        private System.DateTime? m_EndDate;
        private int m_No;

        public System.DateTime? getStartDate() { return m_StartDate; }

        public void setStartDate(System.DateTime? startDate) { m_StartDate = startDate; }

        public System.DateTime? getEndDate() { return m_EndDate; }

        public void setEndDate(System.DateTime? endDate) { m_EndDate = endDate; }

        public int getNo() { return m_No; }

        public void setNo(int no) { m_No = no; }
    }
}
