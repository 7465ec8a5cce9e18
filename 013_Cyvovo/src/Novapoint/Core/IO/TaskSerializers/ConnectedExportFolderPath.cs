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
    /// This task type's identity is the guid string below. Guid parsing ignores case, so the
    /// lowercase form gives the same value.
    /// </summary>
    public class ConnectedExportFolderPath : TaskSerializerInfo
    {
        #region Constructors ======================================================================

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectedExportFolderPath" /> class
        /// </summary>
        public ConnectedExportFolderPath()
        {
            // Set the initial guid for the task ..
            guid = new System.Guid("{276eea8b-c8fa-4803-9346-9489196b8306}");

            // Set the name and desc..
            name = Resources.ConnectedExportFolderPath_PROPERTY_CAPTION;
            // The caption and description are looked up each time an instance is constructed.
            description = Resources.ConnectedExportFolderPath_PROPERTY_DESCRIPTION;
        }

        #endregion
    }
}
