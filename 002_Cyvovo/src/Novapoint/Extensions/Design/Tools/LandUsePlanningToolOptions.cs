/*
 * Holds land use plan settings: plan type, standard, the list of possible plan types and a set of
 * plan metadata strings such as dates, accuracy, medium and plan id codes. The metadata mirrors
 * four sub-option objects created with the instance. UpdateFromSubOptions pulls values from them
 * into this object, and UpdateToSubOptions pushes them back. Only PlanType, Standard and
 * PossiblePlanTypes raise NotifyChange; the metadata properties just store the value.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.Tools;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public class LandUsePlanningToolOptions : AttachedProjectAndConversionFileToolOptions
    {
        #region Member variables

        private string m_PlanType;
        private string m_Standard;
        private List<string> m_PossiblePlanTypes;
        private string m_FirstDigitalizationDate;
        private string m_UpdateDate;
        private string m_MeasurementMethod;
        private string m_Accuracy;
        private string m_CountryCode;
        private string m_CountyCode;
        private string m_MunicipalityCode;
        private string m_PlanId;
        private string m_Medium;

        #endregion

        /// <summary>
        /// True when Standard contains any of the substrings 3.4, 4.0, 4.1 or 4.2: a standard
        /// naming 4.2 gives true, one naming 5.0 gives false. It decides which id sub-option
        /// UpdateFromSubOptions reads. Standard must not be null here, since Contains is called on
        /// it.
        /// </summary>
        public bool useOldPlanId
        {
            get
            {
                return Standard.Contains("3.4") ||
                       Standard.Contains("4.0") ||
                       Standard.Contains("4.1") ||
                       Standard.Contains("4.2");
            }
        }

        public LandUsePlanQualityOptions LandUsePlanQualityOption
        {
            get { return m_LandUsePlanQualityOption; }
        }

        public LandUsePlanNationalLUPIdOptions LandUsePlanNationalLUPIdOption
        {
            get { return m_LandUsePlanNationalLUPIdOption; }
        }

        public LandUsePlanMediumOptions LandUsePlanMediumOption
        {
            get { return m_LandUsePlanMediumOption; }
        }

        public LandUsePlanIdOptions LandUsePlanIdOption
        {
            get { return m_LandUsePlanIdOption; }
        }

        /// <summary>
        /// Quality and medium values are always copied. The id fields are copied only in the norway
        /// environment, and then from exactly one source: the plan id option when useOldPlanId is
        /// true, else the national plan id option, which also supplies country and county codes.
        /// Otherwise, and for fields the chosen source does not supply, the earlier values remain.
        /// </summary>
        public void UpdateFromSubOptions()
        {
            m_FirstDigitalizationDate = LandUsePlanQualityOption.FirstDigitalizationDate;
            m_UpdateDate = LandUsePlanQualityOption.UpdateDate;
            m_MeasurementMethod = LandUsePlanQualityOption.MeasuremenMethod;
            m_Accuracy = LandUsePlanQualityOption.Accuracy;

            m_Medium = LandUsePlanMediumOption.Medium;

            //do not read from either option if country is not norway
            if (Novapoint.Instance.Environment.CountryCode.ToLower() == "norway")
            {
                if (useOldPlanId)
                {
                    m_PlanId = LandUsePlanIdOption.PlanId;
                    m_MunicipalityCode = LandUsePlanIdOption.MunicipalityCode;
                }
                else
                {
                    m_CountryCode = LandUsePlanNationalLUPIdOption.CountryCode;
                    m_CountyCode = LandUsePlanNationalLUPIdOption.CountyCode;
                    m_MunicipalityCode = LandUsePlanNationalLUPIdOption.MunicipalityCode;
                    m_PlanId = LandUsePlanNationalLUPIdOption.NationalLandUsePlanId;
                }



            }
        }

        /// <summary>
        /// Writes every field back without conditions, so MunicipalityCode and PlanId reach both id
        /// sub-options, whichever one they were read from.
        /// </summary>
        public void UpdateToSubOptions()
        {
            LandUsePlanQualityOption.FirstDigitalizationDate = m_FirstDigitalizationDate;
            LandUsePlanQualityOption.UpdateDate = m_UpdateDate;
            LandUsePlanQualityOption.MeasuremenMethod = m_MeasurementMethod;
            LandUsePlanQualityOption.Accuracy = m_Accuracy;

            LandUsePlanNationalLUPIdOption.NationalLandUsePlanId = m_PlanId;
            LandUsePlanNationalLUPIdOption.CountryCode = m_CountryCode;
            LandUsePlanNationalLUPIdOption.CountyCode = m_CountyCode;
            LandUsePlanNationalLUPIdOption.MunicipalityCode = m_MunicipalityCode;

            LandUsePlanIdOption.MunicipalityCode = m_MunicipalityCode;
            LandUsePlanIdOption.PlanId = m_PlanId;

            LandUsePlanMediumOption.Medium = m_Medium;
        }

        public string FirstDigitalizationDate
        {
            get { return m_FirstDigitalizationDate; }
            set { m_FirstDigitalizationDate = value; }
        }

        public string UpdateDate
        {
            get { return m_UpdateDate; }
            set { m_UpdateDate = value; }
        }

        public string MeasuremenMethod
        {
            get { return m_MeasurementMethod; }
            set { m_MeasurementMethod = value; }
        }

        public string Accuracy
        {
            get { return m_Accuracy; }
            set { m_Accuracy = value; }
        }

        public string CountryCode
        {
            get { return m_CountryCode; }
            set { m_CountryCode = value; }
        }

        public string CountyCode
        {
            get { return m_CountyCode; }
            set { m_CountyCode = value; }
        }

        public string MunicipalityCode
        {
            get { return m_MunicipalityCode; }
            set { m_MunicipalityCode = value; }
        }

        public string PlanId
        {
            get { return m_PlanId; }
            set { m_PlanId = value; }
        }

        public string Medium
        {
            get { return m_Medium; }
            set { m_Medium = value; }
        }

        public string PlanType
        {
            get { return m_PlanType; }
            set
            {
                if (value != m_PlanType)
                {
                    m_PlanType = value;
                    NotifyChange();
                }
            }
        }

        public string Standard
        {
            get { return m_Standard; }
            set
            {
                if (value != m_Standard)
                {
                    m_Standard = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// Reference comparison: a different list with the same entries still raises NotifyChange.
        /// </summary>
        public List<string> PossiblePlanTypes
        {
            get { return m_PossiblePlanTypes; }
            set
            {
                if (value != m_PossiblePlanTypes)
                {
                    m_PossiblePlanTypes = value;
                    NotifyChange();
                }
            }
        }

        #region methods

        /// <summary>
        /// Clears only the base state, PlanType, Standard and PossiblePlanTypes; the metadata
        /// strings and the sub-options keep their values.
        /// </summary>
        public override void Reset()
        {
            BeginUpdate();
            try
            {
                base.Reset();
                PlanType = null;
                Standard = null;
                PossiblePlanTypes = null;
            }
            finally
            {
                EndUpdate();
            }
        }

        #endregion

        #region option fields

        /// <summary>
        /// Created with the instance; the public properties only read these fields.
        /// </summary>
        protected LandUsePlanQualityOptions m_LandUsePlanQualityOption = new LandUsePlanQualityOptions();
        protected LandUsePlanNationalLUPIdOptions m_LandUsePlanNationalLUPIdOption = new LandUsePlanNationalLUPIdOptions();
        protected LandUsePlanMediumOptions m_LandUsePlanMediumOption = new LandUsePlanMediumOptions();
        protected LandUsePlanIdOptions m_LandUsePlanIdOption = new LandUsePlanIdOptions();

        #endregion



    }
}
