// Stand-in for the 3D view's native cursor of the OpenSceneGraph renderer, written from what our callers use.

/// <summary>
/// The cursor a 3D view draws at the mouse, reached through a pointer.
/// </summary>
public struct OsgCursor
{
}
