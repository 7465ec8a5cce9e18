using System;
using Cyvovo.Core.QuadriModel;
using Cyvovo.Core.QuadriModel.Tasks;
using Cyvovo.Novapoint.Core.Quadri.Properties.Serialization;
using Cyvovo.Novapoint.Core.Scheduling;
using Cyvovo.Novapoint.Core.Scheduling.TaskSerializers;
using Cyvovo.Core.UnitTransformation;

namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
    #region Production/m20160505/v1.102
    /// <summary>
    /// Task serializer for the ConnectedTunnelTask task.
    /// </summary>
    public class ConnectedTunnelTask : TaskSerializerInfo
    {
        #region Constructors ======================================================================

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectedTunnelTask" /> class
        /// </summary>
        public ConnectedTunnelTask()
        {
            // Set the initial guid for the task..
            guid = new System.Guid("{4380D770-F737-4f34-8115-B3EE0C8DBE41}");

            // Set the name and desc..
            name = "Connected Tunnel";
            // The name and description are English literals, so they are not localized.
            description = "Connected tunnel task";
        }

        #endregion
    }
    #endregion Production/m20160505/v1.102
}
