using System.Windows.Forms;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// A panel drawn double buffered, so that painting its background (e.g. a gradient) does not flicker.
    /// </summary>
    public class DoubleBufferedPanel : Panel
    {
        public DoubleBufferedPanel()
        {
            DoubleBuffered = true;
        }
    }
}
