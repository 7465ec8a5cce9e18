using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core.Modeler.Quantity;

namespace Cyvovo.Novapoint.Core.IO.VolumeDefinitionHandler.Entity
{
    /// <summary>
    /// One volume of a volume definition file: the volume between its top surfaces and its bottom
    /// surfaces where the top ones lie above, made as features of its volume feature type (the volume
    /// in the value attribute, the material in the material attribute, the region in the spatial one).
    /// </summary>
    public class VolumeDefinition
    {
        public VolumeDefinition()
        {
            Name = String.Empty;
            TopSurfaces = new List<SurfaceDefinition>();
            BottomSurfaces = new List<SurfaceDefinition>();
            VolumeFeature = new VolumeFeatureTypeRegInfo();
        }

        public String Name { get; set; }

        public List<SurfaceDefinition> TopSurfaces { get; set; }

        public List<SurfaceDefinition> BottomSurfaces { get; set; }

        public VolumeFeatureTypeRegInfo VolumeFeature { get; set; }
    }
}
