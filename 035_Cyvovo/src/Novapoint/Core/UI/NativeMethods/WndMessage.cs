/*
 * Holds Win32 window message numbers together with helpers that split a packed value into its high
 * and low parts and test whether a message lies in the keyboard or mouse range.
 */
using System;

namespace Cyvovo.Novapoint.Core.UI.NativeMethods
{
  internal static class WndMessage
  {
      public const int WM_SETFOCUS = 0x0007;
      public const int WM_KILLFOCUS = 0x0008;
      public const int WM_PAINT = 0x000F;
      public const int WM_ERASEBKGND = 0x0014;
      public const int WM_KEYDOWN = 0x0100;
      public const int WM_KEYUP = 0x0101;
      public const int WM_MOUSEACTIVATE = 0x0021;
      public const int WM_LBUTTONDOWN = 0x0201;
      public const int WM_LBUTTONUP = 0x0202;
      public const int WM_RBUTTONDOWN = 0x0204;
      public const int WM_RBUTTONUP = 0x0205;
      public const int WM_TIMER = 0x0205;
      public const int WM_COMMAND = 0x0111;
      public const int WM_CHAR = 0x0102;
      public const int WM_KEYFIRST = 0x0100;
      public const int WM_KEYLAST = 0x0109;
      public const int WM_MOUSEFIRST = 0x0200;                                                                                              
      public const int WM_MOUSELAST = 0x020E;

      /// <summary>
      /// For 0x00050003, HiWord gives 5 and LoWord gives 3; the mask drops sign bits, so the result
      /// stays in 0 to 65535.
      /// </summary>
      public static int HiWord(this Int32 dword)
    {
      return (dword >> 16) & 0xffff;
    }
    /// <summary>
    /// The IntPtr overloads widen the value to 64 bits and return bits 32 to 63 or bits 0 to 31.
    /// </summary>
    public static int HiWord(this IntPtr val)
    {      
      return (int)((val.ToInt64() >> 32) & 0xffffffff);
    }

    public static int LoWord(this Int32 dword)
    {
      return (dword & 0xffff);
    }
    public static int LoWord(this IntPtr val)
    {       
      return (int)(val.ToInt64() & 0xffffffff);
    }

    public static bool IsInputMsg (int msg)
    {
        // WM_CHAR (0x0102) falls in the key range and returns true; WM_PAINT (0x000F) lies in
        // neither range and returns false.
        return (msg >= WM_KEYFIRST && msg <= WM_KEYLAST || msg >= WM_MOUSEFIRST && msg <= WM_MOUSELAST);
    }        
  }
}
