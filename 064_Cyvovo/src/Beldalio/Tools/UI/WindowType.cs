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
        Unknown,

        // Files of other versions name some values by other names: those stand for the same value.
        Map = PlanWindow,
        ThreeDimensions = Window3D
    }
}
