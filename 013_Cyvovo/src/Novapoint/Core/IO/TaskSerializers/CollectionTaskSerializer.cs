using Cyvovo.Novapoint.Core.IO.Properties;
using Cyvovo.Novapoint.Core.Scheduling.Properties;
using Cyvovo.Novapoint.Core.Scheduling.TaskSerializers;

namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
    /// <summary>
    /// Task serializer for the CollectionTask task.
    /// </summary>
    public class CollectionTaskSerializer : NodeTaskSerializerInfo
    {
        #region Public Declarations ===============================================================

        /// <summary>
        /// The display name of the Collection task.
        /// </summary>
        public static readonly string Name = Resources.CollectionTaskSerializer_NAME;

        /// <summary>
        /// The description of what the Collection task does.
        /// </summary>
        public static readonly string Description = Resources.CollectionTaskSerializer_DESCRIPTION;
        #endregion

        #region Public Members ====================================================================
        #endregion

        #region Constructors ======================================================================

        /// <summary>
        /// This registers the Collection node task type under a fixed guid. Unlike the other node
        /// serializers here, it allows missing input types.
        /// </summary>
        public CollectionTaskSerializer()
        {
            // Set the initial guid for the Collection task..
            guid = new System.Guid("{F28DAE03-D86D-438A-9704-51BBD24F6FB7}");

            // Set the name and desc..
            name = Name;
            // The name and description here come from Resources and were resolved once, in the
            // static fields.
            description = Description;

            // Allow optional input
            AllowMissingInputTypes = true;
        }

        #endregion
    }
}
