namespace PriveLiaClassLibrary.Interfaces
{
    /// <summary>
    /// Acts on a structure element (CManagedStructuredElement) by its implementation name.
    /// </summary>
    public interface IManagedStructuredElementVisitor
    {
        void Visit();
    }
}
