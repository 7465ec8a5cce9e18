// Stand-in for the native model engine (nvdb): the surface module's global functions (cutting a TIN into its
// triangles, merging surfaces and triangles into one TIN), by the names the wrappers call.

using System.Collections.Generic;
using nvdb;

/// <summary>
/// The surface functions of the engine, on the features of its in-memory store. A TIN is the geometry of an
/// attribute of the TIN spatial type: its parts are its triangles, three points (x, y, z) each.
/// </summary>
public static unsafe class NativeModule
{
    /// <summary>The spatial type (bit position) of a TIN attribute.</summary>
    private const int TinSpatialType = 18;

    /// <summary>
    /// Makes a feature of each triangle of the TIN features of <paramref name="inputTin"/> (of the same feature type,
    /// the triangle in the same attribute) and adds it to <paramref name="outputTriangles"/>; the number made.
    /// </summary>
    public static int CuttingTinFeatureCutSurface(FeatureSet* inputTin, FeatureSet* outputTriangles)
    {
        FeatureSetData output = NativeStore.Get<FeatureSetData>(outputTriangles);
        int count = 0;
        foreach (FeatureData feature in NativeStore.Get<FeatureSetData>(inputTin).ToArray())
        {
            int attributeTypeId;
            double[][][] tin = GetTin(output.Project, feature, out attributeTypeId);
            if (tin == null)
                continue;
            foreach (double[][] triangle in tin)
            {
                FeatureData triangleFeature = output.Project.CreateFeature(feature.FeatureTypeId);
                triangleFeature.Attributes[attributeTypeId] = new[] { triangle };
                output.Add(triangleFeature);
                ++count;
            }
        }
        return count;
    }

    /// <summary>
    /// Makes one TIN feature of the triangles of the TIN features of <paramref name="firstSurface"/> and
    /// <paramref name="secondSurface"/> in <paramref name="project"/> (of <paramref name="featureType"/>, or the first
    /// surface's type for 0) and adds it to <paramref name="newTin"/>; its id, or 0 when neither holds a TIN.
    /// </summary>
    public static int SurfaceMergerMergeSurface(Project* project, FeatureSet* firstSurface, FeatureSet* secondSurface, FeatureSet* newTin, int featureType)
    {
        List<FeatureData> surfaces = new List<FeatureData>(NativeStore.Get<FeatureSetData>(firstSurface));
        surfaces.AddRange(NativeStore.Get<FeatureSetData>(secondSurface));
        FeatureData merged = Merge(NativeStore.Get<ProjectData>(project), surfaces, featureType);
        if (merged == null)
            return 0;
        NativeStore.Get<FeatureSetData>(newTin).Add(merged);
        return merged.Id;
    }

    /// <summary>
    /// Makes one TIN feature of the triangle features of <paramref name="triangles"/> (of <paramref name="featureType"/>,
    /// or the first triangle's type for 0); the ids of the features merged go to <paramref name="mergedFeatureIds"/>.
    /// The new feature's id, or 0 when the set holds no triangles.
    /// </summary>
    public static int SurfaceMergerMergeTriangle(FeatureSet* triangles, List<int> mergedFeatureIds, int featureType)
    {
        FeatureSetData set = NativeStore.Get<FeatureSetData>(triangles);
        FeatureData merged = Merge(set.Project, set, featureType);
        if (merged == null)
            return 0;
        foreach (FeatureData feature in set)
        {
            int attributeTypeId;
            if (GetTin(set.Project, feature, out attributeTypeId) != null)
                mergedFeatureIds.Add(feature.Id);
        }
        return merged.Id;
    }

    /// <summary>The TIN of a feature (and the attribute that holds it), or null.</summary>
    private static double[][][] GetTin(ProjectData project, FeatureData feature, out int attributeTypeId)
    {
        SortedDictionary<int, AttributeTypeData> types = project.TypeRegistry.FeatureTypes[feature.FeatureTypeId].AttributeTypes;
        foreach (KeyValuePair<int, object> attribute in feature.Attributes)
        {
            AttributeTypeData type;
            if (attribute.Value is double[][][] && types.TryGetValue(attribute.Key, out type) && type.SpatialType == TinSpatialType)
            {
                attributeTypeId = attribute.Key;
                return (double[][][])attribute.Value;
            }
        }
        attributeTypeId = 0;
        return null;
    }

    private static FeatureData Merge(ProjectData project, IEnumerable<FeatureData> surfaces, int featureType)
    {
        List<double[][]> triangles = new List<double[][]>();
        int tinAttributeTypeId = 0;
        int firstFeatureType = 0;
        foreach (FeatureData surface in surfaces)
        {
            int attributeTypeId;
            double[][][] tin = GetTin(project, surface, out attributeTypeId);
            if (tin == null)
                continue;
            if (firstFeatureType == 0)
            {
                firstFeatureType = surface.FeatureTypeId;
                tinAttributeTypeId = attributeTypeId;
            }
            triangles.AddRange(tin);
        }
        if (firstFeatureType == 0)
            return null;
        FeatureData merged = project.CreateFeature(featureType == 0 ? firstFeatureType : featureType);
        merged.Attributes[tinAttributeTypeId] = triangles.ToArray();
        return merged;
    }
}
