using Cyvovo.Core.Configuration;
using Cyvovo.Core.QuadriModel.Tasks;
using Cyvovo.Core.QuadriTasks.Surfaces;
using Cyvovo.Novapoint.Core.Quadri.Properties.Serialization;
using Cyvovo.Novapoint.Core.Scheduling;
using Cyvovo.Novapoint.Core.Scheduling.TaskSerializers;
using Cyvovo.Novapoint.Core.IO.Properties;
using System;
using Cyvovo.Novapoint.Core.Scheduling.Properties;

namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
    /// <summary>
    /// Task serializer for the CalculateSurfaceIntersectionLines task.
    /// </summary>
    public class CalculateSurfaceIntersectionLinesTaskSerializer : GeometryTaskSerializerInfo
    {
        #region Public Declarations ===============================================================

        /// <summary>
        /// The display name of the Line -> Surface Intersections task.
        /// </summary>
        public static readonly string Name = Resources.CalculateSurfaceIntersectionLinesTaskSerializer_NAME;

        /// <summary>
        /// The description of what the Line -> Surface Intersections task does.
        /// </summary>
        public static readonly string Description = Resources.CalculateSurfaceIntersectionLinesTaskSerializer_DESCRIPTION;
        #endregion

        #region Public Members ====================================================================
        #endregion

        #region Constructors ======================================================================

        /// <summary>
        /// This registers the surface intersection lines task type. Its guid matches
        /// BridgeTaskSerializer's except for the first group, so copy such patterns with care:
        /// every guid must be unique across all task types.
        /// </summary>
        public CalculateSurfaceIntersectionLinesTaskSerializer()
        {
            // Set the initial guid..
            guid = new System.Guid("{AA83EBB6-F80E-408b-B71E-0DB0736A927A}");

            // Set the name and desc..
            name = Name;
            // Missing input types are allowed after this assignment, so the task can exist with
            // partial inputs.
            description = Description;

            // Allow optional input
            AllowMissingInputTypes = true;
        }
        #endregion
    }
}
