namespace Cyvovo.Novapoint.Core.Modeler.SurfacePatch
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Native watershed analyzer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    public struct WatershedAnalyzer
    {
        /// <summary>
        /// Opaque placeholder. The analyzer wrapper allocates and frees sizeof(WatershedAnalyzer)
        /// bytes, so Size must equal the native class size.
        /// </summary>
        private long value;
    }

    /// <summary>
    /// Native watershed information.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    public struct WatershedInfor
    {
        private long value;
    }
}

namespace nvdb
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Size 16 reserves more than the single 8-byte field. The struct is used only through
    /// pointers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct FeatureSet
    {
        private long value;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct Project
    {
        private long value;
    }
}
