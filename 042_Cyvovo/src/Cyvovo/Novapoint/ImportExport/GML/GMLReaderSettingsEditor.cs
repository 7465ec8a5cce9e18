using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.ImportExport.GML
{
    /// <summary>
    /// The settings dialog of a GML import: the general read settings pages (life cycle, elevation, format settings,
    /// re-import); GML adds no page of its own.
    /// </summary>
    internal class GMLReaderSettingsEditor : ReaderSettingsEditor
    {
        public GMLReaderSettingsEditor(ReadOptions options, ShapeAttributeValueLists valueLists) : base(options, valueLists)
        {
        }
    }
}
