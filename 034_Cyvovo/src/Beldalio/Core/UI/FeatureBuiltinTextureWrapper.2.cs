using System.IO;
using Beldalio.Core.Modeler.TinSurface;
using Beldalio.Core.QuadriModel;
using nvdb;

namespace Cyvovo.Beldalio.Core.UI
{
    /// <summary>
    /// The texture's file, as the native texture holds it.
    /// </summary>
    public partial class FeatureBuiltinTextureWrapper
    {
        /// <summary>
        /// The texture file's uri; null once the native texture is released.
        /// </summary>
        public unsafe string Uri
        {
            get { return m_NativePtr == null ? null : NativeStore.Get<string>(m_NativePtr); }
        }

        /// <summary>
        /// A texture the feature's task names by a relative path is held by its full path.
        /// </summary>
        private unsafe void UpdateTextureUriFromTask(QuadriFeatureItem qitem)
        {
            string uri = Uri;
            if (!string.IsNullOrEmpty(uri) && !Path.IsPathRooted(uri))
                NativeStore.Set(m_NativePtr, Path.GetFullPath(uri));
        }

        /// <summary>
        /// Frees the native texture the wrapper owns.
        /// </summary>
        private unsafe void releaseNative()
        {
            if (m_NativePtr != null)
            {
                NativeStore.Free(m_NativePtr);
                m_NativePtr = null;
            }
        }
    }
}
