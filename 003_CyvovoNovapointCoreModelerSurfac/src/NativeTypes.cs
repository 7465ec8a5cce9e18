/*
 * Opaque fixed-size blocks for native watershed objects, reached only through pointers.
 */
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
        /// sizeof gives 8, the byte count the analyzer wrapper allocates and frees.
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
        /// <summary>
        /// Size = 16 pads the struct past this 8-byte field.
        /// </summary>
        private long value;
    }
}
