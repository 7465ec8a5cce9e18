using Cyvovo.Core.QuadriModel;
using Cyvovo.Core.QuadriModel.Tasks;
using Cyvovo.Core.QuadriTasks.CreateFeatureVersion;
using Cyvovo.Novapoint.Core.Scheduling;
using Cyvovo.Novapoint.Core.Scheduling.TaskSerializers;
using Cyvovo.Core.UnitTransformation;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
    /// <summary>
    /// Task serializer for the CreateFeatureVersion task.
    /// </summary>
    public class CreateFeatureVersionTaskSerializer : TaskSerializerInfo
    {

        #region Public Declarations ===============================================================

        /// <summary>
        /// These are resolved from Resources once, when the type initializes. The class derives
        /// from the plain TaskSerializerInfo base.
        /// </summary>
        public static readonly string Name = Resources.CreateFeatureVersionTaskSerializer_NAME;
        public static readonly string Description = Resources.CreateFeatureVersionTaskSerializer_DESCRIPTION;
        #endregion

        #region Constructors ======================================================================
        /// <summary>
        /// Initializes a new instance of the <see cref="CreateFeatureVersionTaskSerializer" /> class
        /// </summary>
        public CreateFeatureVersionTaskSerializer()
        {
            // Set the initial guid for the task ..
            guid = new System.Guid("{0F130114-0323-4A63-B399-3D1F5B2F5775}");

            // Set the name and desc..
            name = Name;
            // This constructor sets only the guid, name and description.
            description = Description;
        }
        #endregion
    }

}
