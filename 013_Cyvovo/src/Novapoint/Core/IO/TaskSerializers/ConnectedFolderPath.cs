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
    /// This task type is registered by guid. Its name and description are read from Resources each
    /// time an instance is built.
    /// </summary>
    public class ConnectedFolderPath : TaskSerializerInfo
    {
        #region Constructors ======================================================================

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectedFolderPath" /> class
        /// </summary>
        public ConnectedFolderPath()
        {
            // Set the initial guid for the task ..
            guid = new System.Guid("{05A43B44-07B5-4de1-A078-645C3B395C15}");

            // Set the name and desc..
            name = Resources.ConnectedFolderPath_PROPERTY_CAPTION;
            // These are read per instance, not cached in statics, so a new instance picks up the
            // current culture.
            description = Resources.ConnectedFolderPath_PROPERTY_DESCRIPTION;
        }

        #endregion
    }
}
