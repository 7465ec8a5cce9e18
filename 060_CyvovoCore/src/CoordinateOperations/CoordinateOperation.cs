namespace Cyvovo.Core.CoordinateOperations
{
    using System;
    using System.Runtime.InteropServices;
    using ProjNet.CoordinateSystems.Transformations;

    /// <summary>
    /// A transformation of coordinates from one coordinate reference system to another, found
    /// and performed by a coordinate operations library (<see cref="Adapter"/>).
    /// </summary>
    public class CoordinateOperation
    {
        internal CoordinateOperation(CoordinateOperationsAdapter adapter, ICrsData fromCrs, ICrsData toCrs,
            MathTransform horizontal, double verticalFactor)
        {
            Adapter = adapter;
            FromCrs = fromCrs;
            ToCrs = toCrs;
            Horizontal = horizontal;
            VerticalFactor = verticalFactor;
        }

        /// <summary>
        /// The library that found the operation and performs it.
        /// </summary>
        public CoordinateOperationsAdapter Adapter { get; }

        /// <summary>
        /// The source system, by EPSG ids.
        /// </summary>
        public ICrsData FromCrs { get; }

        /// <summary>
        /// The target system, by EPSG ids.
        /// </summary>
        public ICrsData ToCrs { get; }

        /// <summary>
        /// The EPSG code of the source projected system.
        /// </summary>
        public int FromEpsg
        {
            get { return FromCrs.ProjectedCrsId; }
        }

        /// <summary>
        /// The EPSG code of the target projected system.
        /// </summary>
        public int ToEpsg
        {
            get { return ToCrs.ProjectedCrsId; }
        }

        /// <summary>
        /// The horizontal transformation; null when the projected systems are the same.
        /// </summary>
        internal MathTransform Horizontal { get; }

        private MathTransform m_HorizontalInverse;

        /// <summary>
        /// The horizontal transformation backwards, made on first use.
        /// </summary>
        internal MathTransform HorizontalInverse
        {
            get { return m_HorizontalInverse ?? (m_HorizontalInverse = Horizontal?.Inverse()); }
        }

        /// <summary>
        /// Heights in the target are heights in the source times this factor.
        /// </summary>
        internal double VerticalFactor { get; }

        private GCHandle m_Handle;

        /// <summary>
        /// A handle to the operation that native code holds and hands back to get the operation.
        /// </summary>
        public IntPtr GetNativePtr()
        {
            lock (this)
            {
                if (!m_Handle.IsAllocated)
                    m_Handle = GCHandle.Alloc(this, GCHandleType.Weak);
                return GCHandle.ToIntPtr(m_Handle);
            }
        }

        ~CoordinateOperation()
        {
            if (m_Handle.IsAllocated)
                m_Handle.Free();
        }

        /// <summary>
        /// Transforms a point from the source system to the target system.
        /// </summary>
        public void Transform(double x, double y, double z, ref double xOut, ref double yOut, ref double zOut)
        {
            Adapter.PerformCoordinateOperation(FromEpsg, x, y, z, this, out xOut, out yOut, out zOut);
        }

        /// <summary>
        /// "EPSG:from/vertical -> EPSG:to/vertical".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}:{1}/{2} -> {0}:{3}/{4}", CrsDataExtensions.EpsgLibrary,
                FromCrs.ProjectedCrsId, FromCrs.VerticalCrsId, ToCrs.ProjectedCrsId, ToCrs.VerticalCrsId);
        }
    }
}
