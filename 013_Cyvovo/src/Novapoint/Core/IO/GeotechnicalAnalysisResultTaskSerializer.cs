/*
 * Describes a geotechnical analysis result task as a set of named, typed task properties and
 * exposes each as a strongly typed C# property. The static SetupDefinition builds one
 * TaskTypeDefinition and hands it to the base constructor. That definition combines the TAG, a
 * localized name and description, a 16-pixel icon resource, an array of property definitions and
 * version 1.0. Each public property then reads or writes its value through the base class's typed
 * getters and setters, keyed by the matching static TaskPropertyDefinition. Those definitions are
 * the shared state linking the schema to the accessors. Getters substitute defaults where a
 * non-nullable result or a fallback text is needed.
 */
using System;
using System.Collections.Generic;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// The class adds no instance fields, so every value lives in the base class's property
    /// storage. Every instance gets an equivalent definition, because SetupDefinition takes no
    /// input.
    /// </summary>
    public class GeotechnicalAnalysisResultTaskSerializer : GeoSuiteSerializerBaseConversionFile
    {
        /// <summary>
        /// Passed as the first argument of the TaskTypeDefinition to identify this task type. Being
        /// const, its value is compiled into any code that references it, so changing it requires
        /// that code to be recompiled.
        /// </summary>
        public const string TAG = "GeotechnicalAnalysisResult";
        /// <summary>
        /// SetupDefinition is called inside the base-constructor call, which is why it must be
        /// static: no instance exists yet at that point.
        /// </summary>
        public GeotechnicalAnalysisResultTaskSerializer() : base(SetupDefinition())
        {
        }

        /// <summary>
        /// The property-definition fields are declared below this method but are already
        /// initialized when it runs. Static field initializers run during type initialization,
        /// before any instance constructor can call this method. The array order is the order in
        /// which the definitions are handed to TaskTypeDefinition.
        /// </summary>
        private static TaskTypeDefinition SetupDefinition()
        {
            // Besides the property array, the call passes null, false and m_CurrentVersion, so the
            // definition carries version 1.0.
            return  new TaskTypeDefinition(
                    TAG,
                    Properties.Resources.GeotechnicalAnalysisResultTaskSerializer_NAME,
                    Properties.Resources.GeotechnicalAnalysisResultTaskSerializer_DESCRIPTION,
                    ConfigurationResources.TaskType_AnalysisResult_16,
                    new[]
                    {
                        m_InputFeaturesPropDef,
                        m_CreatedAnalysisResultFeaturesPropDef,
                        m_StartDate,
                        m_OwnerOrganisationName,
                        m_OwnerOrganisationNumber,
                        m_PrincipalInvestigatorOrganisationName,
                        m_PrincipalInvestigatorOrganisationNumber,
                        m_PrincipalInvestigatorPersonName,
                        m_PrincipalInvestigatorEMail,
                        m_AnalysisDateTime,
                        m_CalculationMethod,
                        m_CalculationProgram,
                        m_CalculationDescription,
                        m_AnalysisDateTimeIsSet,
                        m_AttachmentsPropDef
                    }
                    , null
                    , false
                    , m_CurrentVersion);
        }

        /// <summary>
        /// First entry in the definition array. Its NormalInputQuery type is why
        /// InputFeaturesSelection reads and writes it as a QuadriSelection through GetSelection and
        /// SetSelection.
        /// </summary>
        protected static readonly TaskPropertyDefinition m_InputFeaturesPropDef =
            new TaskPropertyDefinition("INPUTFEATURES",
                                       Properties.Resources.GeotechnicalAnalysisResult_INPUTFEATURES_PROPERTY_CAPTION,
                                       Properties.Resources.GeotechnicalAnalysisResult_INPUTFEATURES_PROPERTY_DESCRIPTION,
                                       TaskPropertyType.NormalInputQuery);

        protected static readonly TaskPropertyDefinition m_SelectedFeatureTypePropDef =
            new TaskPropertyDefinition("SELECTEDFEATURETYPE",
                                       Properties.Resources.GeotechnicalAnalysisResult_SELECTEDFEATURETYPE_PROPERTY_CAPTION,
                                       Properties.Resources.GeotechnicalAnalysisResult_SELECTEDFEATURETYPE_PROPERTY_DESCRIPTION,
                                       TaskPropertyType.Integer, false, true);

        /// <summary>
        /// This and CREATEDANALYSISRESULTFEATURES are both IntegerList properties, surfaced as
        /// List&lt;int&gt; through GetIntegerListProperty and SetIntegerListProperty.
        /// </summary>
        protected static readonly TaskPropertyDefinition m_ResultingFeatureTypesPropDef =
            new TaskPropertyDefinition("RESULTINGFEATURETYPES",
                                       Properties.Resources.GeotechnicalAnalysisResult_RESULTINGFEATURETYPES_PROPERTY_CAPTION,
                                       Properties.Resources.GeotechnicalAnalysisResult_RESULTINGFEATURETYPES_PROPERTY_DESCRIPTION,
                                       TaskPropertyType.IntegerList, false, true);

        protected static readonly TaskPropertyDefinition m_CreatedAnalysisResultFeaturesPropDef =
            new TaskPropertyDefinition("CREATEDANALYSISRESULTFEATURES",
                                       Properties.Resources.GeotechnicalAnalysisResult_CREATEDANALYSISRESULTFEATURES_PROPERTY_CAPTION,
                                       Properties.Resources.GeotechnicalAnalysisResult_CREATEDANALYSISRESULTFEATURES_PROPERTY_DESCRIPTION,
                                       TaskPropertyType.IntegerList, false, true);

        /// <summary>
        /// Read through Phase, whose getter falls back to an enum description text when no string
        /// is stored.
        /// </summary>
        protected static readonly TaskPropertyDefinition m_Phase =
            new TaskPropertyDefinition("PHASE",
                                       Properties.Resources.PHASE_PROPERTY_CAPTION,
                                       Properties.Resources.PHASE_PROPERTY_DESCRIPTION, TaskPropertyType.String, true, true);

        /// <summary>
        /// Date-typed. The store hands back an int date, which StartDate wraps in a QuadriDateTime.
        /// </summary>
        protected static readonly TaskPropertyDefinition m_StartDate =
            new TaskPropertyDefinition("FEATURES_STARTDATE",
                                       Properties.Resources.FeaturesStartDate_PROPERTY_CAPTION,
                                       Properties.Resources.FeaturesStartDate_DESCRIPTION, TaskPropertyType.Date, true, true);

        protected static readonly TaskPropertyDefinition m_OwnerOrganisationName =
            new TaskPropertyDefinition("OWNERORGANISATIONNAME",
                                       Properties.Resources.GeotechnicalAnalysisResult_OWNERORGANISATIONNAME_PROPERTY_CAPTION,
                                       Properties.Resources.GeotechnicalAnalysisResult_OWNERORGANISATIONNAME_PROPERTY_DESCRIPTION,
                                       TaskPropertyType.String, true, true);

        protected static readonly TaskPropertyDefinition m_OwnerOrganisationNumber =
            new TaskPropertyDefinition("OWNERORGANISATIONNUMBER",
                                       Properties.Resources.GeotechnicalAnalysisResult_OWNERORGANISATIONNUMBER_PROPERTY_CAPTION,
                                       Properties.Resources.GeotechnicalAnalysisResult_OWNERORGANISATIONNUMBER_PROPERTY_DESCRIPTION,
                                       TaskPropertyType.String, true, true);

        protected static readonly TaskPropertyDefinition m_PrincipalInvestigatorOrganisationName =
            new TaskPropertyDefinition("PRINCIPALINVESTIGATORORGANISATIONNAME",
                                       Properties.Resources.GeotechnicalAnalysisResult_PRINCIPALINVESTIGATORORGANISATIONNAME_PROPERTY_CAPTION,
                                       Properties.Resources.GeotechnicalAnalysisResult_PRINCIPALINVESTIGATORORGANISATIONNAME_PROPERTY_DESCRIPTION,
                                       TaskPropertyType.String, true, true);

        protected static readonly TaskPropertyDefinition
            m_PrincipalInvestigatorOrganisationNumber =
                new TaskPropertyDefinition("PRINCIPALINVESTIGATORORGANISATIONNUMBER",
                                           Properties.Resources
                                                     .GeotechnicalAnalysisResult_PRINCIPALINVESTIGATORORGANISATIONNUMBER_PROPERTY_CAPTION,
                                           Properties.Resources
                                                     .GeotechnicalAnalysisResult_PRINCIPALINVESTIGATORORGANISATIONNUMBER_PROPERTY_DESCRIPTION,
                                           TaskPropertyType.String, true, true);

        protected static readonly TaskPropertyDefinition m_PrincipalInvestigatorPersonName =
            new TaskPropertyDefinition("PRINCIPALINVESTIGATORPERSONNAME",
                                       Properties.Resources.GeotechnicalAnalysisResult_PRINCIPALINVESTIGATORPERSONNAME_PROPERTY_CAPTION,
                                       Properties.Resources.GeotechnicalAnalysisResult_PRINCIPALINVESTIGATORPERSONNAME_PROPERTY_DESCRIPTION,
                                       TaskPropertyType.String, true, true);

        /// <summary>
        /// The key string is PRINCIPALINVESTIGATORPERSONEMAIL, not a form of this field's name. The
        /// definition carries the key, not the field name, so renaming the field leaves the key
        /// unchanged.
        /// </summary>
        protected static readonly TaskPropertyDefinition m_PrincipalInvestigatorEMail =
            new TaskPropertyDefinition("PRINCIPALINVESTIGATORPERSONEMAIL",
                                       Properties.Resources.GeotechnicalAnalysisResult_PRINCIPALINVESTIGATORPERSONEMAIL_PROPERTY_CAPTION,
                                       Properties.Resources.GeotechnicalAnalysisResult_PRINCIPALINVESTIGATORPERSONEMAIL_PROPERTY_DESCRIPTION,
                                       TaskPropertyType.String, true, true);

        /// <summary>
        /// Date-typed like FEATURES_STARTDATE, so AnalysisDateTime applies the same
        /// int-to-QuadriDateTime conversion as StartDate.
        /// </summary>
        protected static readonly TaskPropertyDefinition m_AnalysisDateTime =
            new TaskPropertyDefinition("ANALYSISDATETIME", Properties.Resources.GeotechnicalAnalysisResult_ANALYSISDATETIME_PROPERTY_CAPTION, Properties.Resources.GeotechnicalAnalysisResult_ANALYSISDATETIME_PROPERTY_DESCRIPTION, TaskPropertyType.Date, true, true);

        protected static readonly TaskPropertyDefinition m_CalculationMethod =
            new TaskPropertyDefinition("CALCULATIONMETHOD",
                                       Properties.Resources.GeotechnicalAnalysisResult_CALCULATIONMETHOD_PROPERTY_CAPTION,
                                       Properties.Resources.GeotechnicalAnalysisResult_CALCULATIONMETHOD_PROPERTY_DESCRIPTION,
                                       TaskPropertyType.String, true, true);

        protected static readonly TaskPropertyDefinition m_CalculationProgram =
            new TaskPropertyDefinition("CALCULATIONPROGRAM",
                                       Properties.Resources.GeotechnicalAnalysisResult_CALCULATIONPROGRAM_PROPERTY_CAPTION,
                                       Properties.Resources.GeotechnicalAnalysisResult_CALCULATIONPROGRAM_PROPERTY_DESCRIPTION,
                                       TaskPropertyType.String, true, true);

        protected static readonly TaskPropertyDefinition m_CalculationDescription =
            new TaskPropertyDefinition("CALCULATIONDESCRIPTION",
                                       Properties.Resources.GeotechnicalAnalysisResult_CALCULATIONDESCRIPTION_PROPERTY_CAPTION,
                                       Properties.Resources.GeotechnicalAnalysisResult_CALCULATIONDESCRIPTION_PROPERTY_DESCRIPTION,
                                       TaskPropertyType.String, true, true);

        /// <summary>
        /// A Boolean stored independently of ANALYSISDATETIME. Writing AnalysisDateTime only calls
        /// SetDateProperty, so this flag must be set separately through AnalysisDateTimeIsSet.
        /// </summary>
        protected static readonly TaskPropertyDefinition m_AnalysisDateTimeIsSet =
            new TaskPropertyDefinition("ANALYSISDATETIMEISSET",
                                       Properties.Resources.GeotechnicalAnalysisResult_ANALYSISDATETIMEISSET_PROPERTY_CAPTION,
                                       Properties.Resources.GeotechnicalAnalysisResult_ANALYSISDATETIMEISSET_PROPERTY_DESCRIPTION,
                                       TaskPropertyType.Boolean, true, true);

        /// <summary>
        /// A StringList property, exposed as List&lt;string&gt; through Attachments.
        /// </summary>
        protected static readonly TaskPropertyDefinition m_AttachmentsPropDef =
        new TaskPropertyDefinition("ATTACHMENTS", Properties.Resources.GeotechnicalAnalysisResult_ATTACHMENTS_PROPERTY_CAPTION, Properties.Resources.GeotechnicalAnalysisResult_ATTACHMENTS_PROPERTY_DESCRIPTION, TaskPropertyType.StringList, true, true);

        /// <summary>
        /// Version 1.0, passed as the last argument of the TaskTypeDefinition built in
        /// SetupDefinition.
        /// </summary>
        private static readonly Version m_CurrentVersion = new Version(1, 0);

        #region Properties

        public QuadriSelection InputFeaturesSelection
        {
            get => GetSelection(m_InputFeaturesPropDef);
            set => SetSelection(m_InputFeaturesPropDef, value);
        }

        /// <summary>
        /// The getter passes GetIntegerProperty's nullable result through unchanged. The setter
        /// calls GetValueOrDefault, so assigning null stores 0, and a null assignment is
        /// indistinguishable in storage from an explicit 0.
        /// </summary>
        public int? SelectedFeatureType
        {
            get => GetIntegerProperty(m_SelectedFeatureTypePropDef);
            set => SetIntegerProperty(m_SelectedFeatureTypePropDef, value.GetValueOrDefault());
        }

        public List<int> ResultingFeatureTypes
        {
            get => GetIntegerListProperty(m_ResultingFeatureTypesPropDef);
            set => SetIntegerListProperty(m_ResultingFeatureTypesPropDef, value);
        }

        public List<int> CreatedAnalysisResultFeatures
        {
            get => GetIntegerListProperty(m_CreatedAnalysisResultFeaturesPropDef);
            set => SetIntegerListProperty(m_CreatedAnalysisResultFeaturesPropDef, value);
        }

        /// <summary>
        /// When GetStringProperty yields null, the getter returns the description text of
        /// QuadriPhaseAttributeEnumType.InputEnvironment instead of null.
        /// </summary>
        public string Phase
        {
            get => GetStringProperty(m_Phase) ?? EnumTypeHelper<QuadriPhaseAttributeEnumType>.GetDescription(QuadriPhaseAttributeEnumType.InputEnvironment);
            set => SetStringProperty(m_Phase, value);
        }

        /// <summary>
        /// Reads wrap the stored int as QuadriDateTime(date, 0), or return a default QuadriDateTime
        /// when nothing is stored. Writes keep only value.Date, and reads always pass 0 as the
        /// second argument, so only the Date part is carried across a write and read.
        /// </summary>
        public QuadriDateTime StartDate
        {
            get => GetDateProperty(m_StartDate) is int date ? new QuadriDateTime(date, 0) : new QuadriDateTime();
            set => SetDateProperty(m_StartDate, value.Date);
        }

        public string OwnerOrganisationName
        {
            get => GetStringProperty(m_OwnerOrganisationName);
            set => SetStringProperty(m_OwnerOrganisationName, value);
        }

        public string OwnerOrganisationNumber
        {
            get => GetStringProperty(m_OwnerOrganisationNumber);
            set => SetStringProperty(m_OwnerOrganisationNumber, value);
        }

        public string PrincipalInvestigatorOrganisationName
        {
            get => GetStringProperty(m_PrincipalInvestigatorOrganisationName);
            set => SetStringProperty(m_PrincipalInvestigatorOrganisationName, value);
        }

        public string PrincipalInvestigatorOrganisationNumber
        {
            get => GetStringProperty(m_PrincipalInvestigatorOrganisationNumber);
            set => SetStringProperty(m_PrincipalInvestigatorOrganisationNumber, value);
        }

        public string PrincipalInvestigatorPersonName
        {
            get => GetStringProperty(m_PrincipalInvestigatorPersonName);
            set => SetStringProperty(m_PrincipalInvestigatorPersonName, value);
        }

        public string PrincipalInvestigatorEMail
        {
            get => GetStringProperty(m_PrincipalInvestigatorEMail);
            set => SetStringProperty(m_PrincipalInvestigatorEMail, value);
        }

        /// <summary>
        /// Same conversion as StartDate: only value.Date is stored, and reads rebuild with 0 as the
        /// second argument. The getter does not consult AnalysisDateTimeIsSet.
        /// </summary>
        public QuadriDateTime AnalysisDateTime
        {
            get => GetDateProperty(m_AnalysisDateTime) is int date ? new QuadriDateTime(date, 0) : new QuadriDateTime();
            set => SetDateProperty(m_AnalysisDateTime, value.Date);
        }

        public string CalculationMethod
        {
            get => GetStringProperty(m_CalculationMethod);
            set => SetStringProperty(m_CalculationMethod, value);
        }

        public string CalculationProgram
        {
            get => GetStringProperty(m_CalculationProgram);
            set => SetStringProperty(m_CalculationProgram, value);
        }

        public string CalculationDescription
        {
            get => GetStringProperty(m_CalculationDescription);
            set => SetStringProperty(m_CalculationDescription, value);
        }

        /// <summary>
        /// Returns false when the Boolean is unset, so an absent flag and an explicit false read
        /// the same.
        /// </summary>
        public bool AnalysisDateTimeIsSet
        {
            get => GetBooleanProperty(m_AnalysisDateTimeIsSet) ?? false;
            set => SetBooleanProperty(m_AnalysisDateTimeIsSet, value);
        }

        public List<string> Attachments
        {
            get => GetStringListProperty(m_AttachmentsPropDef);
            set => SetStringListProperty(m_AttachmentsPropDef, value);
        }

        #endregion
    }
}
