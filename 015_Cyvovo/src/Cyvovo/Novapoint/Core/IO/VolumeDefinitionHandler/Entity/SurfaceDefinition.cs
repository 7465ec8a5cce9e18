using System;
using Cyvovo.Novapoint.Core.Modeler.Quantity;

namespace Cyvovo.Novapoint.Core.IO.VolumeDefinitionHandler.Entity
{
    /// <summary>
    /// One surface of a volume definition: the feature type whose features make the surface (its
    /// spatial and value attributes in the same register info) and that type's name.
    /// </summary>
    public class SurfaceDefinition
    {
        public SurfaceDefinition()
        {
            Feature = new VolumeFeatureTypeRegInfo();
            SurfaceFeatureTypeName = String.Empty;
        }

        public VolumeFeatureTypeRegInfo Feature { get; set; }

        public String SurfaceFeatureTypeName { get; set; }
    }
}
