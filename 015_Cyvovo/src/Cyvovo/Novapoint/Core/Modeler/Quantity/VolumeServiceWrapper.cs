/*
 * Bridges managed feature sets to native surface operations. AddSurfaceDefinitions turns a feature
 * set into one SurfaceDefinition per distinct feature type. The two Create methods put the first
 * set's model into batch update, pass both sets as native FeatureSet pointers to a LibExport
 * routine together with a feature type ID, and then end the batch.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using log4net;

using Cyvovo.Novapoint.Core.IO.VolumeDefinitionHandler;
using Cyvovo.Novapoint.Core.IO.VolumeDefinitionHandler.Entity;


namespace Cyvovo.Novapoint.Core.Modeler.Quantity
{
    public partial class VolumeServiceWrapper
    {
        private static ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Appends to surfaceDefinitions and returns true only if at least one definition was added
        /// in this call; null arguments or an empty feature set return false with nothing added.
        /// </summary>
        public static bool AddSurfaceDefinitions(List<SurfaceDefinition> surfaceDefinitions, QuadriFeatureSet surfaceFeatures)
        {
            SurfaceDefinition surfaceDefinition = null;
            if ((null == surfaceFeatures) || (null == surfaceDefinitions)) return false;

            QuadriFeatureItem surfaceTypeInfo = null;
            // Tracks feature type IDs seen in this call, so items with IDs 5, 7, 5 yield two
            // definitions; entries already in the list beforehand are not checked.
            Dictionary<Int32, SurfaceDefinition> surfaceMap = new Dictionary<Int32, SurfaceDefinition>();

            for (int i = 0; i < surfaceFeatures.Count; ++i)
            {
                surfaceTypeInfo = surfaceFeatures.GetItem(i);
                if (false == surfaceMap.ContainsKey(surfaceTypeInfo.FeatureTypeId))
                {
                    surfaceDefinition = new SurfaceDefinition();
                    surfaceDefinition.Feature.FeatureTypeID = surfaceTypeInfo.FeatureTypeId;
                    surfaceDefinition.SurfaceFeatureTypeName = surfaceTypeInfo.FeatureTypeName;
                    surfaceDefinitions.Add(surfaceDefinition);

                    surfaceMap[surfaceTypeInfo.FeatureTypeId] = surfaceDefinition;
                }
            }
            return (surfaceMap.Count > 0);
        }

        public static void CreateRegionFromSurfaces(QuadriFeatureSet features1, QuadriFeatureSet features2, Int32 featureTypeId)
        {
            unsafe
            {
                QuadriModel quadriModel = features1.Model;
                // The native call runs between BeginBatchUpdate and EndBatchUpdate on the model of
                // features1 only.
                quadriModel.BeginBatchUpdate();
                nvdb.FeatureSet* featureSet = LibExport.PointerToFeatureSet(features1.FeatureSetPtr);
                nvdb.FeatureSet* featureSet2 = LibExport.PointerToFeatureSet(features2.FeatureSetPtr);
                LibExport.CreateRegionFromSurfaces(featureSet, featureSet2, featureTypeId);
                quadriModel.EndBatchUpdate();
            }
        }

        public static void CreateIntersectionLineStringFromSurfaces(QuadriFeatureSet features1, QuadriFeatureSet features2, Int32 featureTypeId)
        {
            unsafe
            {
                QuadriModel quadriModel = features1.Model;
                // Same batching as CreateRegionFromSurfaces; the first set is passed as the
                // surface set and the second as the region set.
                quadriModel.BeginBatchUpdate();
                nvdb.FeatureSet* surfaceFeatureSet = LibExport.PointerToFeatureSet(features1.FeatureSetPtr);
                nvdb.FeatureSet* regionFeatureSet = LibExport.PointerToFeatureSet(features2.FeatureSetPtr);
                LibExport.CreateIntersectionLineStringFromSurfaces(surfaceFeatureSet, regionFeatureSet, featureTypeId);
                quadriModel.EndBatchUpdate();
            }
        }
    }
}
