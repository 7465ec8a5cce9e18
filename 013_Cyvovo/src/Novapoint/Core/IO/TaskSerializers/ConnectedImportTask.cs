using Cyvovo.Core.QuadriModel;
using Cyvovo.Core.QuadriModel.Tasks;
using Cyvovo.Novapoint.Core.Quadri.Properties.Serialization;
using Cyvovo.Novapoint.Core.Scheduling;
using Cyvovo.Novapoint.Core.Scheduling.TaskSerializers;
using Cyvovo.Core.UnitTransformation;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
    /// <summary>
    /// Task serializer for the ConnectedImportTask.
    /// </summary>
    public class ConnectedImportTask : NodeTaskSerializerInfo
    {
        #region Constructors ======================================================================

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectedImportTask" /> class
        /// </summary>
        public ConnectedImportTask()
        {
            // Set the initial guid for the task..
            guid = new System.Guid("{EF17F88C-E605-4093-8A59-CFB4D9EA8D85}");

            // Set the name and desc..
            name = Resources.ConnectedImportTask_PROPERTY_CAPTION;
            // This is a node task type, unlike the other Connected* serializers, which derive from
            // TaskSerializerInfo. The strings are resolved per instance.
            description = Resources.ConnectedImportTask_PROPERTY_DESCRIPTION;
        }

        #endregion
    }
}
