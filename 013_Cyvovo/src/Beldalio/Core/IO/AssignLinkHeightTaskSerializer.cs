using System;
using Cyvovo.Beldalio.Core.IO.Properties;
using Resources = Cyvovo.Novapoint.Core.IO.Properties.Resources;
using Cyvovo.Novapoint.Core;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Beldalio.Core.IO
{
    /// <summary>
    /// Task serializer for assign link height command.
    /// </summary>
    public class AssignLinkHeightTaskSerializer : TaskSerializerBase
    {
        /// <summary>
        /// The tag.
        /// </summary>
        public const string TAG = "AssignLinkHeight";

        /// <summary>
        /// Property definition for surface model guid.
        /// </summary>
        private readonly TaskPropertyDefinition m_ModelGuid = new TaskPropertyDefinition("SOURCE_MODEL_GUID", "Model ID", "Source surface model ID", TaskPropertyType.String, browsable: false);

        /// <summary>
        /// Property definition for surface selection.
        /// </summary>
        private readonly TaskPropertyDefinition m_SurfaceSelection = new TaskPropertyDefinition("SURFACE_SELECTION", "Surface", "The source surface model", TaskPropertyType.NormalInputQuery, browsable: false);

        /// <summary>
        /// Property definition for network selection.
        /// </summary>
        private readonly TaskPropertyDefinition m_NetworkSelection = new TaskPropertyDefinition("NETWORK_SELECTION", "Network", "The network to modify", TaskPropertyType.NormalInputQuery, browsable: false);

        /// <summary>
        /// Property definition for assign elevation to all links.
        /// </summary>
        private readonly TaskPropertyDefinition m_AssignElevationToAllPoints = new TaskPropertyDefinition("ASSIGNELEVATIONTOALLPOINTS", "AssignElevationToAllPoints", "Set the elevation to all the points of true, otherwise only the points with undefined elevation are changed.", TaskPropertyType.Boolean, browsable: false);

        /// <summary>
        /// Initializes a new instance of the <see cref="AssignLinkHeightTaskSerializer"/> class.
        /// </summary>
        public AssignLinkHeightTaskSerializer()
        {
        }

        #region Override Functions

        /// <summary>
        /// Sets up definition for assign link height task definition.
        /// </summary>
        /// <returns> Task definition for assign link heights </returns>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            // All four definitions are instance fields, so every serializer builds its own
            // definition objects. The order here sets their order in the task type definition.
            TaskPropertyDefinition[] taskPropertyDefinitions =
                                    {
                                        m_ModelGuid,
                                        m_SurfaceSelection,
                                        m_NetworkSelection,
                                        m_AssignElevationToAllPoints
                                    };

            // All properties are supplied at construction, so no AddProperty calls follow.
            return new TaskTypeDefinition(TAG, Resources.AssignLinkHeightSerializer_NAME, Resources.AssignLinkHeightSerializer_DESCRIPTION, ConfigurationResources.AssignHeight_16, taskPropertyDefinitions);
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Gets or sets the source surface guid property
        /// </summary>
        /// <value>Id of the source surface model</value>
        public Guid SourceSurfaceModelGuid
        {
            get
            {
                string guidProp = GetStringProperty(m_ModelGuid);
                // An empty or missing string reads as Guid.Empty. A non-empty string that is not a
                // valid GUID makes the Guid constructor throw a FormatException.
                return !string.IsNullOrEmpty(guidProp) ? new Guid(guidProp) : Guid.Empty;
            }

            // Stored in the default "D" format. Setting Guid.Empty stores the all-zero text, which
            // reads back as Guid.Empty.
            set { SetStringProperty(m_ModelGuid, value.ToString()); }
        }

        /// <summary>
        /// Gets or sets the surface selection of the source or target surface
        /// </summary>
        /// <value>Query / selection of source or target surface</value>
        public QuadriSelection SourceSurfaceSelection
        {
            get { return GetSelection(m_SurfaceSelection); }
            set { SetSelection(m_SurfaceSelection, value); }
        }

        /// <summary>
        /// Gets or sets the network selection
        /// </summary>
        /// <value>Query / selection of the network</value>
        public QuadriSelection SourceNetworkSelection
        {
            get
            {
                var selection = GetSelection(m_NetworkSelection);
                // Each read marks the network selection as a net element query, whatever was
                // stored. The flag is applied to the returned object only, not written back.
                selection.IsNetElementQuery = true;
                return selection;
            }

            set { SetSelection(m_NetworkSelection, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [assign elevation to all points].
        /// </summary>
        /// <value>
        /// <c>true</c> if [assign elevation to all points]; otherwise, <c>false</c>.
        /// </value>
        public bool AssignElevationToAllPoints
        {
            get
            {
                bool? assignElevationToAllPoints = GetBooleanProperty(m_AssignElevationToAllPoints);
                // Reads false when nothing is stored, so by default only points with undefined
                // elevation are changed.
                return assignElevationToAllPoints != null && assignElevationToAllPoints.Value;
            }

            set { SetBooleanProperty(m_AssignElevationToAllPoints, value); }
        }
        #endregion
    }
}
