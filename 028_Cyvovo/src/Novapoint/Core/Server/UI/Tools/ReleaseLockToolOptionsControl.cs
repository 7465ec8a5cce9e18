using System;
using Cyvovo.Core.Actions;
using Cyvovo.Core.UI;

namespace Cyvovo.Novapoint.Core.Server.UI.Tools
{
    public partial class ReleaseLockToolOptionsControl : RibbonToolOptionsControl
    {
        private UiRibbonCheckbox m_CheckBoxRelease;

        public ReleaseLockToolOptionsControl()
        {
            CreateRibbonUI();
        }

        public override Type ToolOptionsType
        {
            get { return typeof(ShareToolOptions); }
        }

        private void ReleaseLock_Changed(object sender, ActionChangedEventArgs e)
        {
            ShareToolOptions options = Options as ShareToolOptions;
            if (options != null)
            {
                options.ReleaseReservations = m_CheckBoxRelease.Checked;
            }
        }

        protected override void Options_Changed(object sender, EventArgs e)
        {
            base.Options_Changed(sender, e);

            ShareToolOptions options = Options as ShareToolOptions;
            if (options != null)
            {
                m_CheckBoxRelease.Checked = options.ReleaseReservations;
            }
        }
    }
}
