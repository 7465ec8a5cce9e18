namespace PriveLiaClassLibrary.Interfaces
{
    /// <summary>
    /// A window that holds the tunnel structure being worked on (the tunnel designer's main window).
    /// </summary>
    public interface IStructureOwner
    {
        structure.Structure Structure { get; set; }
    }
}
