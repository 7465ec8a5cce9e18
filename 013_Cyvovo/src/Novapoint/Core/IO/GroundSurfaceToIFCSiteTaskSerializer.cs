/*
 * Defines the task type that writes a ground surface to an IFC site file, with an IFC file name
 * string and an integer presentation task. InitializeDefinition assigns both definitions, which
 * the accessors need, and returns a definition tagged "GroundSurfaceToIfcSite".
 */
using System;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
    public class GroundSurfaceToIFCSiteTaskSerializer : TaskSerializerBase
    {
        public const string TAG = "GroundSurfaceToIfcSite";

        private const string PRESENTATION_TASK = "PRESENTATION_TASK";

        private const string IFCFILE_PROPERTY = "IFCFILE";
        
        private readonly string NAME = Resources.GroundSurfaceToIFCSiteTaskSerializer_NAME;
       
        private readonly string DESCRIPTION = Resources.GroundSurfaceToIFCSiteTaskSerializer_DESCRIPTION;

        private TaskPropertyDefinition m_presentationTask;

        private TaskPropertyDefinition m_IfcFile;


        protected override TaskTypeDefinition InitializeDefinition()
        {
            m_IfcFile = new TaskPropertyDefinition(IFCFILE_PROPERTY, Resources.IFCFILE_PROPERTY_CAPTION,
                Resources.IFCFILE_PROPERTY_DESCRIPTION, TaskPropertyType.String);

            // The presentation task is stored as an Integer but labeled with the export-feature
            // caption and description resources.
            m_presentationTask = new TaskPropertyDefinition(PRESENTATION_TASK, Resources.EXPORTFEATURE_PROPERTY_CAPTION,
                Resources.EXPORTFEATURE_PROPERTY_DESCRIPTION, TaskPropertyType.Integer);

            return new TaskTypeDefinition(TAG, NAME, DESCRIPTION, new[] { m_IfcFile, m_presentationTask});
        }

        public int PresentationTask
        {
            get
            {
                // A missing value comes back as null and is read as 0, so an unset presentation
                // task looks the same as an explicit 0.
                var val = GetIntegerProperty(m_presentationTask);
                if(val!=null)
                    return val.Value;

                return 0;
            }
            set { SetIntegerProperty(m_presentationTask, value); }
        }
        
        public string IfcFile
        {
            get { return GetStringProperty(m_IfcFile); }
            set { SetStringProperty(m_IfcFile, value); }
        }
    }
}
