using System;
using System.Diagnostics.CodeAnalysis;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// Abstract base class that wraps the given TaskSerializer in order to make it earlier in io-order than the Road task and give
    /// it a pre-set Road reference
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "No reasonable way to reduce this further.")]
    public abstract class RoadReferencedTaskSerializerBase : AttachedProjectFileTaskSerializerBase
    {
        #region Private static fields

        /// <summary>The task property definition for the Connected Road Task</summary>
        private static readonly TaskPropertyDefinition m_ConnectedRoadTaskPropDef = new TaskPropertyDefinition(
                "ConnectedRoadTask", Properties.Resources.ConnectedRoadTask_PROPERTY_CAPTION, Properties.Resources.ConnectedRoadTask_PROPERTY_DESCRIPTION, TaskPropertyType.TaskRelationStrongSingle, true);

        #endregion

        #region Construction

        /// <summary>Constructor for RoadReferencedTaskSerializerBase.</summary>
        protected RoadReferencedTaskSerializerBase(TaskTypeDefinition definition)
            : base(SetupDefinition(definition))
        { }

        /// <summary>Gets or sets the TaskID for the Road wich this task refers to. 0 indicates an invalid reference.</summary>
        public int RoadTaskReference
        {
            // A reference of 0 counts as invalid, meaning no road is connected.
            get => GetSingleTaskRelationProperty(m_ConnectedRoadTaskPropDef);
            set => SetSingleTaskRelationProperty(m_ConnectedRoadTaskPropDef, value);
        }
        #endregion

        /// <summary>Adds the properties specific to RoadReferencedTaskSerializerBase to a given type definition.</summary>
        /// <param name="definition">The definition to add the properties to.</param>
        /// <returns>The given definition for reuse within the caller constructor.</returns>
        private static TaskTypeDefinition SetupDefinition(TaskTypeDefinition definition)
        {
            // Checked before the property is added, because the static setup runs ahead of the
            // base constructor.
            if (definition == null)
            {
                throw new ArgumentNullException("definition");
            }

            // Added before the project file base adds its attachment properties.
            definition.AddProperty(m_ConnectedRoadTaskPropDef);

            // Returned so the call can sit inside the base constructor argument.
            return definition;
        }
    }
}
