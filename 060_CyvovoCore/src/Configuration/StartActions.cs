#pragma warning disable 1591
namespace Cyvovo.Core.Configuration
{
    /// <summary>
    /// Defines valid start action values
    /// </summary>
    public enum StartActions
    {
        /// <summary>
        /// Don't do something.
        /// </summary>
        Nothing,
                
        /// <summary>
        /// Create a new project.
        /// </summary>
        CreateNewProject,
                
        /// <summary>
        /// Load or open the previous used project.
        /// </summary>
        LoadPrevious,
                
        /// <summary>
        /// Load or open project but ask what to open/import.
        /// </summary>
        Load,

        /// <summary>
        /// The name the viewer's command line gives <see cref="CreateNewProject"/>.
        /// </summary>
        NewEngine = CreateNewProject,

        /// <summary>
        /// The name the viewer's command line gives <see cref="LoadPrevious"/>.
        /// </summary>
        LoadPreviousConfig = LoadPrevious,

        /// <summary>
        /// The name the viewer's command line gives <see cref="Load"/>.
        /// </summary>
        LoadConfig = Load
    }
}
#pragma warning restore 1591
