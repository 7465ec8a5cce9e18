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
    /// Documents the Connected Repository Id task serializer.
    /// </summary>
    public class ConnectedRepositoryIdTask : TaskSerializerInfo
    {
        #region Constructors ======================================================================

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectedRepositoryIdTask" /> class
        /// </summary>
        public ConnectedRepositoryIdTask()
        {
            // Set the initial guid for the task ..
            guid = new System.Guid("{F1226209-7E66-4FB5-8CC1-F1C1AD5FB354}");

            // Set the name and desc..
            name = Resources.ConnectedRepositoryId_PROPERTY_CAPTION;
            // The keys used are ConnectedRepositoryId_*, without the Task suffix that the class
            // name carries.
            description = Resources.ConnectedRepositoryId_PROPERTY_DESCRIPTION;
        }

        #endregion
    }
}
