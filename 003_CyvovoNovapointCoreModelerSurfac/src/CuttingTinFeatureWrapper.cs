/*
 * Passes the native pointers of an input feature set and an output feature set to the native
 * surface-cutting call, and returns its integer result unchanged.
 */
namespace Cyvovo.Novapoint.Core.Modeler.SurfacePatch
{
    using System;

    /// <summary>
    /// Class CuttingTinFeatureWrapper
    /// </summary>
    public class CuttingTinFeatureWrapper
    {
        #region Methods

        /// <summary>
        /// Cuts the surface.
        /// </summary>
        /// <param name="inputTinFeatures">The input tin features.</param>
        /// <param name="outputTriangleFeatures">The output triangle features.</param>
        /// <returns>System.Int32.</returns>
        public static unsafe int CutSurface(QuadriFeatureSet inputTinFeatures, QuadriFeatureSet outputTriangleFeatures)
        {
            IntPtr inputFeatureSetPtr = inputTinFeatures.FeatureSetPtr;
            // The IntPtr is reinterpreted rather than copied, so the native call works on the same
            // feature set the managed object refers to.
            nvdb.FeatureSet* inputFeatureSetPtr2 = (nvdb.FeatureSet*) inputFeatureSetPtr.ToPointer();

            IntPtr outputFeatureSetPtr = outputTriangleFeatures.FeatureSetPtr;
            nvdb.FeatureSet* outputFeatureSetPtr2 = (nvdb.FeatureSet*) outputFeatureSetPtr.ToPointer();
            // The result is passed through without any checking.
            return NativeModule.CuttingTinFeatureCutSurface(inputFeatureSetPtr2, outputFeatureSetPtr2);
        }

        #endregion
    }
}
