// Stand-in for the native model engine's feature catalogue API (the type registry as objects, built and saved).

using System.Collections.Generic;

namespace Cyvovo.Beldalio.Core.IO.Quadri
{
    /// <summary>
    /// The place of an attribute type in a feature type: its number there and the constraints (legal values) it has there.
    /// </summary>
    public class Nf_Context
    {

        private int m_No;

        public readonly List<Nf_Constraint> Constraints = new List<Nf_Constraint>();

        public int getNo() { return m_No; }

        public void setNo(int no) { m_No = no; }

        public void addConstraint(Nf_Constraint constraint)
        {
            if (!Constraints.Contains(constraint))
            {
                Constraints.Add(constraint);
            }
        }
    }
}
