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
    /// Documents the Connected Project task serializer.
    /// </summary>
    public class ConnectedProject : TaskSerializerInfo
    {
        #region Constructors ======================================================================

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectedProject" /> class
        /// </summary>
        public ConnectedProject()
        {
            // Set the initial guid for the task ..
            guid = new System.Guid("{86250D4F-CDBE-4956-952F-0C3373FAA1BD}");

            // Set the name and desc..
            name = Resources.ConnectedProject_PROPERTY_CAPTION;
            // The caption and description are resolved from Resources for each new instance.
            description = Resources.ConnectedProject_PROPERTY_DESCRIPTION;
        }

        #endregion
    }
}
