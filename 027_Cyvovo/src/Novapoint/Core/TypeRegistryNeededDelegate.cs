namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Asked for the type registry (feature catalogue) file of a model that is created or opened; returns whether
    /// the arguments now name one.
    /// </summary>
    public delegate bool TypeRegistryNeededDelegate(RequiredTypeRegistryArgs args);
}
