// Stand-in for the native model engine's feature catalogue API (the type registry as objects, built and saved).

using System.Collections.Generic;

namespace Cyvovo.Beldalio.Core.IO.Quadri
{
    /// <summary>
    /// An attribute type: its names, caption, description, number, flags and constraints (legal values).
    /// </summary>
    public abstract class Nf_AttributeType : Nf_Object
    {

        private string m_ShortName = string.Empty;
        private string m_Caption = string.Empty;
        private string m_Description = string.Empty;
        private int m_No;
        private bool m_Derived;
        private bool m_Mandatory;
        private bool m_ReadOnly;
        private readonly List<Nf_Constraint> m_Constraints = new List<Nf_Constraint>();

        public string getShortName() { return m_ShortName; }

        public void setShortName(string shortName) { m_ShortName = shortName ?? string.Empty; }

        public string getCaption() { return m_Caption; }

        public void setCaption(string caption) { m_Caption = caption ?? string.Empty; }

        public string getDescription() { return m_Description; }

        public void setDescription(string description) { m_Description = description ?? string.Empty; }

        public int getNo() { return m_No; }

        public void setNo(int no) { m_No = no; }

        public bool isDerived() { return m_Derived; }

        public void setDerived(bool derived) { m_Derived = derived; }

        public bool isMandatory() { return m_Mandatory; }

        public void setMandatory(bool mandatory) { m_Mandatory = mandatory; }

        public bool isReadOnly() { return m_ReadOnly; }

        public void setReadOnly(bool readOnly) { m_ReadOnly = readOnly; }

        public long numConstraints() { return m_Constraints.Count; }

        public Nf_Constraint getConstraint(uint index) { return m_Constraints[(int)index]; }

        public void addConstraint(Nf_Constraint constraint) { m_Constraints.Add(constraint); }
    }
}
