using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using log4net;
using Cyvovo.Core.Log;
using Cyvovo.Novapoint.Extensions.Design.Properties;
using Cyvovo.Core.UI;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Tools;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.UI
{
    public class FreeformSurfacesVolumePreviewRibbonControl : RibbonToolOptionsControl
    {

        public FreeformSurfacesVolumePreviewRibbonControl()
        {
            RibbonChunkItem = new UiRibbonChunk("");
            RibbonChunkItem = new UiStripLayout
                              {
                                  LayoutDirection = UiLayoutDirection.Vertical,
                                  ItemSpacing = 5,
                                  ItemJustification = UiItemJustification.Left
                              };

            m_3DPreviewCheckBox = new UiRibbonCheckbox("Height Map")
                                   {
                                       Padding = new System.Windows.Forms.Padding(0, 0, 0, 0),
                                       SuperToolTip = new SuperToolTip(RibbonResources.VolumeOptionCreateFeatureTooltip, RibbonResources.VolumeOptionCreateFeatureDescription)
                                    };



            RibbonChunkItem.RibbonChunkItems.Add(m_3DPreviewCheckBox);
            m_TablePreviewCheckBox = new UiRibbonCheckbox("Solid Geometry")
                                      {
                                          Padding = new System.Windows.Forms.Padding(0, 0, 0, 0),
                                          SuperToolTip = new SuperToolTip(RibbonResources.VolumeOptionCreateGeometryTooltip, RibbonResources.VolumeOptionCreateGeometryDescription)
                                      };

            RibbonChunkItem.RibbonChunkItems.Add(m_TablePreviewCheckBox);

            m_3DPreviewCheckBox.Enabled = false;
            m_TablePreviewCheckBox.Enabled = false;
        }


        public override void OnToolActivated()
        {
            PopulateUI();
            UpdateUI();
        }

        public override void OnToolDeactivated()
        {
        }

        private void PopulateUI()
        {
            EnableControls(true);
        }

        private void EnableControls(bool enableControls)
        {
        }

        public override Type ToolOptionsType
        {
            get { return typeof(QuantityTakeoffBaseOptions); }
        }

        public new QuantityTakeoffBaseOptions Options
        {
            get { return (QuantityTakeoffBaseOptions)base.Options; }
            set { base.Options = value; }
        }


        protected override void OnOptionsSet(ToolOptions options)
        {
            base.OnOptionsSet(options);
            UpdateUI();
        }

        protected override void Options_Changed(object sender, EventArgs e)
        {
            base.Options_Changed(sender, e);
            UpdateUI();
        }

        private void UpdateUI()
        {
        }

        [SuppressMessage("Microsoft.Analyzers.ManagedCodeAnalysis", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        private static ILog Log
        {
            get { return m_Log ?? (m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType)); }
        }

        [SuppressMessage("Microsoft.Analyzers.ManagedCodeAnalysis", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        private static IUserLog UserLog
        {
            get { return m_UserLog ?? (m_UserLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)); }
        }

        private UiRibbonCheckbox m_3DPreviewCheckBox;
        private UiRibbonCheckbox m_TablePreviewCheckBox;
        
        private static ILog m_Log;
        private static IUserLog m_UserLog;
    }
}
