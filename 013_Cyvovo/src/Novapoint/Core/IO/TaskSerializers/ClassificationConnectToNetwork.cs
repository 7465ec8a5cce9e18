/*
 * Supplies the node-task serializer metadata for this task. Its constructor assigns a fixed guid
 * and copies the resource-based name and description into the instance.
 */
using Cyvovo.Core.Math;
using Cyvovo.core.Math.Geometry.Interpolation;
using Cyvovo.Core.QuadriModel;
using Cyvovo.Core.QuadriModel.Layers;
using Cyvovo.Core.QuadriModel.Tasks;
using Cyvovo.Core.Scheduling;
using Cyvovo.Novapoint.Core.Scheduling;
using Cyvovo.Novapoint.Core.Scheduling.TaskSerializers;
using Cyvovo.Core.QuadriModel.Nodes;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
    /// <summary>
    /// This task serializer implements the Classification Connect To Network task.
    /// </summary>
    public class ClassificationConnectToNetwork : NodeTaskSerializerInfo
    {
        #region Public Declarations ===============================================================

        /// <summary>
        /// Resolved once at type initialization; later changes to the UI culture do not update
        /// these two values.
        /// </summary>
        public static readonly string Name = Resources.ClassificationConnectToNetwork_NAME;
        public static readonly string Description = Resources.ClassificationConnectToNetwork_DESCRIPTION;
        #endregion

        #region Public Members ====================================================================
        #endregion

        #region Constructors ======================================================================

        /// <summary>
        /// Unlike most geometry serializers in this folder, it does not set AllowMissingInputTypes,
        /// so the base class setting stays in effect.
        /// </summary>
        public ClassificationConnectToNetwork()
        {
            guid = new System.Guid("{6A96B27D-DFA8-46FC-A26E-C9BBF0931425}");
            name = Name;
            description = Description;
        }

        #endregion
    }
}
