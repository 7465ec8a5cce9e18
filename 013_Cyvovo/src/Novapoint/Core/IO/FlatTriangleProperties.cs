namespace Cyvovo.Novapoint.Core.IO
{
    using System;
    using Cyvovo.Novapoint.Core.IO.Properties;

    /// <summary>
    /// The class FlatTriangleProperties
    /// </summary>
    public class FlatTriangleProperties : PropertiesBase
    {
        /// <summary>
        /// The property name for the swapping edge.
        /// </summary>
        private const string SWAPPINGEDGE_PROPERTY = "SURFACEPATCHSETTINGS.TINSETTINGS.FLATTRIANGLESETTINGS.SWAPPINGEDGE";

        /// <summary>
        /// The property name for add point to flat triangle edges.
        /// </summary>
        private const string ADDPOINTTOFLATTRIANGLEEDGES_PROPERTY = "SURFACEPATCHSETTINGS.TINSETTINGS.FLATTRIANGLESETTINGS.ADDPOINTTOFLATTRIANGLEEDGES";

        /// <summary>
        /// The name of the add point to flat edges property.
        /// </summary>
        private const string ADDPOINTTOFLATEDGES_PROPERTY = "SURFACEPATCHSETTINGS.TINSETTINGS.FLATTRIANGLESETTINGS.ADDPOINTTOFLATEDGES";

        /// <summary>
        /// The property definition for add point to flat edges.
        /// </summary>
        private static readonly TaskPropertyDefinition m_AddPointToFlatEdgesPropertyDefinition = new TaskPropertyDefinition(
                 ADDPOINTTOFLATEDGES_PROPERTY,
                 Properties.Resources.ADDPOINTTOFLATEDGES_PROPERTY_CAPTION,
                 Properties.Resources.ADDPOINTTOFLATEDGES_PROPERTY_DESCRIPTION,
                 TaskPropertyType.Boolean);

        /// <summary>
        /// The property definition for add point to flat triangle edges.
        /// </summary>
        private static readonly TaskPropertyDefinition m_AddPointToFlatTriangleEdgesPropertyDefinition =
            new TaskPropertyDefinition(
                ADDPOINTTOFLATTRIANGLEEDGES_PROPERTY,
                    Properties.Resources.ADDPOINTTOFLATTRIANGLEEDGES_PROPERTY_CAPTION,
                    Properties.Resources.ADDPOINTTOFLATTRIANGLEEDGES_PROPERTY_DESCRIPTION,
                TaskPropertyType.Boolean);

        /// <summary>
        /// The property definition for the swapping edge.
        /// </summary>
        private static readonly TaskPropertyDefinition m_SwappingEdgePropertyDefinition = new TaskPropertyDefinition(
                    SWAPPINGEDGE_PROPERTY,
                    Properties.Resources.SWAPPINGEDGE_PROPERTY_CAPTION,
                    Properties.Resources.SWAPPINGEDGE_PROPERTY_DESCRIPTION,
                    TaskPropertyType.Boolean);

        /// <summary>
        /// Initializes a new instance of the <see cref="FlatTriangleProperties" /> class.
        /// </summary>
        /// <param name="serializer">The serializer.</param>
        public FlatTriangleProperties(TaskSerializerBase serializer) :
            base(serializer)
        {
        }

        /// <summary>
        /// Setups the property definitions.
        /// </summary>
        /// <param name="taskTypeDefinition">The definition.</param>
        /// <exception cref="ArgumentNullException">The taskTypeDefinition was null.</exception>
        internal static void SetupPropertyDefinitions(TaskTypeDefinition taskTypeDefinition)
        {
            // A null definition is rejected before any property is added to it.
            if (taskTypeDefinition == null)
            {
                throw new ArgumentNullException(nameof(taskTypeDefinition));
            }

            // The three definitions are static and shared, so every task type set up here gets the
            // same instances, in this order.
            taskTypeDefinition.AddProperty(m_SwappingEdgePropertyDefinition);
            taskTypeDefinition.AddProperty(m_AddPointToFlatTriangleEdgesPropertyDefinition);
            taskTypeDefinition.AddProperty(m_AddPointToFlatEdgesPropertyDefinition);
        }

        /// <summary>
        /// Gets or sets a value indicating whether [add point to flat edges].
        /// </summary>
        /// <value><c>true</c> if [add point to flat edges]; otherwise, <c>false</c>.</value>
        public bool AddPointToFlatEdges
        {
            get
            {
                // A missing value reads as true, so this option is on by default; only a stored
                // false turns it off.
                var result = this.Serializer.GetBooleanProperty(m_AddPointToFlatEdgesPropertyDefinition);
                return !result.HasValue || result.Value;
            }
            set => this.Serializer.SetBooleanProperty(m_AddPointToFlatEdgesPropertyDefinition, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether [add point to flat triangle edges].
        /// </summary>
        /// <value><c>true</c> if [add point to flat triangle edges]; otherwise, <c>false</c>.</value>
        public bool AddPointToFlatTriangleEdges
        {
            get
            {
                // A missing value reads as true; only a stored false turns this option off.
                var result = this.Serializer.GetBooleanProperty(m_AddPointToFlatTriangleEdgesPropertyDefinition);
                return !result.HasValue || result.Value;
            }
            set => this.Serializer.SetBooleanProperty(m_AddPointToFlatTriangleEdgesPropertyDefinition, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the edges are swapping.
        /// </summary>
        /// <value><c>true</c> if the edges must swap; otherwise, <c>false</c>.</value>
        public bool SwappingEdge
        {
            get
            {
                // A missing value reads as true, so edge swapping is on unless false has been
                // stored.
                var result = this.Serializer.GetBooleanProperty(m_SwappingEdgePropertyDefinition);
                return !result.HasValue || result.Value;
            }

            set => this.Serializer.SetBooleanProperty(m_SwappingEdgePropertyDefinition, value);
        }
    }
}
