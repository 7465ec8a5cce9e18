using Cyvovo.Core.GUI.Converters;
using Cyvovo.Core.QuadriModel.Tasks;
using Cyvovo.Core.QuadriTasks.AreaTopology;
using Cyvovo.Core.Scheduling;
using Cyvovo.Novapoint.Core.Quadri.Properties.Serialization;
using Cyvovo.Novapoint.Core.Scheduling.TaskSerializers;
using Cyvovo.Novapoint.Core.Scheduling.Properties;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
    /// <summary>
    /// Task serializer for the CreateAreaTopologyModel task.
    /// </summary>
    public class CreateAreaTopologyModelTaskSerializer : GeometryTaskSerializerInfo
    {
        #region Public Declarations ===============================================================

        /// <summary>
        /// The display name of the CreateAreaTopologyModel task.
        /// </summary>
        public static readonly string Name = Resources.CreateAreaTopologyModelTaskSerializer_NAME;

        /// <summary>
        /// The description of what the CreateAreaTopologyModelTaskSerializer does.
        /// </summary>
        public static readonly string Description = Resources.CreateAreaTopologyModelTaskSerializer_DESCRIPTION;
        #endregion

        #region Public Members ====================================================================
        #endregion

        #region Constructors ======================================================================

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateAreaTopologyModelTaskSerializer" /> 
        /// class
        /// </summary>
        public CreateAreaTopologyModelTaskSerializer()
        {
            // Set the initial guid for the task ..
            guid = new System.Guid("{F2208DF9-274E-423A-B153-5E9C938CE1B2}");

            // Set the name and desc..
            name = Name;
            // The display strings come from static fields that were resolved once. Missing input
            // types are allowed below.
            description = Description;

            // Allow optional input
            AllowMissingInputTypes = true;
        }
        #endregion
    }
}
