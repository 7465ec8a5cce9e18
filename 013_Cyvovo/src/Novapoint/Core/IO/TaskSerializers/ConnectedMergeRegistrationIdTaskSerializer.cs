/*
 * Supplies geometry-task serializer metadata for the Connected Merge Registration Id task. Its
 * constructor assigns a fixed guid and copies resource-based text into each instance.
 */
using Cyvovo.Core.QuadriModel.Layers;
using Cyvovo.Core.QuadriModel.Nodes;
using Cyvovo.Core.QuadriModel.Tasks;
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
    /// This task serializer implements the Connected Merge Registration Id task.
    /// </summary>
    public class ConnectedMergeRegistrationIdTaskSerializer : GeometryTaskSerializerInfo
    {

        #region Public Declarations ===============================================================

        /// <summary>
        /// Both come from the _PROPERTY_CAPTION and _PROPERTY_DESCRIPTION keys and are read once
        /// into static fields, whereas sibling Connected serializers look their keys up in each
        /// constructor call.
        /// </summary>
        public static readonly string Name = Resources.ConnectedMergeRegistrationIdTask_PROPERTY_CAPTION;
        public static readonly string Description = Resources.ConnectedMergeRegistrationIdTask_PROPERTY_DESCRIPTION;
        #endregion

        #region Public Members ====================================================================


        #endregion

        #region Constructors ======================================================================

        /// <summary>
        /// Derives from GeometryTaskSerializerInfo but leaves AllowMissingInputTypes at the base
        /// setting.
        /// </summary>
        public ConnectedMergeRegistrationIdTaskSerializer()
        {
            guid = new System.Guid("{93714FF9-064D-4130-89DD-DB947B1C124B}");
            name = Name;
            description = Description;
        }

        #endregion
    }
}
