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
    /// This registers the connected id path task type by its fixed guid. The display strings are
    /// resolved from Resources per instance.
    /// </summary>
    public class ConnectedIdPath : TaskSerializerInfo
    {
        #region Constructors ======================================================================

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectedIdPath" /> class
        /// </summary>
        public ConnectedIdPath()
        {
            // Set the initial guid for the task ..
            guid = new System.Guid("{EEB89525-0EA5-403c-94DF-01CE7ADFE145}");

            // Set the name and desc..
            name = Resources.ConnectedIdPath_PROPERTY_CAPTION;
            // These strings come from the ConnectedIdPath caption and description keys.
            description = Resources.ConnectedIdPath_PROPERTY_DESCRIPTION;
        }

        #endregion
    }
}
