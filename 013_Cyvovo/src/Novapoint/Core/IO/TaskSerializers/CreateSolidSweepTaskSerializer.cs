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
    /// Task serializer for the CreateSolidSweep task.
    /// </summary>
    public class CreateSolidSweepTaskSerializer : GeometryTaskSerializerInfo
    {
        #region Public Declarations ===============================================================

        /// <summary>
        /// The display name of the CreateSolidSweep task.
        /// </summary>
        public static readonly string Name = Resources.CreateSolidSweepTaskSerializer_NAME;

        /// <summary>
        /// The description of what the CreateSolidSweepTaskSerializer does.
        /// </summary>
        public static readonly string Description = Resources.CreateSolidSweepTaskSerializer_DESCRIPTION;
        #endregion

        #region Public Members ====================================================================
        #endregion

        #region Constructors ======================================================================

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateSolidSweepTaskSerializer" /> class
        /// </summary>
        public CreateSolidSweepTaskSerializer()
        {
            // Set the initial guid for the task ..
            guid = new System.Guid("{82556B58-D906-44F3-88D2-4FBC6FA01441}");

            // Set the name and desc..
            name = Name;
            // The sweep and extrude serializers follow the same pattern and have different guids.
            // Keep each guid unique.
            description = Description;

            // Allow optional input
            AllowMissingInputTypes = true;
        }

        #endregion
    }
}
