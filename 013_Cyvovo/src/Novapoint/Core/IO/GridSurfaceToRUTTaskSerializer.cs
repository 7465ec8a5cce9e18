/*
 * Defines the task type for exporting a grid surface to a RUT file, with a file name string and an
 * exported-feature query. InitializeDefinition assigns both definitions and returns a definition
 * tagged "GridSurfaceToRUT". The accessors depend on those assignments.
 */
using System;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
    public class GridSurfaceToRUTTaskSerializer : TaskSerializerBase
    {
        public const string TAG = "GridSurfaceToRUT";

        private const string EXPORTFEATURE_PROPERTY = "EXPORTFEATURE_PROPERTY";
        
        /// <summary>
        /// The constant IFCFILE_PROPERTY holds the key "RUTILE". The definition built from it
        /// reuses the IFCFILE caption and description resources.
        /// </summary>
        private const string IFCFILE_PROPERTY = "RUTILE";
        
        private readonly string NAME = Resources.GridSurfaceToRUTTaskSerializer_NAME;
       
        private readonly string DESCRIPTION = Resources.GridSurfaceToRUTTaskSerializer_DESCRIPTION;

        private TaskPropertyDefinition m_ExportedFeature;

        private TaskPropertyDefinition m_RutFile;


        protected override TaskTypeDefinition InitializeDefinition()
        {
            m_RutFile = new TaskPropertyDefinition(IFCFILE_PROPERTY, Resources.IFCFILE_PROPERTY_CAPTION,
                Resources.IFCFILE_PROPERTY_DESCRIPTION, TaskPropertyType.String);

            // This property is typed as a ResultQuery, not a NormalInputQuery. The ExpotedFeature
            // accessor reads and writes it as a QuadriFeatureQuery through the selection-property
            // helpers.
            m_ExportedFeature = new TaskPropertyDefinition(EXPORTFEATURE_PROPERTY, Resources.EXPORTFEATURE_PROPERTY_CAPTION,
                Resources.EXPORTFEATURE_PROPERTY_DESCRIPTION, TaskPropertyType.ResultQuery);

            return new TaskTypeDefinition(TAG, NAME, DESCRIPTION, new[] {m_RutFile, m_ExportedFeature});
        }

        public QuadriFeatureQuery ExpotedFeature
        {
            get { return GetSelectionProperty(m_ExportedFeature); }
            set { SetSelectionProperty(m_ExportedFeature, value); }
        }
        
        public string RutFile
        {
            get { return GetStringProperty(m_RutFile); }
            set { SetStringProperty(m_RutFile, value); }
        }
    }
}
