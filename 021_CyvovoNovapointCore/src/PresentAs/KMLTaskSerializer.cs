/*
 * Declares the KML rendering task type as a fixed list of six task property definitions and gives
 * typed accessors over them. The InitializeDefinition override returns the definition that
 * SetupDefinition builds under TAG. Every property except CRS reads and writes through the base
 * class's Get/Set*Property helpers, keyed by the static definitions above. CRS is held separately
 * in a static field and is not one of the definition's properties.
 */
using Cyvovo.Core.Configuration;
using Cyvovo.Core.IO;
using Cyvovo.Core.Settings;
using Cyvovo.Novapoint.Core.PresentAs.RibbonUI;
using log4net;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    /// <summary>
    /// Task serializer for KML task
    /// </summary>
    public class KMLTaskSerializer : TaskSerializerBase
    {

        /// <summary>
        /// Tag identifying the task type
        /// </summary>
        public const string TAG = "KMLTaskRendering";


        /// <summary>
        /// Property to retrieve selected PlanView
        /// </summary>
        protected static readonly TaskPropertyDefinition SelectedPlanView = new TaskPropertyDefinition(
          "SELECTEDDRAWINGRULE",
          KMLResources.GEOSUITE_GOM_DRAWINGRULESELECTED_PROPERTY_CAPTION,
          KMLResources.GEOSUITE_GOM_DRAWINGRULESELECTED_PROPERTY_DESCRIPTION,
          TaskPropertyType.String,
          true,
          true);

        /// <summary>
        /// Property to retrieve output kml-file
        /// </summary>
        protected static readonly TaskPropertyDefinition m_outputKmlFile = new TaskPropertyDefinition(
          "OUTPUT_KLM_FILE",
          KMLResources.OUTPUT_KML_FILE_CAP,
          KMLResources.OUTPUT_KML_FILE_DES,
          TaskPropertyType.String);

        /// <summary>
        /// Property to retrieve exportToConnection
        /// </summary>
        protected static readonly TaskPropertyDefinition m_ExportToConnection = new TaskPropertyDefinition(
            "EXPORT_TO_CONNECTION",
            Cyvovo.Novapoint.Core.IO.Properties.Resources.ExportToConnection_PROPERTY_CAPTION,
            Cyvovo.Novapoint.Core.IO.Properties.Resources.ExportToConnection_PROPERTY_DESCRIPTION,
           TaskPropertyType.Boolean);

        /// <summary>
        /// Property to retrieve m_ConnectedServiceProvider
        /// </summary>
        protected static readonly TaskPropertyDefinition m_ConnectedServiceProvider = new TaskPropertyDefinition(
            "CONNECTED_SERVICE_PROVIDER",
            Cyvovo.Novapoint.Core.IO.Properties.Resources.ConnectedServiceProvider_PROPERTY_CAPTION,
            Cyvovo.Novapoint.Core.IO.Properties.Resources.ConnectedServiceProvider_PROPERTY_DESCRIPTION,
            TaskPropertyType.String);

        /// <summary>
        /// Property to retrieve m_ConnectedProject
        /// </summary>
        protected static readonly TaskPropertyDefinition m_ConnectedProject = new TaskPropertyDefinition(
            "CONECTED_PROJECT",
            Cyvovo.Novapoint.Core.IO.Properties.Resources.ConnectedProject_PROPERTY_DESCRIPTION,
            Cyvovo.Novapoint.Core.IO.Properties.Resources.ConnectedExportProject_PROPERTY_DESCRIPTION,
            TaskPropertyType.String);

        /// <summary>
        /// Property to retrieve m_ConnectedObjectPath
        /// </summary>
        protected static readonly TaskPropertyDefinition m_ConnectedObjectPath = new TaskPropertyDefinition(
            "CONNECTED_FOLDER_PATH",
            Cyvovo.Novapoint.Core.IO.Properties.Resources.ConnectedFolderPath_PROPERTY_CAPTION,
            Cyvovo.Novapoint.Core.IO.Properties.Resources.ConnectedExportFolderPath_PROPERTY_DESCRIPTION,
            TaskPropertyType.String);


        /// <summary>
        /// Setup task definition
        /// </summary>
        /// <returns>Task type definition</returns>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            // A new TaskTypeDefinition is built on every call, but it always wraps the same static
            // property definition objects.
            return SetupDefinition();
        }



        /// <summary>
        /// Because the field is static, it is shared by every instance of this serializer and its
        /// subclasses, so setting CRS on one task changes it for all of them.
        /// </summary>
        protected static CoordinateSystemID m_crs;
        /// <summary>
        /// Unlike the other properties, CRS does not go through the task property helpers, so none
        /// of the six registered definitions carries it.
        /// </summary>
        public CoordinateSystemID CRS
        {
            get { return GetCRS(); }
            set { SetCRS(value); }
        }

        private void SetCRS(CoordinateSystemID crs)
        {
            m_crs = crs;
        }
        private CoordinateSystemID GetCRS()
        {
            return m_crs;
        }

        /// <summary>
        /// Stored under the "SELECTEDDRAWINGRULE" definition, which is the only one built with the
        /// two extra true flags.
        /// </summary>
        public string PlanView
        {
            get { return GetStringProperty(SelectedPlanView); }
            set { SetStringProperty(SelectedPlanView, value); }
        }

        /// <summary>
        /// Stored under the definition whose key is spelled "OUTPUT_KLM_FILE". The key must stay
        /// exactly as it is for lookups to match.
        /// </summary>
        public string OutputKmlFile
        {
            get { return GetStringProperty(m_outputKmlFile); }
            set { SetStringProperty(m_outputKmlFile, value); }
        }

        public bool DoExportToConnection
        {
            get
            {
                // The base helper returns a nullable bool, so a property that was never set comes
                // back as null.
                bool? value = GetBooleanProperty(m_ExportToConnection);
                // An unset value counts as false, so export to a connection only happens when it
                // was set to true explicitly.
                return value == null ? false : (bool)value;
            }
            set { SetBooleanProperty(m_ExportToConnection, value); }
        }

        /// <summary>
        /// The three Connected* properties are plain strings, and nothing here checks that they
        /// agree with DoExportToConnection.
        /// </summary>
        public string ConnectedServiceProvider
        {
            get { return GetStringProperty(m_ConnectedServiceProvider); }
            set { SetStringProperty(m_ConnectedServiceProvider, value); }
        }

        /// <summary>
        /// Its key is spelled "CONECTED_PROJECT", and its caption uses a description resource, as
        /// written.
        /// </summary>
        public string ConnectedProject
        {
            get { return GetStringProperty(m_ConnectedProject); }
            set { SetStringProperty(m_ConnectedProject, value); }
        }

        public string ConnectedObjectPath
        {
            get { return GetStringProperty(m_ConnectedObjectPath); }
            set { SetStringProperty(m_ConnectedObjectPath, value); }
        }


        /// <summary>
        /// Build task definition objects
        /// </summary>
        /// <returns>Tasktypedefinition</returns>
        private static TaskTypeDefinition SetupDefinition()
        {
            // The array sets which properties belong to the task type and in what order. A
            // property left out of it would still have accessors above but would not be part of
            // the definition. The fourth constructor argument is passed as null.
            TaskTypeDefinition definition = new TaskTypeDefinition(
              TAG,
              KMLResources.KMLTaskSerializer,
              KMLResources.GOMTaskSerializer_DESCRIPTION,
              null,
              new TaskPropertyDefinition[]
              {
                  SelectedPlanView,
                  m_outputKmlFile,
                  m_ExportToConnection,
                  m_ConnectedServiceProvider,
                  m_ConnectedProject,
                  m_ConnectedObjectPath
              });



            // CRS does not appear in this definition, because it lives only in the static m_crs
            // field.
            return definition;
        }
    }
}
