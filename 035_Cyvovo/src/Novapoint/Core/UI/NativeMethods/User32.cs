using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.UI.NativeMethods
{
    /// <summary>
    /// The window functions of user32 the editors call. Where user32 is not there (Mono outside Windows), the calls
    /// that run there are answered from the Windows Forms controls of the handles instead.
    /// </summary>
    internal static class User32
    {
        /// <summary>
        /// True where user32 is there (Windows).
        /// </summary>
        public static readonly bool IsPresent = Environment.OSVersion.Platform == PlatformID.Win32NT;

        /// <summary>
        /// True when <paramref name="hWndChild"/> is a child (at any depth) of <paramref name="hWndParent"/>.
        /// </summary>
        public static bool IsChild(IntPtr hWndParent, IntPtr hWndChild)
        {
            if (IsPresent)
                return NativeIsChild(hWndParent, hWndChild);
            Control control = Control.FromHandle(hWndChild);
            for (Control parent = control == null ? null : control.Parent; parent != null; parent = parent.Parent)
            {
                if (parent.IsHandleCreated && parent.Handle == hWndParent)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Writes the class name of the window into <paramref name="className"/>; its length, 0 when unknown. Outside
        /// Windows the name is that of the control's class.
        /// </summary>
        public static int GetClassName(IntPtr hWnd, StringBuilder className, int maxCount)
        {
            if (IsPresent)
                return NativeGetClassName(hWnd, className, maxCount);
            Control control = Control.FromHandle(hWnd);
            if (control == null)
                return 0;
            string name = control.GetType().Name;
            if (name.Length >= maxCount)
                name = name.Substring(0, maxCount - 1);
            className.Append(name);
            return name.Length;
        }

        /// <summary>
        /// The window that has the keyboard focus, or zero.
        /// </summary>
        public static IntPtr GetFocus()
        {
            if (IsPresent)
                return NativeGetFocus();
            Control focused = Form.ActiveForm;
            ContainerControl container = focused as ContainerControl;
            while (container != null && container.ActiveControl != null)
            {
                focused = container.ActiveControl;
                container = focused as ContainerControl;
            }
            return focused == null ? IntPtr.Zero : focused.Handle;
        }

        /// <summary>
        /// Sends the message to the window and returns its result. Outside Windows the message goes to the window
        /// procedure of the window's control.
        /// </summary>
        public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            if (IsPresent)
                return NativeSendMessage(hWnd, msg, wParam, lParam);
            Control control = Control.FromHandle(hWnd);
            if (control == null)
                return IntPtr.Zero;
            Message message = Message.Create(hWnd, msg, wParam, lParam);
            control.WindowTarget.OnMessage(ref message);
            return message.Result;
        }

        /// <summary>
        /// The caret's place in the client area of the window that has it; false when it is not known (outside
        /// Windows).
        /// </summary>
        public static bool GetCaretPos(out Point point)
        {
            if (IsPresent)
                return NativeGetCaretPos(out point);
            point = Point.Empty;
            return false;
        }

        [DllImport("user32.dll")]
        public static extern IntPtr BeginPaint(HandleRef hWnd, ref PAINTSTRUCT paint);

        [DllImport("user32.dll")]
        public static extern bool EndPaint(HandleRef hWnd, ref PAINTSTRUCT paint);

        [DllImport("user32.dll")]
        public static extern IntPtr GetDC(HandleRef hWnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(HandleRef hWnd, IntPtr hDC);

        [DllImport("user32.dll", EntryPoint = "IsChild")]
        private static extern bool NativeIsChild(IntPtr hWndParent, IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "GetClassName", CharSet = CharSet.Auto)]
        private static extern int NativeGetClassName(IntPtr hWnd, StringBuilder className, int maxCount);

        [DllImport("user32.dll", EntryPoint = "GetFocus")]
        private static extern IntPtr NativeGetFocus();

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr NativeSendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "GetCaretPos")]
        private static extern bool NativeGetCaretPos(out Point point);
    }
}
