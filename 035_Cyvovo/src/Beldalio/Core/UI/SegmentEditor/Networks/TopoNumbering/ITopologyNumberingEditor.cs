/*
 * Exposes an editor Control that loads from and saves to a NumberingTool and shows or hides
 * numbering options.
 */
using System.Windows.Forms;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks.TopoNumbering
{
    public interface ITopologyNumberingEditor
    {
        Control Editor { get; }

        void LoadTool(NumberingTool tool, QuadriModel model);

        void SaveToTool(NumberingTool tool);

        void ShowNumberingOptions(bool isShow);
    }
}
