// Stand-in for UpdateFeatureIdWrapper of the native DWG import library (C++/CLI, built on Teigha), written
// from our one caller (Novapoint.OnStart).

namespace Cyvovo.Novapoint.ImportExport.DWG
{
    /// <summary>
    /// The native DWG import library's hook through which the model engine reports feature ids it
    /// changes, so that the DWG objects keep pointing at their features.
    /// </summary>
    public static class UpdateFeatureIdWrapper
    {
        /// <summary>
        /// Registers the feature id update callback with the native library. No native DWG library
        /// runs here, so no feature ids are reported to anyone and there is nothing to register.
        /// </summary>
        public static void RegisterUpdateIdCallback()
        {
        }
    }
}
