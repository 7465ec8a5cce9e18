using Cyvovo.Core.QuadriModel.Tasks;
using Cyvovo.Core.QuadriTasks.Bridges;
using Cyvovo.Novapoint.Core.Scheduling;
using Cyvovo.Novapoint.Core.Scheduling.TaskSerializers;
using Cyvovo.Novapoint.Core.IO.Properties;
using System;
using Cyvovo.Novapoint.Core.Scheduling.Properties;

namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
    /// <summary>
    /// Task serializer for the Bridge task.
    /// </summary>
    public class BridgeTaskSerializer : GeometryTaskSerializerInfo
    {
        #region Public Declarations ===============================================================

        /// <summary>
        /// The display name of the Bridge task.
        /// </summary>
        public static readonly string Name = Resources.BridgeTaskSerializer_NAME;

        /// <summary>
        /// The description of what the Bridge task does.
        /// </summary>
        public static readonly string Description = Resources.BridgeTaskSerializer_DESCRIPTION;
        #endregion

        #region Public Members ====================================================================
        #endregion

        #region Constructors ======================================================================

        /// <summary>
        /// This registers the Bridge geometry task type. The guid is its stable identity.
        /// AllowMissingInputTypes lets the task be configured without every input type present.
        /// </summary>
        public BridgeTaskSerializer()
        {
            // Set the initial guid..
            guid = new System.Guid("{FC83EBB6-F80E-408b-B71E-0DB0736A927A}");

            // Set the name and desc..
            name = Name;
            // The display text comes from the static fields, which were resolved when the class
            // was first used, not at construction.
            description = Description;

            // Allow optional input
            AllowMissingInputTypes = true;
        }
        #endregion
    }
}
