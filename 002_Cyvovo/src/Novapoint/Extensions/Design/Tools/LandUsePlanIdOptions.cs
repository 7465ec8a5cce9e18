/*
 * Holds the plan identifier and municipality code entered in LandUsePlanIdControl, plus in-head
 * and on-object flags for each of them. The constructor calls Reset, so both strings start empty
 * rather than null and all four flags start false; Assign copies all six fields from another
 * instance.
 */
namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public class LandUsePlanIdOptions
    {
        public LandUsePlanIdOptions()
        {
            Reset();
        }

        public void Reset()
        {
            m_PlanId = "";
            m_PlanIdInHead = false;
            m_PlanIdOnObject = false;
            m_MunicipalityCode = "";
            m_MunicipialityInHead = false;
            m_MunicipialityOnObject = false;
        }

        public void Assign(LandUsePlanIdOptions other)
        {
            // Copies field by field rather than sharing the reference, so later edits to either
            // instance leave the other unchanged; a null argument throws NullReferenceException.
            m_PlanId = other.m_PlanId;
            m_PlanIdInHead = other.m_PlanIdInHead;
            m_PlanIdOnObject = other.m_PlanIdOnObject;
            m_MunicipalityCode = other.m_MunicipalityCode;
            m_MunicipialityInHead = other.m_MunicipialityInHead;
            m_MunicipialityOnObject = other.m_MunicipialityOnObject;
        }

        public string PlanId
        {
            get { return m_PlanId; }
            set { m_PlanId = value; }
        }

        public bool PlanIdInHead
        {
            get { return m_PlanIdInHead; }
            set { m_PlanIdInHead = value; }
        }

        public bool PlanIdOnObject
        {
            get { return m_PlanIdOnObject; }
            set { m_PlanIdOnObject = value; }
        }

        /// <summary>
        /// Written by the control as the code combo's text, which may be a padded four-digit code
        /// or whatever the user typed.
        /// </summary>
        public string MunicipalityCode
        {
            get { return m_MunicipalityCode; }
            set { m_MunicipalityCode = value; }
        }

        public bool MunicipialityInHead
        {
            get { return m_MunicipialityInHead; }
            set { m_MunicipialityInHead = value; }
        }

        public bool MunicipialityOnObject
        {
            get { return m_MunicipialityOnObject; }
            set { m_MunicipialityOnObject = value; }
        }

        private string m_PlanId;
        private bool m_PlanIdInHead;
        private bool m_PlanIdOnObject;
        private string m_MunicipalityCode;
        private bool m_MunicipialityInHead;
        private bool m_MunicipialityOnObject;
    }
}
