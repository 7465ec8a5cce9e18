/*
 * Declares the "ClassifyObjects" task type: a date, a list of attached template files, and several
 * string and numeric settings. Each public property reads and writes its value through the base
 * class, keyed by a static TaskPropertyDefinition. CurrentDate turns the stored integer date into
 * a QuadriDateTime, and a missing value gives a default-constructed one. The string properties
 * pass raw text through without parsing it. The search distance setter ignores null, so it can
 * never clear the stored value.
 */
using System;
using System.Linq;
using Cyvovo.Core.IO;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Novapoint.Core.IO.Properties;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
    public class ClassifyObjectsTaskSerializer : TaskSerializerBase
    {
        public ClassifyObjectsTaskSerializer()
        {
        }

        #region Fields
        /// <summary>
        /// The only allowed value for the TYPE attribute in 'ACTION' elements in task files with this type.
        /// </summary>
        public const string TAG = "ClassifyObjects";

        /// <summary>
        /// Property name under which the date value is kept. The date definition below uses it.
        /// </summary>
        private const string CURRENT_DATE = "CURRENT_DATE";

        #endregion Fields

        #region Methods

        /// <summary>
        /// Being static, this definition is initialized before InitializeDefinition can reference
        /// it.
        /// </summary>
        static readonly TaskPropertyDefinition m_currentDatePropertyDefinition = new TaskPropertyDefinition(
                CURRENT_DATE, Resources.CurrentDate_CAPTION, Resources.CurrentDate_DESCRIPTION,
                TaskPropertyType.Date);
        

        /// <summary>
        /// Returns a definition of the task type for tasks of this type.
        /// </summary>
        /// <returns>The created definition.</returns>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            // The order of this array is the order in which the properties appear in the task type
            // definition.
            return new TaskTypeDefinition(
                TAG,
                Resources.ClassifyObjectsTaskSerializer_NAME,
                Resources.ClassifyObjectsTaskSerializer_DESCRIPTION,
                new[] {
                m_currentDatePropertyDefinition,
                m_TemplateFilesPropertyDefinition,
                m_coClassTagAttributeTypesPropDef,
                m_locFeatureMappingPropDef,
                m_dummyFuncCodePropDef, 
                m_dummyConCodePropDef,
                m_dummyComCodePropDef });
        }

        #endregion

        #region public properties

        /// <summary>
        /// Gets or sets the CURRENT_DATE property value.
        /// </summary>
        /// <value>The CURRENT_DATE property value.</value>
        public QuadriDateTime CurrentDate
        {
            get
            {
                // GetDateProperty yields an int?. Null means no date is stored.
                int? value = GetDateProperty(m_currentDatePropertyDefinition);
                if (!value.HasValue)
                {
                    // A missing date gives a default QuadriDateTime instead of throwing.
                    return new QuadriDateTime();                    
                }
                // The stored integer is the first constructor argument and 0 is the second. A
                // value read back therefore always carries 0 there, whatever the value that was
                // set held besides Date.
                return new QuadriDateTime(value.Value, 0);
            }
            set
            {
                // Only value.Date is written, so any other part of the QuadriDateTime is not kept.
                SetDateProperty(m_currentDatePropertyDefinition, value.Date);
            }
        }
        
        /// <summary>
        /// Gets or sets the paths of the attached template files.
        /// </summary>
        /// <value>An array of absolute paths.</value>
        public string[] TemplateFiles
        {
            get
            {
                // Returns the attachments as full paths rather than the form in which they are
                // stored.
                return GetFullPathOfAttachments(m_TemplateFilesPropertyDefinition);
            }
            set
            {
                // The whole array is handed to ApplyAttachments in one call.
                ApplyAttachments(value, m_TemplateFilesPropertyDefinition);
            }
        }

        /// <summary>
        /// The attribute types that should be used as CoClass tags; separated by a '|'
        /// </summary>
        public string CoClassTagAttributeTypeIds
        {
            get
            {
                // The '|'-separated list is returned as one string. Splitting it is left to the
                // caller.
                return GetStringProperty(m_coClassTagAttributeTypesPropDef);
            }
            set
            {
                SetStringProperty(m_coClassTagAttributeTypesPropDef, value);
            }
        }

        /// <summary>
        /// Get/Set method for the location feature -> features attribute type mapping
        /// </summary>
        public string LocationFeatureMapping
        {
            get
            {
                // Returned unparsed. The format of the mapping text is not checked here.
                return GetStringProperty(m_locFeatureMappingPropDef);
            }
            set
            {
                SetStringProperty(m_locFeatureMappingPropDef, value);
            }
        }

        public string DummyFunctionCode
        {
            get
            {
                // The three dummy code properties differ only in which definition they use, and
                // store plain strings.
                return GetStringProperty(m_dummyFuncCodePropDef);
            }
            set
            {
                SetStringProperty(m_dummyFuncCodePropDef, value);
            }
        }

        public string DummyConstructiveCode
        {
            get
            {
                return GetStringProperty(m_dummyConCodePropDef);
            }
            set
            {
                SetStringProperty(m_dummyConCodePropDef, value);
            }
        }

        public string DummyComponentCode
        {
            get
            {
                return GetStringProperty(m_dummyComCodePropDef);
            }
            set
            {
                SetStringProperty(m_dummyComCodePropDef, value);
            }
        }


        /// <summary>
        /// connect to magic dummy link seq if the object is closer that search distance to the link seq
        /// </summary>
        public double? Connect2NetworkSearchDistance
        {
            get
            {
                return GetDoubleProperty(m_conect2LinkSeqSearchDistancePropDef);
            }
            set
            {
                // A null value is ignored, so the previously stored distance stays as it was
                // rather than being removed.
                if (value.HasValue) SetDoubleProperty(m_conect2LinkSeqSearchDistancePropDef, value.Value);
            }
        }

        /// <summary>
        /// The caption and description are literal English text rather than resource strings.
        /// </summary>
        static readonly TaskPropertyDefinition m_TemplateFilesPropertyDefinition = new TaskPropertyDefinition(
           "TemplateFiles", "Template Files", "Attachments containing templates for creating new features",
            TaskPropertyType.AttachmentList, true);

        /// <summary>
        /// Holds the '|'-separated attribute type ids that CoClassTagAttributeTypeIds reads and
        /// writes.
        /// </summary>
        private static readonly TaskPropertyDefinition m_coClassTagAttributeTypesPropDef = new TaskPropertyDefinition(
                            "CoClassTagAttributeTypeIds",
                            "CoClass Tag Attribute Type", "Defined which attribute types is used to store CoClass Tag", TaskPropertyType.String, false);

        private static readonly TaskPropertyDefinition m_locFeatureMappingPropDef = new TaskPropertyDefinition(
                            "LocationFeatureMapping",
                            "Mapping from location feature to attribute of feature",
                            "Mapping from location feature to attribute of feature", TaskPropertyType.String, false);

        private static readonly TaskPropertyDefinition m_dummyFuncCodePropDef = new TaskPropertyDefinition(
                            "CoClassDummyFuncCode",
                            "CoClass Dummy Functional system Code",
                            "CoClass Dummy Functional system Code", TaskPropertyType.String, false);

        private static readonly TaskPropertyDefinition m_dummyConCodePropDef = new TaskPropertyDefinition(
                            "CoClassDummyConCode",
                            "CoClass Dummy Constructive system Code",
                            "CoClass Dummy Constructive system Code", TaskPropertyType.String, false);

        private static readonly TaskPropertyDefinition m_dummyComCodePropDef = new TaskPropertyDefinition(
                            "CoClassDummyComCode",
                            "CoClass Dummy Component system Code",
                            "CoClass Dummy Component system Code", TaskPropertyType.String, false);

        /// <summary>
        /// The name "Connect2LinkSeqSeardDistanec" is used as it stands. The getter and the setter
        /// of Connect2NetworkSearchDistance share this one definition.
        /// </summary>
        private static readonly TaskPropertyDefinition m_conect2LinkSeqSearchDistancePropDef = new TaskPropertyDefinition(
                            "Connect2LinkSeqSeardDistanec",
                            "Search distance",
                            "Search distance", TaskPropertyType.Double, false);


        #endregion
    }
}
