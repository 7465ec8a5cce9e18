/*
 * Supplies node-task serializer metadata for the Classify Objects task. Its constructor assigns a
 * fixed guid plus a name and description resolved from resources.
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
    /// This task serializer implements the Classify Objects Task.
    /// </summary>
    public class ClassifyObjectsTaskSerializer : NodeTaskSerializerInfo
    {
        #region Public Declarations ===============================================================

        /// <summary>
        /// Read once when the type is initialized, so every instance gets the same strings
        /// regardless of later culture changes.
        /// </summary>
        public static readonly string Name = Resources.ClassifyObjectsTaskSerializer_NAME;
        public static readonly string Description = Resources.ClassifyObjectsTaskSerializer_DESCRIPTION;
        #endregion

        #region Public Members ====================================================================
        #endregion

        #region Constructors ======================================================================

        public ClassifyObjectsTaskSerializer()
        {
            // The guid literal is fixed, so all instances report the same value.
            guid = new System.Guid("{124230BD-8F08-4F2F-BEBD-0CAA0A3B910B}");
            name = Name;
            description = Description;
        }

        #endregion
    }
}
