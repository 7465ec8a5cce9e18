/*
 * Explorer control that passes false to the QuadriCloudExplorerControl base constructor and adds
 * nothing else.
 */
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Dialogs.Forms;

namespace Cyvovo.Novapoint.Core.Server.UI.QuadriCloudExplorer
{
    class QuadriAddExplorerControl : QuadriCloudExplorerControl
    {
        public QuadriAddExplorerControl ()
            : base(false)
        {
        }
    }
}
