// Stand-in for the native model engine (nvdb): the draw visitor of nvdb::util, written from what our callers use.

namespace nvdb.util
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The engine's draw visitor: a native object (see <see cref="NativeStore"/>) that walks a feature of a
    /// feature set and hands the geometry of each of its spatial attributes, with its spatial type, to the drawer.
    /// </summary>
    public unsafe struct DrawNVDBVisitorBase
    {
        /// <summary>The handle into the engine's store.</summary>
        public int Handle;

        /// <summary>Makes a draw visitor; <see cref="NativeStore.Free"/> releases it.</summary>
        public static DrawNVDBVisitorBase* Create()
        {
            return NativeStore.Allocate<DrawNVDBVisitorBase>(new object());
        }

        /// <summary>
        /// Visits the feature <paramref name="featureId"/> of <paramref name="featureSet"/>, its spatial attributes in
        /// the order of their type ids: <paramref name="drawGeometry"/> gets the spatial type (the bit position of the
        /// managed spatial type flag) and the points (x, y, z) of each part.
        /// </summary>
        public static void Visit(DrawNVDBVisitorBase* visitor, FeatureSet* featureSet, int featureId, Action<int, double[][][]> drawGeometry)
        {
            NativeStore.Get<object>(visitor);
            FeatureSetData features = NativeStore.Get<FeatureSetData>(featureSet);
            foreach (FeatureData feature in features)
            {
                FeatureTypeData featureType;
                if (feature.Id != featureId || !features.Project.TypeRegistry.FeatureTypes.TryGetValue(feature.FeatureTypeId, out featureType))
                    continue;
                foreach (KeyValuePair<int, object> attribute in feature.Attributes)
                {
                    AttributeTypeData attributeType;
                    double[][][] geometry = attribute.Value as double[][][];
                    if (geometry != null && featureType.AttributeTypes.TryGetValue(attribute.Key, out attributeType) && attributeType.IsSpatial)
                        drawGeometry(attributeType.SpatialType, geometry);
                }
            }
        }
    }
}
