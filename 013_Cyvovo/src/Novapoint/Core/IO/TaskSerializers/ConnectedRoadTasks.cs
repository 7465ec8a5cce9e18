using Cyvovo.Core.QuadriModel;
using Cyvovo.Core.QuadriModel.Tasks;
using Cyvovo.Novapoint.Core.Quadri.Properties.Serialization;
using Cyvovo.Novapoint.Core.Scheduling;
using Cyvovo.Novapoint.Core.Scheduling.TaskSerializers;
using Cyvovo.Core.UnitTransformation;

namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
    #region Production/m20141421/v1.101
    /// <summary>
    /// Task serializer for the ConnectedRoadTask.
    /// </summary>
    public class ConnectedRoadTask : TaskSerializerInfo
    {
        #region Constructors ======================================================================

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectedRoadTask" /> class
        /// </summary>
        public ConnectedRoadTask()
        {
            // Set the initial guid for the task..
            guid = new System.Guid("{E59F1C39-0661-4213-86BD-EB9F1F5812C2}");

            // Set the name and desc..
            name = "Connected Road";
            // These literals are not localized. ConnectedRoadTasks shows the same name, "Connected
            // Road", so the two types are told apart by guid and description.
            description = "Connected road task";
        }

        #endregion
    }
    #endregion Production/m20141421/v1.101

    #region Production/m20141434/v1.101_0
    /// <summary>
    /// Task serializer for the ConnectedRoadTasks task.
    /// </summary>
    public class ConnectedRoadTasks : CompositeTaskSerializerInfo
    {
        #region Constructors ======================================================================

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectedRoadTasks" /> class
        /// </summary>
        public ConnectedRoadTasks()
        {
            // Set the initial guid for the task ..
            guid = new System.Guid("{9A0D144E-5F87-405b-ACBE-938FBC6FFE4C}");

            // Set the name and desc..
            name = "Connected Road";
            // This composite type has the same display name as ConnectedRoadTask. Only the guid
            // and the plural description separate them.
            description = "Connected road tasks";
        }

        #endregion
    }
    #endregion Production/m20141434/v1.101_0
}
