namespace Cyvovo.Core.UI.VisualNodes
{
    /// <summary>
    /// How a node's text is drawn in a tree or list.
    /// </summary>
    public enum RenderHint
    {
        /// <summary>No emphasis.</summary>
        None,
        /// <summary>The default font.</summary>
        Default,
        /// <summary>The regular font.</summary>
        Normal,
        /// <summary>Bold text, e.g. for the active item.</summary>
        Bold
    }
}
