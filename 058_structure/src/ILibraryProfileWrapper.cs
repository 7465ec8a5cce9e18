namespace structure
{
    /// <summary>
    /// A profile kept in a profile library (ProfileLibrary), by its name.
    /// </summary>
    public interface ILibraryProfileWrapper : IAbstractProfileWrapper, System.IDisposable
    {
        ILibraryProfileWrapper CloneElement();

        /// <summary>
        /// Whether disposing the wrapper frees the profile (false once a library holds it).
        /// </summary>
        bool FreeUnmanagedResources { set; }
    }
}
