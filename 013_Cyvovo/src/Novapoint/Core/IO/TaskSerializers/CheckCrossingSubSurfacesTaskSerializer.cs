/*
 * Supplies serializer metadata for the crossing-subsurfaces check task. Its constructor sets a
 * fixed guid, copies the static name and description into the instance and allows missing input
 * types.
 */
using Cyvovo.Core.QuadriModel;
using Cyvovo.Core.QuadriModel.Layers;
using Cyvovo.Core.QuadriModel.Properties;
using Cyvovo.Core.QuadriModel.Tasks;
using Cyvovo.Core.QuadriTasks.CheckCrossingSubSurfaces;
using Cyvovo.Novapoint.Core.Scheduling;
using Cyvovo.Novapoint.Core.Scheduling.TaskSerializers;
using System;
using Cyvovo.Core.UnitTransformation;
using Cyvovo.Novapoint.Core.IO.Properties;
namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
    public class CheckCrossingSubSurfacesTaskSerializer : GeometryTaskSerializerInfo
    {
        #region Public Declarations ===============================================================

        /// <summary>
        /// Reads the CheckQuality name and description keys, so this type shows the same text as
        /// CheckQualityTaskSerializer and only the guid tells them apart.
        /// </summary>
        public static readonly string Name = Resources.CheckQualityTaskSerializer_NAME;
        public static readonly string Description = Resources.CheckQualityTaskSerializer_DESCRIPTION;
        #endregion

        #region Constructors ======================================================================
        /// <summary>
        /// Initializes a new instance of the <see cref="CheckCrossingSubSurfacesTaskSerializer" />
        /// class
        /// </summary>
        public CheckCrossingSubSurfacesTaskSerializer()
        {
            // Set the initial guid for the task ..
            guid = new Guid("{BFBCFC35-35F0-43f2-8336-F36D8B7536BF}");

            // Set the name and desc..
            name = Name;
            // Every instance copies the same static text, fixed when the type was first
            // initialized.
            description = Description;

            // Allow optional input
            AllowMissingInputTypes = true;
        }

        #endregion
    }
}
