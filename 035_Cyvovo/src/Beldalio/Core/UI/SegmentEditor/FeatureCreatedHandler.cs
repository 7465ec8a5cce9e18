/*
 * Callback signature taking a QuadriFeatureItem and a WinForms DataGridViewCell.
 */
using System.Windows.Forms;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core.UI.SegmentEditor
{
    public delegate void FeatureCreatedHandler(QuadriFeatureItem feature, DataGridViewCell cell);
}
