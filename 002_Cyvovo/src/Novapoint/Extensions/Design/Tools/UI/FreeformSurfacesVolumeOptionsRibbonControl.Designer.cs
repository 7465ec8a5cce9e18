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
using Cyvovo.Beldalio.Extensions.Design.Tools;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.UI
{
    public class FreeformSurfacesVolumeOptionsRibbonControl : RibbonToolOptionsControl
    {
        public FreeformSurfacesVolumeOptionsRibbonControl()
        {
            RibbonChunkItem = new UiRibbonChunk("");
            RibbonChunkItem = new UiStripLayout
                              {
                                  LayoutDirection = UiLayoutDirection.Vertical,
                                  ItemSpacing = 5,
                                  ItemJustification = UiItemJustification.Left
                              };
            
            m_storeGeometryCheckBox = new UiRibbonCheckbox(RibbonResources.FreeformSurfacesVolumeStoreGeometry)
                                    {
                                        Padding = new System.Windows.Forms.Padding(0, 0, 0, 0),
                                        SuperToolTip = new SuperToolTip(RibbonResources.VolumeOptionCreateGeometryTooltip, RibbonResources.VolumeOptionCreateGeometryDescription)
                                    };

            m_storeGeometryCheckBox.Changed += StoreGeometryCheckBoxChanged;
            RibbonChunkItem.RibbonChunkItems.Add(m_storeGeometryCheckBox);
        }

        private void CreateFeatureCheckBox_Changed(object sender, ActionChangedEventArgs e)
        {
            if (m_Updating)
            {
                return;
            }
            m_Updating = true;
            try
            {
                Options.DoCreateVolumeFeature = m_storeGeometryCheckBox.Checked;
            }
            finally
            {
                m_Updating = false;
            }
        }

        private void StoreGeometryCheckBoxChanged(object sender, ActionChangedEventArgs e)
        {
            if (m_Updating)
            {
                return;
            }
            m_Updating = true;
            try
            {
                Options.DoStoreGeometry = m_storeGeometryCheckBox.Checked;
            }
            finally
            {
                m_Updating = false;
            }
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
        }


        public override Type ToolOptionsType
        {
            get { return typeof(FreeformSurfacesVolumeToolOptions); }
        }

        public new FreeformSurfacesVolumeToolOptions Options
        {
            get { return (FreeformSurfacesVolumeToolOptions)base.Options; }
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
            m_storeGeometryCheckBox.Checked = Options.DoStoreGeometry;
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

        private UiRibbonCheckbox m_storeGeometryCheckBox;

        private bool m_Updating = false;
        private static ILog m_Log;
        private static IUserLog m_UserLog;
    }
}
