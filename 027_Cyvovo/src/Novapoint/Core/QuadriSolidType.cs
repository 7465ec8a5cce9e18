namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// How a solid is kept: by the surfaces that bound it.
    /// </summary>
    public enum QuadriSolidType
    {
        Surface
    }
}
