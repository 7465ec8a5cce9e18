using System.Windows.Forms;

namespace PriveLiaClassLibrary.Interfaces
{
    /// <summary>
    /// Shows the tunnel designer's help, at a given topic (context URL) or at its start.
    /// </summary>
    public interface IPriveLiaHelpDisplay
    {
        void ShowHelp(Control owner, string ContextURL);

        void ShowHelp(Control owner);
    }
}
