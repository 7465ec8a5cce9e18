namespace Cyvovo.Novapoint.Core.Modeler.SurfacePatch
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Class SurfaceMergerWrapper
    /// </summary>
    public sealed class SurfaceMergerWrapper
    {
        #region Methods

        /// <summary>
        /// Merges the triangle.
        /// </summary>
        /// <param name="triangles">The triangles.</param>
        /// <param name="mergedFeatureIds">The merged feature ids.</param>
        /// <returns>System.Int32.</returns>
        public static int MergeTriangle(QuadriFeatureSet triangles, List<int> mergedFeatureIds)
        {
            // Forwards with 0 as the extra third argument.
            return MergeTriangle(triangles, mergedFeatureIds, 0);
        }

        /// <summary>
        /// Merges the triangles into one TIN feature.
        /// </summary>
        /// <param name="triangles">The triangles.</param>
        /// <param name="mergedFeatureIds">Receives the ids of the triangle features merged.</param>
        /// <param name="featureType">Type of the new feature (0 for the first triangle's type).</param>
        /// <returns>The id of the new TIN feature; 0 when there were no triangles.</returns>
        public static unsafe int MergeTriangle(QuadriFeatureSet triangles, List<int> mergedFeatureIds, int featureType)
        {
            IntPtr trianglesPtr = triangles.FeatureSetPtr;
            nvdb.FeatureSet* trianglesPtr2 = (nvdb.FeatureSet*) trianglesPtr.ToPointer();
            return NativeModule.SurfaceMergerMergeTriangle(trianglesPtr2, mergedFeatureIds, featureType);
        }

        /// <summary>
        /// Merges the surface.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="firstSurface">The first surface.</param>
        /// <param name="secondSurface">The second surface.</param>
        /// <param name="newTinFeature">The new tin feature.</param>
        /// <returns>System.Int32.</returns>
        public static int MergeSurface(QuadriProject project, QuadriFeatureItem firstSurface, QuadriFeatureItem secondSurface, QuadriFeatureSet newTinFeature)
        {
            // Uses feature type 0. Call the five-argument overload to choose another type.
            return MergeSurface(project, firstSurface, secondSurface, newTinFeature, 0);
        }

        /// <summary>
        /// Merges the surface.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="firstSurface">The first surface.</param>
        /// <param name="secondSurface">The second surface.</param>
        /// <param name="newTinFeature">The new tin feature.</param>
        /// <param name="featureType">Type of the feature.</param>
        /// <returns>System.Int32.</returns>
        public static unsafe int MergeSurface(QuadriProject project, QuadriFeatureItem firstSurface, QuadriFeatureItem secondSurface, QuadriFeatureSet newTinFeature, int featureType)
        {
            IntPtr projectPtr = project.ProjectPtr;
            nvdb.Project* projectPtr2 = (nvdb.Project*) projectPtr.ToPointer();
            // The two source surfaces get their pointers through EnsureFeatureSetPtr. The project
            // and the output set are read straight from their pointer properties.
            IntPtr firstSurfacePtr = firstSurface.EnsureFeatureSetPtr();
            nvdb.FeatureSet* firstSurfacePtr2 = (nvdb.FeatureSet*) firstSurfacePtr.ToPointer();
            IntPtr secondSurfacePtr = secondSurface.EnsureFeatureSetPtr();
            nvdb.FeatureSet* secondSurfacePtr2 = (nvdb.FeatureSet*) secondSurfacePtr.ToPointer();
            // This set receives the merged triangulated surface.
            IntPtr newTinFeaturePtr = newTinFeature.FeatureSetPtr;
            nvdb.FeatureSet* newTinFeaturePtr2 = (nvdb.FeatureSet*) newTinFeaturePtr.ToPointer();
            // featureType is passed through as given, and the native result is returned unchanged.
            return NativeModule.SurfaceMergerMergeSurface(projectPtr2, firstSurfacePtr2, secondSurfacePtr2, newTinFeaturePtr2, featureType);
        }

        #endregion
    }
}
