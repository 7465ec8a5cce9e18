using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Cyvovo.Core;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.Modeler.SurfacePatch
{
    /// <summary>
    /// Class WatershedInforWrapper
    /// </summary>
    public class WatershedInforWrapper
    {
        /// <summary>
        /// The boundary point
        /// </summary>
        public static int BoundaryPoint = 0;
        /// <summary>
        /// The boundary segment
        /// </summary>
        public static int BoundarySegment = 1;
        /// <summary>
        /// The depression
        /// </summary>
        public static int Depression = 2;
        /// <summary>
        /// The flat area
        /// </summary>
        public static int FlatArea = 5;
        /// <summary>
        /// The multi drain
        /// </summary>
        public static int MultiDrain = 3;
        /// <summary>
        /// The multi drain notch
        /// </summary>
        public static int MultiDrainNotch = 4;
        /// <summary>
        /// The native watershed information
        /// </summary>
        protected unsafe WatershedInfor* nativeInfor;

        /// <summary>
        /// Initializes a new instance of the <see cref="WatershedInforWrapper"/> class.
        /// </summary>
        /// <param name="imp">The imp.</param>
        public unsafe WatershedInforWrapper(WatershedInfor* imp)
        {
            // Nothing in this wrapper frees the native object, so that object must outlive the
            // wrapper.
            nativeInfor = imp;
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public unsafe int Type
        {
            get
            {
                // The native value is converted to int for comparison with the static codes above.
                // These are not in declaration order: FlatArea is 5, MultiDrain 3.
                return (int)NativeModule.WatershedInforType(this.nativeInfor);
            }
        }

        /// <summary>
        /// Saves the specified feature.
        /// </summary>
        /// <param name="feature">The feature.</param>
        public unsafe void Save(QuadriFeatureItem feature)
        {
            // Unlike SurfaceMergerWrapper, this takes the pointer through GetFeatureSetPtr.
            IntPtr inputPtr = feature.GetFeatureSetPtr();
            nvdb.FeatureSet* unmanagedInput = (nvdb.FeatureSet*)inputPtr.ToPointer();

            NativeModule.WatershedInforSave(this.nativeInfor, unmanagedInput);

            // Keeps the feature reachable until the native save has finished with the pointer
            // taken from it.
            GC.KeepAlive(feature);
        }
    }

    /// <summary>
    /// Class WatershedAnalyzerWrapper
    /// </summary>
    public class WatershedAnalyzerWrapper : IDisposable
    {
        /// <summary>
        /// The m_watershed
        /// </summary>
        protected unsafe WatershedAnalyzer* m_watershed;

        /// <summary>
        /// Initializes a new instance of the <see cref="WatershedAnalyzerWrapper"/> class.
        /// </summary>
        public unsafe WatershedAnalyzerWrapper()
        {
            // Raw native memory is allocated first, and the analyzer is then created in that
            // block.
            WatershedAnalyzer* imp = (WatershedAnalyzer*)NativeModule.@new((ulong)sizeof(WatershedAnalyzer));
            WatershedAnalyzer* returnValue_ = null;
            try
            {
                // If allocation returns null, creation is skipped and m_watershed stays null.
                if (imp != null)
                {
                    returnValue_ = NativeModule.WatershedAnalyzerCreate(imp);
                }
            }
            catch
            {
                // If creation throws, the block is freed before rethrowing, so no memory is left
                // allocated.
                NativeModule.delete(imp, (ulong)sizeof(WatershedAnalyzer));
                throw;
            }
            // Assigned only after creation returns without throwing.
            m_watershed = returnValue_;
        }

        /// <summary>
        /// Releases the native analyzer.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            WatershedAnalyzer* imp = m_watershed;
            if (imp != null)
            {
                // Destroy must run before delete, while the block is still valid.
                NativeModule.WatershedAnalyzerDestroy(imp);

                NativeModule.delete(imp, (ulong)sizeof(WatershedAnalyzer));
                // Clearing the pointer makes later calls do nothing, so releasing twice is
                // harmless.
                m_watershed = null;
            }
        }

        /// <summary>
        /// Destructor (C#).
        /// </summary>
        private void destructor()
        {
            ReleaseNative();
        }

        /// <summary>
        /// Gets a value indicating whether this instance has surface.
        /// </summary>
        /// <value><c>true</c> if this instance has surface; otherwise, <c>false</c>.</value>
        public unsafe bool HasSurface
        {
            // The native bool comes back as a single byte.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return NativeModule.WatershedAnalyzerHasSurface(this.m_watershed);
            }
        }

        /// <summary>
        /// Saves the watersheds.
        /// </summary>
        /// <param name="featureSet">The feature set.</param>
        /// <param name="featureTypeId">The feature type id.</param>
        public unsafe void SaveWatersheds(QuadriFeatureSet featureSet, int featureTypeId)
        {
            IntPtr inputPtr = featureSet.FeatureSetPtr;
            nvdb.FeatureSet* unmanagedInput = (nvdb.FeatureSet*)inputPtr.ToPointer();

            NativeModule.WatershedAnalyzerSaveWatersheds(this.m_watershed, unmanagedInput, featureTypeId);

            // Keeps the feature set reachable until the native save has finished with its pointer.
            GC.KeepAlive(featureSet);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources;
        /// <c>false</c> to release only unmanaged resources
        /// </param>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            // Native memory is released whether disposing is true or false.
            ReleaseNative();
        }

        /// <summary>
        /// Releases all resources used by this instance
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Once the analyzer has been released, finalization has nothing left to do.
            GC.SuppressFinalize(this);
        }
    }
}
