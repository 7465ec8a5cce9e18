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
    /// Documents the Export Field Book task serializer.
    /// </summary>
    public class ConnectedExportProject : TaskSerializerInfo
    {
        #region Constructors ======================================================================

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectedExportProject" /> class
        /// </summary>
        public ConnectedExportProject()
        {
            // Set the initial guid for the task ..
            guid = new System.Guid("{0B94879A-B265-41BE-A02B-61E96884C3A2}");

            // Set the name and desc..
            name = "Export Field Book";
            // The description is localized, but the name set just above is a fixed English
            // literal. The summary calls this the Export Field Book task.
            description = Resources.ConnectedExportProject_PROPERTY_DESCRIPTION;
        }

        #endregion
    }
}
