using Cyvovo.Core.QuadriModel.Tasks;
using Cyvovo.Core.QuadriTasks.GenerateContourLines;
using Cyvovo.Novapoint.Core.Extensions;
using Cyvovo.Novapoint.Core.Quadri.Properties.Serialization;
using Cyvovo.Novapoint.Core.Scheduling;
using Cyvovo.Novapoint.Core.Scheduling.TaskSerializers;
using Cyvovo.Novapoint.Core.IO.Properties;
using Cyvovo.Novapoint.Core.Scheduling.Properties;

namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
    /// <summary>
    /// Task serializer for the CountourlineTask task.
    /// </summary>
    public class CountourlineTaskSerializer : GeometryTaskSerializerInfo
    {
        #region Public Declarations ===============================================================
        
        /// <summary>
        /// The display name of the contour line task.
        /// </summary>
        public static readonly string Name = Resources.CountourlineTaskSerializer_NAME;

        /// <summary>
        /// The description of what the contour line task does.
        /// </summary>
        public static readonly string Description = Resources.CountourlineTaskSerializer_DESCRIPTION;
        #endregion

        #region Public Members ====================================================================
        #endregion

        #region Constructors ======================================================================

        /// <summary>
        /// Initializes a new instance of the <see cref="CountourlineTaskSerializer" /> class
        /// </summary>
        public CountourlineTaskSerializer()
        {
            // Set the initial guid for the contour line task ..
            guid = new System.Guid("{3f87cf64-620d-40cb-99fb-1c2d92a9fc9a}");

            // Set the name and desc..
            name = Name;
            // AllowMissingInputTypes, set below, lets the contour line task be set up without all
            // of its input types. The guid above is its permanent identity.
            description = Description;

            // Allow optional input
            AllowMissingInputTypes = true;
        }

        #endregion
    }
}
