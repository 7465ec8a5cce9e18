namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The kind of a composite (the engine's composite type, number for number).
    /// </summary>
    public enum QuadriCompositeType
    {
    }
}
