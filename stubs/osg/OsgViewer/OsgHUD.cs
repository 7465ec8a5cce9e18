// Stand-in for the 3D view's native overlay (HUD) of the OpenSceneGraph renderer, written from what our callers use.

/// <summary>
/// The overlay a 3D view draws its texts and tooltips on, reached through a pointer.
/// </summary>
public struct OsgHUD
{
}
