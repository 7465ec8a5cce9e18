namespace Cyvovo.Novapoint.Core.UI.CadStyles
{
    /// <summary>
    /// The native drawing style the renderer draws styled lines, hatches and symbols with, reached
    /// through a pointer.
    /// </summary>
    public struct DrawStyle
    {
    }
}
