using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.ImportExport.GML
{
    /// <summary>
    /// The settings of a GML import: the general read settings (life cycle, heights, attribute origin, ...); the GML
    /// reader has none of its own (its adapter specific options are an empty GmlReaderOptions element).
    /// </summary>
    public class ReadOptions : ReadOptionsBase
    {
    }
}
