// Stand-in for Brimeto TrimBim: IGeometryDefinition (Brimeto.Technology.TrimBim), written from what our callers use.

namespace Brimeto.Technology.TrimBim
{
    /// <summary>
    /// A geometry that instances place in the model: lines, meshes, billboards, texts, alignments.
    /// </summary>
    public interface IGeometryDefinition
    {
        /// <summary>
        /// The geometry as one line of text: its kind, then its data.
        /// </summary>
        string ToText();
    }
}
