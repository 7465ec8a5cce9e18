/*
 * Plain settings holder edited by LandUsePlanNationalLUPIdControl: a plan id string, country,
 * county and municipality codes, and two flags, each behind a get/set property with no checks.
 */
using System;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public class LandUsePlanNationalLUPIdOptions
    {
        private string m_NationalLandUsePlanId;
        private string m_CountryCode;
        private string m_CountyCode;
        private string m_MunicipalityCode;
        private Boolean m_PlanIdInHead;
        private Boolean m_PlanIdOnObject;

        /// <summary>
        /// Starts from the same defaults that Reset gives.
        /// </summary>
        public LandUsePlanNationalLUPIdOptions()
        {
            Reset();
        }

        /// <summary>
        /// Defaults: plan id "Municipality", country "NO", empty county and municipality codes, and
        /// both flags false. A control built from these checks the country button.
        /// </summary>
        public void Reset()
        {
            m_NationalLandUsePlanId = "Municipality";
            m_CountryCode = "NO";
            m_CountyCode = "";
            m_MunicipalityCode = "";
            m_PlanIdInHead = false;
            m_PlanIdOnObject = false;
        }

        /// <summary>
        /// Copies all six fields from other; a null other throws NullReferenceException.
        /// </summary>
        public void Assign(LandUsePlanNationalLUPIdOptions other)
        {
            m_NationalLandUsePlanId = other.m_NationalLandUsePlanId;
            m_CountryCode = other.m_CountryCode;
            m_CountyCode = other.m_CountyCode;
            m_MunicipalityCode = other.m_MunicipalityCode;
            m_PlanIdInHead = other.m_PlanIdInHead;
            m_PlanIdOnObject = other.m_PlanIdOnObject;
        }

        public string NationalLandUsePlanId
        {
            set { m_NationalLandUsePlanId = value; }
            get { return m_NationalLandUsePlanId; }
        }

        public string CountryCode
        {
            set { m_CountryCode = value; }
            get { return m_CountryCode; }
        }

        public string CountyCode
        {
            set { m_CountyCode = value; }
            get { return m_CountyCode; }
        }

        public string MunicipalityCode
        {
            set { m_MunicipalityCode = value; }
            get { return m_MunicipalityCode; }
        }

        public Boolean PlanIdInHead
        {
            set { m_PlanIdInHead = value; }
            get { return m_PlanIdInHead; }
        }

        public Boolean PlanIdOnObject
        {
            set { m_PlanIdOnObject = value; }
            get { return m_PlanIdOnObject; }
        }

        /// <summary>
        /// Country, County and Municipality take the values 0, 1 and 2.
        /// </summary>
        public enum AuthorityLevel
        {
            Country = 0,
            County,
            Municipality,
        }
    }
}
