using System;
using QuadriBIMClientAPI;
using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.Tools.UI;

namespace Cyvovo.Novapoint.Core.Server.UI.Tools
{
    public partial class ShareToolOptionsControl : RibbonToolOptionsControl
    {
        private UiRibbonButton m_Button2D;
        private UiRibbonButton m_Button3D;

        public ShareToolOptionsControl()
        {
            CreateRibbonUI();            
        }

        public override Type ToolOptionsType
        {
            get { return typeof(ShareToolOptions); }
        }

        private UiRibbonButton Create2DButton()
        {
            UiRibbonButton button = new UiRibbonButton(Resource1.ShowLocalChanges);
            button.Image = ConfigurationResources.Present_Plan_32;
            button.TextContentRelation = UiTextContentRelation.Beneath;
            button.Tooltip = Resource1.ShowLocalChangesTooltip;
            button.SuperToolTip = new SuperToolTip(Resource1.ShowLocalChangesTooltipTitle, Resource1.ShowLocalChangesTooltipDesc);
            button.Clicked += Button2DClicked;
            return button;
        }

        private UiRibbonButton Create3DButton()
        {
            UiRibbonButton button = new UiRibbonButton(Resource1.ShowLocalChanges3D);
            button.Image = ConfigurationResources.Present_VR_32;
            button.TextContentRelation = UiTextContentRelation.Beneath;
            button.Tooltip = Resource1.ShowLocalChanges3DTooltip;
            button.SuperToolTip = new SuperToolTip(Resource1.ShowLocalChanges3DTooltipTitle, Resource1.ShowLocalChanges3DTooltipDesc);
            button.Clicked += Button3DClicked;
            return button;
        }

        private void Button2DClicked(object sender, EventArgs e)
        {
            ShareToolOptions options = Options as ShareToolOptions;
            if (options == null)
            {
                return;
            }

            if (m_Button2D.Checked)
            {
                options.CloseWindow2D();
            }
            else
            {
                options.OpenWindow2D();
            }
        }

        private void Button3DClicked(object sender, EventArgs e)
        {
            ShareToolOptions options = Options as ShareToolOptions;
            if (options == null)
            {
                return;
            }

            if (m_Button3D.Checked)
            {
                options.CloseWindow3D();
            }
            else
            {
                options.OpenWindow3D();
            }
        }

        protected override void Options_Changed(object sender, EventArgs e)
        {
            base.Options_Changed(sender, e);

            ShareToolOptions options = Options as ShareToolOptions;
            if (options != null)
            {
                m_Button2D.Checked = options.Window2DVisible;
                m_Button3D.Checked = options.Window3DVisible;
            }
        }
    }
}
