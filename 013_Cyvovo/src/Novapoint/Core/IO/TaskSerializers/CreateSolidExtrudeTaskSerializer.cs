using Cyvovo.Core.GUI.Converters;
using Cyvovo.Core.QuadriModel.Tasks;
using Cyvovo.Core.QuadriTasks.CreateSurface;
using Cyvovo.Core.Scheduling;
using Cyvovo.Novapoint.Core.Scheduling;
using Cyvovo.Novapoint.Core.Scheduling.TaskSerializers;
using Cyvovo.Novapoint.Core.Scheduling.Properties;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
    /// <summary>
    /// Task serializer for the CreateSolidExtrude task.
    /// </summary>
    public class CreateSolidExtrudeTaskSerializer : GeometryTaskSerializerInfo
    {
        #region Public Declarations ===============================================================

        /// <summary>
        /// The display name of the CreateSolidExtrude task.
        /// </summary>
        public static readonly string Name = Resources.CreateSolidExtrudeTaskSerializer_NAME;

        /// <summary>
        /// The description of what the CreateSolidExtrudeTaskSerializer does.
        /// </summary>
        public static readonly string Description = Resources.CreateSolidExtrudeTaskSerializer_DESCRIPTION;
        #endregion

        #region Public Members ====================================================================
        #endregion

        #region Constructors ======================================================================

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateSolidExtrudeTaskSerializer" /> class
        /// </summary>
        public CreateSolidExtrudeTaskSerializer()
        {
            // Set the initial guid for the task ..
            guid = new System.Guid("{04CC954A-B921-42C7-B581-CA6B7C6B4D5C}");

            // Set the name and desc..
            name = Name;
            // As with the other geometry creators here, missing input types are allowed.
            description = Description;

            // Allow optional input
            AllowMissingInputTypes = true;
        }

        #endregion
    }
}
