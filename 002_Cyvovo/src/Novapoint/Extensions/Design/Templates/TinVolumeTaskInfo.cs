/*
 * Holds the settings that TinVolumeTaskApplier turns into a volume task: two surface selections,
 * one feature type registration for each volume direction, grid size and calculation method.
 * DirectoryName is filled in by the applier itself.
 */
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO.VolumeDefinitionHandler.Entity;

namespace Cyvovo.Novapoint.Extensions.Design.Templates
{
    public class TinVolumeTaskInfo
    {
        #region Public properties

        public QuadriSelection Surfaces1 { get; set; }
        public QuadriSelection Surfaces2 { get; set; }

		public VolumeFeatureTypeEnum VolumeFeatureType1 { get; set; }
        public VolumeFeatureTypeEnum VolumeFeatureType2 { get; set; }

        public double GridSize { get; set; }
        public string DirectoryName { get; set; }

        public VolumeTypeRegDefinition VolumeTypeRefDef1 { get; set; }
        public VolumeTypeRegDefinition VolumeTypeRefDef2 { get; set; }

        public SurfaceGeometryType CalculationMethod { get; set; }       
        #endregion
    }
}
