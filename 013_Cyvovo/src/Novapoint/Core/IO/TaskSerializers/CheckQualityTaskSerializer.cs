/*
 * Supplies metadata for the quality-check task: a fixed guid, a display name and description
 * resolved once from resources, and permission for missing input types.
 */
using Cyvovo.Core.QuadriModel;
using Cyvovo.Core.QuadriModel.Layers;
using Cyvovo.Core.QuadriModel.Properties;
using Cyvovo.Core.QuadriModel.Tasks;
using Cyvovo.Core.QuadriTasks.CheckQuality;
using Cyvovo.Novapoint.Core.Scheduling;
using Cyvovo.Novapoint.Core.Scheduling.TaskSerializers;
using System;
using Cyvovo.Core.UnitTransformation;
using Cyvovo.Novapoint.Core.IO.Properties;
namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
    public class CheckQualityTaskSerializer : GeometryTaskSerializerInfo
    {
        #region Public Declarations ===============================================================

        /// <summary>
        /// Static initializers run once per type, so these strings keep the culture in effect at
        /// first use even if the UI culture changes later. CheckCrossingSubSurfacesTaskSerializer
        /// reads the same two keys.
        /// </summary>
        public static readonly string Name = Resources.CheckQualityTaskSerializer_NAME;
        public static readonly string Description = Resources.CheckQualityTaskSerializer_DESCRIPTION;
        #endregion

        #region Constructors ======================================================================
        /// <summary>
        /// Initializes a new instance of the <see cref="CheckQualityTaskSerializer" />
        /// class
        /// </summary>
        public CheckQualityTaskSerializer()
        {
            // Set the initial guid for the task ..
            guid = new Guid("{6F0D6C71-3E74-4BF8-9A04-4390D6A812C9}");

            // Set the name and desc..
            name = Name;
            // Same text for all instances of this type.
            description = Description;

            // Allow optional input
            AllowMissingInputTypes = true;
        }

        #endregion
    }
}
