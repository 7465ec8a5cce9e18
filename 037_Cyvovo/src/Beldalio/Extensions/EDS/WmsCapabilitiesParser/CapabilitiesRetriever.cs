namespace Cyvovo.Beldalio.Extensions.EDS.WmsCapabilitiesParser
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Summary description for CapabilitiesRetriever.
    /// </summary>
    public class CapabilitiesRetriever : Retriever
    {
        #region === PUBLIC methods ===
        /// <summary>
        /// Construct a CapabilitiesRetriever.
        /// The owner is nulls when the control (owner) is disposed.
        /// </summary>
        /// <param name="owner"></param>
        public CapabilitiesRetriever(Control owner)
            : base(owner)
        { }
        #endregion

        #region === protected methods ===
        /// <summary>
        /// Called when the retrieve is done - before
        /// notification is sent to End and Progress clients
        /// (from .doDone).  Use to instantiate derived classes.
        /// </summary>
        /// <param name="rda"></param>
        protected override void BeforeClientNotification(RetrieverDoneArgs rda)
        {
            // Create a Server object.
            rda.destinationObject = new Server(rda.DestinationFile);
        }
        #endregion
    }
}
