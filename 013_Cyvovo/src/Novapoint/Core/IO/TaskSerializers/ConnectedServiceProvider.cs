using Cyvovo.Core.QuadriModel;
using Cyvovo.Core.QuadriModel.Tasks;
using Cyvovo.Novapoint.Core.Quadri.Properties.Serialization;
using Cyvovo.Novapoint.Core.Scheduling;
using Cyvovo.Novapoint.Core.Scheduling.TaskSerializers;
using Cyvovo.Core.UnitTransformation;

namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
    /// <summary>
    /// This registers the service provider task type under a fixed guid. The strings are taken from
    /// the Quadri Properties Resources class, not the IO one.
    /// </summary>
    public class ConnectedServiceProvider : TaskSerializerInfo
    {
        #region Constructors ======================================================================

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectedServiceProvider" /> class
        /// </summary>
        public ConnectedServiceProvider()
        {
            // Set the initial guid for the task ..
            guid = new System.Guid("{6845FB72-E04B-4879-AA72-9F0024BD97F1}");

            // Set the name and desc..
            name = Cyvovo.Novapoint.Core.Quadri.Properties.Resources.ConnectedServiceProvider_PROPERTY_CAPTION;
            // The fully qualified names pick the Quadri resources, which avoids any clash with the
            // IO Properties Resources class.
            description = Cyvovo.Novapoint.Core.Quadri.Properties.Resources.ConnectedServiceProvider_PROPERTY_DESCRIPTION;
        }

        #endregion
    }
}
