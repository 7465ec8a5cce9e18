/*
 * Stores the medium value and a flag that the control mirrors in its check box. Reset, which the
 * constructor calls, starts with an empty value and the flag true, and Assign copies both fields
 * from another instance.
 */
namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public class LandUsePlanMediumOptions
    {
        public LandUsePlanMediumOptions()
        {
            this.Reset();
        }

        public void Reset()
        {
            m_Medium = "";
            m_MediumOnObject = true;
        }

        public void Assign(LandUsePlanMediumOptions other)
        {
            m_Medium = other.m_Medium;
            m_MediumOnObject = other.m_MediumOnObject;
        }

        public string Medium
        {
            get { return m_Medium; }
            set { m_Medium = value; }
        }

        public bool MediumOnObject
        {
            get { return m_MediumOnObject; }
            set { m_MediumOnObject = value; }
        }

        private string m_Medium;
        private bool m_MediumOnObject;
    }
}
