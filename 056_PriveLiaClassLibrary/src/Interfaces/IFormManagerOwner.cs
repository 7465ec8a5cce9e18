namespace PriveLiaClassLibrary.Interfaces
{
    /// <summary>
    /// The window that owns the element dialogs' form manager (the tunnel designer's main window):
    /// it is told which element the dialogs made or edited last.
    /// </summary>
    public interface IFormManagerOwner
    {
        void SetActiveElement(CManagedStructuredElement element, bool newElement);
    }
}
