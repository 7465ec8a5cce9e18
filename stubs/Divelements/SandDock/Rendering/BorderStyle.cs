// Stands in for Divelements SandDock (TD.SandDock): the border drawn around the document area.
namespace TD.SandDock.Rendering
{
    /// <summary>The border drawn around the document area.</summary>
    public enum BorderStyle { None, Flat, SystemDefault }
}
