/*
 * Wraps a raw pointer to a native FeatureBuiltinTexture and controls when it is freed. Disposal
 * frees the pointer through releaseNative unless release() has already passed it to a caller.
 * getNativePointer and ToIntPtr expose the pointer without transferring ownership.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Beldalio.Core.Modeler.TinSurface;
using Beldalio.Core.QuadriModel;

namespace Cyvovo.Beldalio.Core.UI
{
    public partial class FeatureBuiltinTextureWrapper : IDisposable
    {
        /// <summary>
        /// Takes ownership of the native object; the pointer is stored unchanged.
        /// </summary>
        unsafe internal FeatureBuiltinTextureWrapper(FeatureBuiltinTexture* ownedNative)
        {
            this.m_NativePtr = ownedNative;
        }

        unsafe private FeatureBuiltinTextureWrapper(QuadriFeatureItem qitem, FeatureBuiltinTexture* ownedNative)
        {
            this.m_NativePtr = ownedNative;
            this.UpdateTextureUriFromTask(qitem);
        }

        private void implement()
        {
            this.releaseNative();
        }

        public ITextureCoordinateHelper CoordinateHelper { get; set; }


        public override string ToString()
        {
            if (null != Uri)
            {
                String uri = this.Uri;
                // The result keeps the last backslash, so a Uri of "C:\tex\grass.png" yields
                // "\grass.png".
                return uri.Substring(uri.LastIndexOf('\\'));
            }
            else
            {
                return base.ToString();
            }
        }

        unsafe public FeatureBuiltinTexture* getNativePointer()
        {
            return this.m_NativePtr;
        }

        unsafe public IntPtr ToIntPtr()
        {
            IntPtr ptr = new IntPtr(this.m_NativePtr);
            return ptr;
        }

        /// <summary>
        /// Clearing the field means the wrapper no longer holds the pointer after this call, and
        /// the caller becomes responsible for the returned object.
        /// </summary>
        unsafe public FeatureBuiltinTexture* release()
        {
            FeatureBuiltinTexture* ptr = this.m_NativePtr;
            this.m_NativePtr = null;
            return ptr;
        }

        /// <summary>
        /// Both branches end in releaseNative; the disposing branch reaches it through implement().
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.implement();
            }
            else
            {
                this.releaseNative();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        unsafe private FeatureBuiltinTexture* m_NativePtr;
    }
}
