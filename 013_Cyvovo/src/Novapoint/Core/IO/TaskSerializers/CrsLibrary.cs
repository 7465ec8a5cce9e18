/*
 * Supplies document-task serializer metadata for a CRS definition document. Its constructor copies
 * a fixed guid and a literal name and description into each instance.
 */
using Cyvovo.core.Math.Geometry.Interpolation;
using Cyvovo.Core.QuadriModel.Layers;
using Cyvovo.Core.QuadriModel.Nodes;
using Cyvovo.Core.QuadriModel.Properties;
using Cyvovo.Core.QuadriModel.Tasks;
using Cyvovo.Core.Scheduling;
using Cyvovo.Core.UnitTransformation;
using Cyvovo.Novapoint.Core.Extensions;
using Cyvovo.Novapoint.Core.IO.Properties;
using Cyvovo.Novapoint.Core.Quadri.Layers;
using Cyvovo.Novapoint.Core.Quadri.Layers.Serialization;
using Cyvovo.Novapoint.Core.Quadri.Properties;
using Cyvovo.Novapoint.Core.Quadri.Properties.Serialization;
using Cyvovo.Novapoint.Core.Scheduling;
using Cyvovo.Novapoint.Core.Scheduling.Properties;
using Cyvovo.Novapoint.Core.Scheduling.TaskSerializers;
using System;

namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
    /// <summary>
    /// This task serializer implements the CRS library task.
    /// </summary>
    public class CrsLibrary : DocumentTaskSerializerInfo
    {

        #region Public Declarations ===============================================================

        /// <summary>
        /// Plain string literals rather than resource lookups, so the name and description are the
        /// same in every culture and the CrsLibrary_DESCRIPTION resource is not read here.
        /// </summary>
        public static readonly string Name = "CRS Library";
        public static readonly string Description = "Document for CRS definitions";
        #endregion

        #region Public Members ====================================================================


        #endregion

        #region Constructors ======================================================================

        /// <summary>
        /// Derives from DocumentTaskSerializerInfo, unlike the geometry and node serializers in
        /// this folder, and sets no AllowMissingInputTypes.
        /// </summary>
        public CrsLibrary()
        {
            guid = new System.Guid("{C0B4210E-D5C6-4824-B6ED-1E556E859ACC}");
            name = Name;
            description = Description;
        }

        #endregion
    }
}
