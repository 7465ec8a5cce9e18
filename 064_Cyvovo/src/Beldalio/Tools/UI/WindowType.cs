namespace Cyvovo.Beldalio.Tools.UI
{
    /// <summary>
    /// Unknown covers windows that are not a plan, 3D or section view.
    /// </summary>
    public enum WindowType
    {
        PlanWindow,
        Window3D,
        Section,
        Unknown
    }
}
