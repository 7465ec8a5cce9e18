using Cyvovo.Core;
using Cyvovo.Beldalio.Core.IO.Properties;
using Resources = Cyvovo.Novapoint.Core.IO.Properties.Resources;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Beldalio.Core.IO
{
    /// <summary>
    /// Serializer class for task definition
    /// </summary>
    public class NetworkTopologyTaskSerializer : TaskSerializerBase
    {
        #region Propertis
        #pragma warning disable S2386
        #pragma warning disable S4487
        /// <summary>
        /// The trailing false here differs from the true that the selections in the other
        /// serializers pass.
        /// </summary>
        protected static readonly TaskPropertyDefinition InputNetElementsPropDef = new TaskPropertyDefinition(
            "NETELEMENTSSELECTION",
            Resources.NetworkTopology_NetElementsSelection_PROPERTY_CAPTION,
            Resources.NetworkTopology_NetElementsSelection_PROPERTY_DESCRIPTION,
            TaskPropertyType.NormalInputQuery, false);
        
        /// <summary>
        /// This is the date stored for the task; it is unrelated to the task type definition
        /// version.
        /// </summary>
        protected static readonly TaskPropertyDefinition VersionDatePropDef = new TaskPropertyDefinition(
            "VERSIONDATE",
            Resources.NetworkTopology_VersionDate_PROPERTY_CAPTION,
            Resources.NetworkTopology_VersionDate_PROPERTY_DESCRIPTION,
            TaskPropertyType.Date);
        #pragma warning restore S2386
        #pragma warning restore S4487
        #endregion

        #region Constants
        /// <summary>
        /// The task type tag.
        /// </summary>
        public const string TAG = "NetworkTopology";
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkTopologyTaskSerializer"/> class.<br/>
        /// This method is the normal constructor.
        /// </summary>
        public NetworkTopologyTaskSerializer()
            : base(SetupDefinition())
        {
            // Both helpers receive this instance, so they must be created in the constructor after
            // the base has been initialized.
            TopologyProperties = new NetworkTopologyProperties(this);
            GeometryProperties = new NetworkGeometryProperties(this);
        }
        #endregion

        #region Public Properties

        public NetworkTopologyProperties TopologyProperties { get; private set; }

        public NetworkGeometryProperties GeometryProperties { get; private set; }

        /// <summary>
        /// Gets or sets the input design alignment selection.
        /// </summary>
        /// <value>The input alignment selection.</value>
        public QuadriSelection InputSelection
        {
            get { return GetSelection(InputNetElementsPropDef); }
            set { SetSelection(InputNetElementsPropDef, value); }
        }

        /// <summary>
        /// Gets or sets the version date.
        /// </summary>
        /// <value>The version date.</value>
        public QuadriDateTime VersionDate
        {
            // An unset date becomes 0, and the second constructor argument is always 0.
            get { return new QuadriDateTime(GetDateProperty(VersionDatePropDef).GetValueOrDefault(0), 0); }
            // Only value.Date is stored; any other part of the QuadriDateTime is dropped.
            set { SetDateProperty(VersionDatePropDef, value.Date); }
        }
        #endregion

        #region Task Type Definition and Construction

        /// <summary>
        /// Called when initializing the task definition on first access.
        /// </summary>
        /// <returns>The task type definition.</returns>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            // The definition is always supplied through the constructor, so this lazy path must
            // never be reached.
            throw new System.InvalidOperationException("InitializeDefinition should not be called on this class.");
        }

        /// <summary>
        /// Sets up the definition.
        /// </summary>
        /// <returns></returns>
        private static TaskTypeDefinition SetupDefinition()
        {
            // The definition starts with no properties, and AddProperty fills it in the order
            // below.
            var definition = new TaskTypeDefinition(
                TAG,
                Resources.NetworkTopologyTaskSerializer_NAME,
                Resources.NetworkTopologyTaskSerializer_DESCRIPTION,
                ConfigurationResources.Networks_16,
                new TaskPropertyDefinition[0]);

            definition.AddProperty(InputNetElementsPropDef);
            // The topology and geometry helpers register their own property definitions between
            // the selection and the version date.
            NetworkTopologyProperties.SetupPropertyDefinitions(definition);
            NetworkGeometryProperties.SetupPropertyDefinitions(definition);
            // The version date is added last, after the helper properties.
            definition.AddProperty(VersionDatePropDef);
            return definition;
        }
        #endregion
    }
}
