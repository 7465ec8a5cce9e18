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
    /// Task serializer for the ConnectedShiftLogTask.
    /// </summary>
    public class ConnectedShiftLogTask : TaskSerializerInfo
    {
        #region Constructors ======================================================================

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectedShiftLogTask" /> class
        /// </summary>
        public ConnectedShiftLogTask()
        {
            // Set the initial guid for the task..
            guid = new System.Guid("{A8BD8972-0032-49E1-B109-B69BDF69D4ED}");

            // Set the name and desc..
            name = Resources.ConnectedShiftLogTask_PROPERTY_CAPTION;
            // The name and description are localized, and are looked up for each new instance.
            description = Resources.ConnectedShiftLogTask_PROPERTY_DESCRIPTION;
        }

        #endregion
    }
}
