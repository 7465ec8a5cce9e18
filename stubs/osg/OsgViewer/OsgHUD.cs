// Stand-in for the 3D view's native overlay (HUD) of the OpenSceneGraph renderer, written from what our callers use.

using System;
using System.Collections.Generic;

/// <summary>
/// The overlay a 3D view draws its texts, tooltips and cursor on, reached through a pointer. The overlay is native:
/// the cursor each one shows is kept beside it, by its address.
/// </summary>
public struct OsgHUD
{
    /// <summary>
    /// How a cursor is handed to the overlay: one an edit puts up (MemberSelection), or one put back (Valid).
    /// </summary>
    public enum CursorSettings
    {
        MemberSelection,
        Valid
    }

    private static readonly Dictionary<IntPtr, IntPtr> s_Cursors = new Dictionary<IntPtr, IntPtr>();

    /// <summary>
    /// The cursor the overlay shows (null while it shows the view's own).
    /// </summary>
    public unsafe OsgCursor* getCursor()
    {
        fixed (OsgHUD* self = &this)
        {
            IntPtr cursor;
            return s_Cursors.TryGetValue((IntPtr)self, out cursor) ? (OsgCursor*)cursor : null;
        }
    }

    /// <summary>
    /// Shows the cursor on the overlay.
    /// </summary>
    public unsafe void setCursor(OsgCursor* cursor, CursorSettings settings)
    {
        fixed (OsgHUD* self = &this)
        {
            s_Cursors[(IntPtr)self] = (IntPtr)cursor;
        }
    }
}
