using Cyvovo.Core.UI;

namespace Cyvovo.Novapoint.Core.Server.UI.Tools
{
    public partial class ReleaseLockToolOptionsControl
    {
        /// <summary>
        /// The ribbon chunk: one check box, whether the share releases the workset's reservations.
        /// </summary>
        private void CreateRibbonUI()
        {
            m_CheckBoxRelease = new UiRibbonCheckbox(Resource1.ReleaseReservationsAfterShare);
            m_CheckBoxRelease.Changed += ReleaseLock_Changed;
            RibbonChunkItem = m_CheckBoxRelease;
        }
    }
}
