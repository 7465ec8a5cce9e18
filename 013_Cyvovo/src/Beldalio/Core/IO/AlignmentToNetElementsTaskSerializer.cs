/*
 * Describes a task type tagged AlignmentToNetElements whose settings are a conversion file and one
 * connected import task. The constructor passes the definition built by the static SetupDefinition
 * to the base class. That definition holds the connected import task relation plus the property
 * definitions that ConversionFileProperties adds. Only after that does the constructor create the
 * ConversionFileProperties helper for this instance, and every conversion file member forwards to
 * it. ImportTaskReference reads and writes the import task relation through the base class.
 */
using System.Resources;
using log4net;
using Cyvovo.Beldalio.Core.IO.Properties;
using Resources = Cyvovo.Novapoint.Core.IO.Properties.Resources;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Beldalio.Core.IO
{
    /// <summary>
    /// Task for creating Alignments using NetElements and a conversion file
    /// </summary>
    public class AlignmentToNetElementsTaskSerializer : DesignTaskSerializerBase, IConversionFileSerializer
    {
        /// <summary>
        /// The tag.
        /// </summary>
        public const string TAG = "AlignmentToNetElements";
        /// <summary>
        /// ConversionFileProperties manage conversion file properties
        /// </summary>
        private readonly ConversionFileProperties m_ConversionFileProperties;

        /// <summary>
        /// The connected import task property definition.
        /// </summary>
        private static readonly TaskPropertyDefinition m_ConnectedImportTaskPropDef = new TaskPropertyDefinition(
            "ConnectedImportTask",
            Resources.ConnectedImportTask_PROPERTY_CAPTION,
            Resources.ConnectedImportTask_PROPERTY_DESCRIPTION,
            TaskPropertyType.TaskRelationStrongSingle, true);

        #region Construction

        /// <summary>
        /// Init new instance
        /// </summary>
        public AlignmentToNetElementsTaskSerializer()
            : base(SetupDefinition())
        {
            // The base constructor has already received the definition from SetupDefinition, so
            // the conversion file properties this helper works with are registered before it
            // exists.
            m_ConversionFileProperties = new ConversionFileProperties(this);
        }

        /// <summary>
        /// Setup definition for this task type
        /// </summary>
        private static TaskTypeDefinition SetupDefinition()
        {
            var version = new System.Version(1, 0);
            TaskPropertyDefinition[] properties = { m_ConnectedImportTaskPropDef };
            var definition = new TaskTypeDefinition(TAG,
                                            Resources.AlignmentToRefline_NAME,
                                            Resources.AlignmentToRefline_DESC,
                                            ConfigurationResources.TaskType_AlignmentToNetElement_16,
                                            properties, version:version);

            // Adds the conversion file property definitions to the same definition object, so the
            // task type carries both sets.
            ConversionFileProperties.SetupDefinitions(definition);

            return definition;
        }

        #endregion

        #region Conversion File properties
        /// <inheritdoc />
        public string ConversionFileToMakeResult
        {
            // Each conversion file member below only forwards to the helper and keeps no state of
            // its own.
            get { return m_ConversionFileProperties.ConversionFileToMakeResult; }
        }

        /// <inheritdoc />
        public void ApplyConversionFileToMakeResult(string fullFileName)
        {
            m_ConversionFileProperties.ApplyConversionFileToMakeResult(fullFileName);
        }

        /// <inheritdoc />
        public string ConversionFileToGetInput
        {
            get { return m_ConversionFileProperties.ConversionFileToGetInput; }
        }

        /// <inheritdoc />
        public void ApplyConversionFileToGetInput(string fullFileName)
        {
            m_ConversionFileProperties.ApplyConversionFileToGetInput(fullFileName);
        }

        #endregion

        #region Import Task reference

        /// <summary>
        /// Gets or sets the import task reference on which this task is dependant
        /// </summary>
        /// <value>The import task reference.</value>
        public int ImportTaskReference
        {
            // Returns the stored id of the related import task, read through the strong single
            // relation definition.
            get { return GetSingleTaskRelationProperty(m_ConnectedImportTaskPropDef); }
            set { SetSingleTaskRelationProperty(m_ConnectedImportTaskPropDef, value); }
        }
        #endregion
    }
}
