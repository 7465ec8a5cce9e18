namespace Cyvovo.Beldalio.Extensions.EDS.WmsCapabilitiesParser
{
    using System.Windows.Forms;

    /// <summary>
    /// Summary description for MapRetriever.
    /// </summary>
    public class MapRetriever : Retriever
    {
        #region === PUBLIC methods ===
        /// <summary>
        /// Construct a Map Retriever.  The owner is nulls when the control (owner) is disposed.
        /// </summary>
        public MapRetriever(Control owner)
            : base(owner)
        { }
        #endregion
    }
}
