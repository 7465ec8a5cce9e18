namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Tells that a colour stripe changed its width or colour.
    /// </summary>
    public delegate void ColorStripeItemUpdated();
}
