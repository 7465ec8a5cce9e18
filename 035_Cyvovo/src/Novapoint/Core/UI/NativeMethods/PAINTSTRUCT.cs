using System;
using System.Runtime.InteropServices;

namespace Cyvovo.Novapoint.Core.UI.NativeMethods
{
    /// <summary>
    /// What user32's BeginPaint tells of a paint: the device context, whether to erase, the rectangle to paint.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct PAINTSTRUCT
    {
        public IntPtr hdc;
        public bool fErase;
        public int rcPaintLeft;
        public int rcPaintTop;
        public int rcPaintRight;
        public int rcPaintBottom;
        public bool fRestore;
        public bool fIncUpdate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] rgbReserved;
    }
}
