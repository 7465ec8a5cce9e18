using Cyvovo.Core.QuadriModel.Tasks;
using Cyvovo.Core.QuadriTasks.Buildings;
using Cyvovo.Novapoint.Core.Scheduling;
using Cyvovo.Novapoint.Core.Scheduling.TaskSerializers;
using Cyvovo.Novapoint.Core.IO.Properties;
using Cyvovo.Novapoint.Core.Scheduling.Properties;

namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
    /// <summary>
    /// Task serializer for the Building 3D task.
    /// </summary>
    public class Building3DTaskSerializer : GeometryTaskSerializerInfo
    {
        #region Public Declarations ===============================================================

        /// <summary>
        /// The display name of the Building 3D task.
        /// </summary>
        public static readonly string Name = Resources.Building3DTaskSerializer_NAME;

        /// <summary>
        /// The description of what the Building 3D task does.
        /// </summary>
        public static readonly string Description = Resources.Building3DTaskSerializer_DESCRIPTION;
        #endregion

        #region Public Members ====================================================================
        #endregion

        #region Constructors ======================================================================

        /// <summary>
        /// This registers the Building 3D geometry task type. The guid is its identity and must not
        /// change. Input types may be missing.
        /// </summary>
        public Building3DTaskSerializer()
        {
            // Set the initial guid..
            guid = new System.Guid("{12ABD345-3553-4194-9D95-CFB03DC1D8CC}");

            // Set the name and desc..
            name = Name;
            // The name and description come from static fields that were filled once from
            // Resources.
            description = Description;

            // Allow optional input
            AllowMissingInputTypes = true;
        }
        #endregion
    }
}
