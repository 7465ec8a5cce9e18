/*
 * Supplies geometry-task serializer metadata for the Compound CRS Id task. Its constructor assigns
 * a fixed guid and copies resource-based text into the instance.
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
    /// This task serializer implements the Compound CRS Id task.
    /// </summary>
    public class CompoundCrsId : GeometryTaskSerializerInfo
    {

        #region Public Declarations ===============================================================

        /// <summary>
        /// The display name comes from the CompoundCrsId_PROPERTY_CAPTION key, not a _NAME key;
        /// both values are read once when the type is initialized.
        /// </summary>
        public static readonly string Name = Resources.CompoundCrsId_PROPERTY_CAPTION;
        public static readonly string Description = Resources.CompoundCrsId_DESCRIPTION;
        #endregion

        #region Public Members ====================================================================


        #endregion

        #region Constructors ======================================================================

        /// <summary>
        /// No AllowMissingInputTypes assignment, unlike most GeometryTaskSerializerInfo subclasses
        /// in this folder.
        /// </summary>
        public CompoundCrsId()
        {
            guid = new System.Guid("{E877A8AE-BD0F-4790-B07B-0604E8161F0C}");
            name = Name;
            description = Description;
        }

        #endregion
    }
}
