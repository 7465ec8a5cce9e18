namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The height level of an extent of a corridor (the level it lies at against the road).
    /// </summary>
    public enum QuadriHeightLevel
    {
    }
}
