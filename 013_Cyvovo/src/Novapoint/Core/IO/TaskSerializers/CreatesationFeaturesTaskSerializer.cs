using Cyvovo.Core.QuadriModel.Layers;
using Cyvovo.Core.QuadriModel.Nodes;
using Cyvovo.Core.QuadriModel.Tasks;
using Cyvovo.Core.QuadriTasks.CreateStationFeatures;
using Cyvovo.Core.Scheduling;
using Cyvovo.Core.UnitTransformation;
using Cyvovo.Novapoint.Core.IO.Properties;
using Cyvovo.Novapoint.Core.Quadri.Properties.Serialization;
using Cyvovo.Novapoint.Core.Scheduling;
using Cyvovo.Novapoint.Core.Scheduling.Properties;
using Cyvovo.Novapoint.Core.Scheduling.TaskSerializers;
using System;

namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
    /// <summary>
    /// Task serializer for the CreatesationFeaturesTask.
    /// </summary>
    public class CreatesationFeaturesTaskSerializer : GeometryTaskSerializerInfo
    {
        #region Public Declarations ===============================================================

        /// <summary>
        /// The display name of the task.
        /// </summary>
        public static readonly string Name = Resources.CREATESTATIONFEATURES_PROPERTY_CAPTION;

        /// <summary>
        /// The description of the task.
        /// </summary>
        public static readonly string Description = Resources.CREATESTATIONFEATURES_PROPERTY_DESCRIPTION;
        #endregion

        #region Constructors ======================================================================

        /// <summary>
        /// Initializes a new instance of the <see cref="CreatesationFeaturesTaskSerializer" /> class
        /// </summary>
        public CreatesationFeaturesTaskSerializer()
        {
            // Set the initial guid for the task ..
            guid = new Guid("{A83C2DEF-EE39-4768-A113-FB8AC517D839}");

            // Set the name and desc..
            name = Name;
            // The station features geometry task type registers under this fixed guid. It does not
            // set AllowMissingInputTypes.
            description = Description;
        }

        #endregion
    }
}
