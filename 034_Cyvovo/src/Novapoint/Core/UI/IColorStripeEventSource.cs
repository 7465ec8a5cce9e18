namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// A colour stripe that tells when it changes.
    /// </summary>
    public interface IColorStripeEventSource
    {
        /// <summary>
        /// Raised when the stripe's width or colour is set.
        /// </summary>
        event ColorStripeItemUpdated Updated;
    }
}
