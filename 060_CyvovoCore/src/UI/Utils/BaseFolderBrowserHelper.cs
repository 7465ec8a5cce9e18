using System;
using System.Windows.Forms;

namespace Cyvovo.Core.UI.Utils
{
    /// <summary>
    /// Lets the user pick a folder. The application registers the class that shows the dialog
    /// (<see cref="RegisterImplementation"/>) at start; <see cref="Create"/> gives an instance of it,
    /// or of <see cref="FolderBrowserHelper"/> while none is registered.
    /// </summary>
    public abstract class BaseFolderBrowserHelper
    {
        private static Type m_ImplementationType;

        /// <summary>
        /// Registers the class that <see cref="Create"/> makes; it must derive from this class.
        /// </summary>
        public static void RegisterImplementation(Type implementationType)
        {
            if (implementationType == null)
            {
                throw new ArgumentNullException("implementationType");
            }
            if (!typeof(BaseFolderBrowserHelper).IsAssignableFrom(implementationType) || implementationType.IsAbstract)
            {
                throw new ArgumentException(string.Format("{0} is no concrete {1}", implementationType, typeof(BaseFolderBrowserHelper)), "implementationType");
            }
            m_ImplementationType = implementationType;
        }

        public static BaseFolderBrowserHelper Create()
        {
            return (BaseFolderBrowserHelper)Activator.CreateInstance(m_ImplementationType ?? typeof(FolderBrowserHelper));
        }

        /// <summary>
        /// The folder the dialog opens at, and the one chosen after OK.
        /// </summary>
        public string SelectedPath { get; set; } = string.Empty;

        /// <summary>
        /// The text shown above the folders.
        /// </summary>
        public string Description { get; set; } = string.Empty;

        public bool ShowNewFolderButton { get; set; } = true;

        public DialogResult BrowseFolder()
        {
            return BrowseFolder(null);
        }

        /// <summary>
        /// Shows the dialog owned by the given window.
        /// </summary>
        public abstract DialogResult BrowseFolder(IWin32Window owner);
    }
}
