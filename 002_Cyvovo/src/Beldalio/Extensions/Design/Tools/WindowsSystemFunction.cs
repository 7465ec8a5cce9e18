/*
 * P/Invoke declarations for three user32 functions: cursor position, the window under a screen
 * point, and a window's screen rectangle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Core.Model;
using Cyvovo.Beldalio.Core.Modeler.Quantity;
using Cyvovo.Core;

namespace Cyvovo.Beldalio.Extensions.Design.Tools
{
    internal class WindowsSystemFunction
    {
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool GetCursorPos(ref System.Drawing.Point pt);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern IntPtr WindowFromPoint(System.Drawing.Point pt);

        /// <summary>
        /// Rectangle's Width and Height receive the RECT right and bottom edges, not sizes.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, ref Rectangle rect);
    }
}
