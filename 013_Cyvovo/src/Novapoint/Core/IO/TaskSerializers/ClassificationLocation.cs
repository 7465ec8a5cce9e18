/*
 * Supplies node-task serializer metadata for the Classification Location task. Its constructor
 * assigns a fixed guid and copies the resource-based name and description into each instance.
 */
using System;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Math;
using Cyvovo.Core.QuadriModel;
using Cyvovo.Core.QuadriModel.Extensions;
using Cyvovo.Core.QuadriModel.Layers;
using Cyvovo.Core.QuadriModel.Nodes;
using Cyvovo.Core.QuadriModel.Tasks;
using Cyvovo.Core.Scheduling;
using Cyvovo.Novapoint.Core.Extensions;
using Cyvovo.Novapoint.Core.IO.Properties;
using Cyvovo.Novapoint.Core.Quadri.Layers.Serialization;
using Cyvovo.Novapoint.Core.Quadri.Properties.Serialization;
using Cyvovo.Novapoint.Core.Scheduling;
using Cyvovo.Novapoint.Core.Scheduling.Properties;
using Cyvovo.Novapoint.Core.Scheduling.TaskSerializers;

namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
    /// <summary>
    /// This task serializer implements the Classification Location task.
    /// </summary>
    public class ClassificationLocation : NodeTaskSerializerInfo
    {

        #region Public Declarations ===============================================================

        /// <summary>
        /// Both strings come from resources at type initialization, so a key absent from the
        /// resource file leaves them null for the rest of the process.
        /// </summary>
        public static readonly string Name = Resources.ClassificationLocation_NAME;
        public static readonly string Description = Resources.ClassificationLocation_DESCRIPTION;
        #endregion

        #region Public Members ====================================================================


        #endregion

        #region Constructors ======================================================================

        /// <summary>
        /// AllowMissingInputTypes is not touched, leaving the NodeTaskSerializerInfo setting.
        /// </summary>
        public ClassificationLocation()
        {
            // Same guid for every instance of this type.
            guid = new System.Guid("{8AF6BC7F-70C7-49CD-8372-8A700D0A3E03}");
            name = Name;
            description = Description;
        }

        #endregion
    }
}
