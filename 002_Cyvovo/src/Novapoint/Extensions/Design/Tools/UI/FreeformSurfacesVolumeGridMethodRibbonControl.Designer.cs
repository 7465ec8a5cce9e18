using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Reflection;
using log4net;
using Cyvovo.Core.Collections;
using Cyvovo.Core.Log;
using Cyvovo.Novapoint.Extensions.Design.Properties;
using Cyvovo.Core.UI;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Tools;
using Cyvovo.Beldalio.Extensions.Design.Tools;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.UI
{
    public class FreeformSurfacesVolumeGridMethodRibbonControl : RibbonToolOptionsControl
    {
        public FreeformSurfacesVolumeGridMethodRibbonControl()
        {
            m_CalcMethod = SurfaceGeometryType.GridLive;
            RibbonChunkItem = new UiRibbonChunk("");
            RibbonChunkItem = new UiStripLayout
                              {
                                  LayoutDirection = UiLayoutDirection.Vertical,
                                  ItemSpacing = 2,
                                  ItemJustification = UiItemJustification.Left
                              };

            var gridSizeLayout = new UiStripLayout
                                  {
                                      LayoutDirection = UiLayoutDirection.Vertical,
                                      ItemSpacing = 10,
                                      ItemJustification = UiItemJustification.Left
                                  };

            gridSizeLayout.RibbonChunkItems.Add(new UiRibbonLabel(RibbonResources.VolumeMethodRibbonControl_GeometryTypeLabel)
                                                  {
                                                      SuperToolTip = new SuperToolTip(RibbonResources.VolumeMethodRibbonControl_GeometryTypeTooltip,
                                                                                      RibbonResources.VolumeMethodRibbonControl_GeometryTypeDescription
                                                                                      )
                                                  });

            m_GridSizeCaption = new UiRibbonLabel(RibbonResources.VolumeMethodRibbonControl_GridSizeLabel)
                        {
                            SuperToolTip = new SuperToolTip(RibbonResources.VolumeMethodRibbonControl_GridSizeTooltip,
                                                            RibbonResources.VolumeMethodRibbonControl_GridSizeDescription1 + "\n" + string.Format(RibbonResources.VolumeMethodRibbonControl_GridSizeDescription2, m_MinimumGridSize)
                                                            )
                        };

            gridSizeLayout.RibbonChunkItems.Add(m_GridSizeCaption);
            var comboLayout = new UiStripLayout
                              {
                                  LayoutDirection = UiLayoutDirection.Vertical,
                                  ItemSpacing = 6,
                                  ItemJustification = UiItemJustification.Left,
                                  Enabled = false
                              };

            m_SurfaceGeometryTypeCombo = new UiRibbonComboBox(Guid.NewGuid().ToString())
                                         {
                                             Editable = false,
                                             DisplaySize = new Size(40, 17),
                                             DropDownSize = new Size(40, 50),
                                             LayoutDirection = UiLayoutDirection.Vertical,
                                             Enabled = false
                                         };

            m_SurfaceGeometryTypeCombo.SelectedItemChanged += SurfaceGeometryTypeCombo_Changed;
            m_GridSizeCombo = new UiRibbonComboBox(Guid.NewGuid().ToString())
                              {
                                  Editable = false,
                                  DisplaySize = new Size(40, 17),
                                  DropDownSize = new Size(40, 300),
                                  LayoutDirection = UiLayoutDirection.Vertical,
                                  Enabled = false
                              };

            m_GridSizeCombo.SelectedItemChanged += GridSizeCombo_Changed;

            comboLayout.RibbonChunkItems.Add(m_SurfaceGeometryTypeCombo);

            var layoutPanel = new UiStripLayout
                              {
                                  LayoutDirection = UiLayoutDirection.Horizontal,
                                  ItemSpacing = 6,
                                  ItemJustification = UiItemJustification.Left
                              };

            layoutPanel.RibbonChunkItems.Add(gridSizeLayout);
            layoutPanel.RibbonChunkItems.Add(comboLayout);

            RibbonChunkItem.RibbonChunkItems.Add(layoutPanel);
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
            m_MinimumGridSize = Options.MethodMinimumGridSize;
            m_CalcMethod = Options.MethodSurfaceGeometryType;

            PopulateSurfaceGeometryTypes();
            PopulateGridsizes(m_MinimumGridSize);
        }

        private void PopulateSurfaceGeometryTypes()
        {
            m_SurfaceGeometryTypeCombo.RibbonChunkItems.Clear();

            // add ribbon items
            m_SurfaceGeometryTypeCombo.RibbonChunkItems.Add(
                new UiRibbonGalleryButton(SurfaceGeometryType.GridPrecise.ToString(), Guid.NewGuid().ToString()) { Stretch = true });
            m_SurfaceGeometryTypeCombo.RibbonChunkItems.Add(
                new UiRibbonGalleryButton(SurfaceGeometryType.GridLive.ToString(), Guid.NewGuid().ToString()) { Stretch = true });
        }

        private void PopulateGridsizes(int minimumGridSize)
        {
            m_GridSizeCombo.RibbonChunkItems.Clear();

            // add ribbon items
            for (var i = 10; i < 50; i += 5)
            {
                if (i < minimumGridSize) continue;
                m_GridSizeCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(i.ToString(), Guid.NewGuid().ToString()) { Stretch = true });
            }

            for (var i = 50; i < 100; i += 10)
            {
                if (i < minimumGridSize) continue;
                m_GridSizeCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(i.ToString(), Guid.NewGuid().ToString()) { Stretch = true });
            }

            for (var i = 100; i < 300; i += 50)
            {
                if (i < minimumGridSize) continue;
                m_GridSizeCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(i.ToString(), Guid.NewGuid().ToString()) { Stretch = true });
            }

            for (var i = 300; i < 1500; i += 100)
            {
                if (i < minimumGridSize) continue;
                m_GridSizeCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(i.ToString(), Guid.NewGuid().ToString()) { Stretch = true });
            }

            for (var i = 1500; i < 2500; i += 500)
            {
                if (i < minimumGridSize) continue;
                m_GridSizeCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(i.ToString(), Guid.NewGuid().ToString()) { Stretch = true });
            }


            for (var i = 2500; i < 5000; i += 2500)
            {
                if (i < minimumGridSize) continue;
                m_GridSizeCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(i.ToString(), Guid.NewGuid().ToString()) { Stretch = true });
            }

            for (var i = 5000; i <= 10000; i += 5000)
            {
                if (i < minimumGridSize) continue;
                m_GridSizeCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(i.ToString(), Guid.NewGuid().ToString()) { Stretch = true });
            }

        }

        public override Type ToolOptionsType
        {
            get { return typeof(VolumeToolOptions); }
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

        private void GridSizeCombo_Changed(object sender, EventArgs e)
        {
            if (m_Updating)
            {
                return;
            }
            m_Updating = true;
            try
            {
                int loadSize;
                var parseSuccessfull = int.TryParse(m_GridSizeCombo.SelectedItem.Text,out loadSize);
                Options.MethodSelectedGridSize = loadSize;
            }
            finally
            {
                m_Updating = false;
            }
        }

        private void SurfaceGeometryTypeCombo_Changed(object sender, EventArgs e)
        {
            if (m_Updating)
            {
                return;
            }
            m_Updating = true;
            try
            {
                if (m_SurfaceGeometryTypeCombo.SelectedItem.Text == SurfaceGeometryType.GridPrecise.ToString())
                {
                    m_GridSizeCombo.Enabled = false;
                    m_GridSizeCaption.SuperToolTip = new SuperToolTip(RibbonResources.VolumeMethodRibbonControl_GridSizeTooltip,
                                                                      RibbonResources.VolumeMethodRibbonControl_GridSizeDescription3);
                    Options.MethodSurfaceGeometryType = SurfaceGeometryType.GridPrecise;
                }
                else
                {
                    m_GridSizeCombo.Enabled = true;
                    m_GridSizeCaption.SuperToolTip = new SuperToolTip(RibbonResources.VolumeMethodRibbonControl_GridSizeTooltip,
                                                      RibbonResources.VolumeMethodRibbonControl_GridSizeDescription1 + "\n" + string.Format(RibbonResources.VolumeMethodRibbonControl_GridSizeDescription2, m_MinimumGridSize));
                    Options.MethodSurfaceGeometryType = SurfaceGeometryType.GridLive;
                }
            }
            finally
            {
                m_Updating = false;
            }
        }

        protected override void Options_Changed(object sender, EventArgs e)
        {
            base.Options_Changed(sender, e);

            m_CalcMethod = Options.MethodSurfaceGeometryType;
            m_MinimumGridSize = Options.MethodMinimumGridSize;
            m_GridSize = Options.MethodSelectedGridSize;
            if (m_GridSize < m_MinimumGridSize) m_GridSize = m_MinimumGridSize;

            UpdateUI();
        }

        private void UpdateUI()
        {
            if (m_SurfaceGeometryTypeCombo.RibbonChunkItems.Count == 0) PopulateSurfaceGeometryTypes();

            foreach (var item in m_SurfaceGeometryTypeCombo.RibbonChunkItems)
            {
                if (item.Text.ToUpper() == m_CalcMethod.ToString().ToUpper())
                {
                    m_SurfaceGeometryTypeCombo.SelectedItem = item;
                }
            }

            foreach (var item in m_GridSizeCombo.RibbonChunkItems)
            {
                if (item.Text == m_GridSize.ToString())
                {
                    m_GridSizeCombo.SelectedItem = item;
                }
            }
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

        private UiRibbonLabel m_GridSizeCaption;
        private UiRibbonComboBox m_GridSizeCombo;
        private UiRibbonComboBox m_SurfaceGeometryTypeCombo;


        private SurfaceGeometryType m_CalcMethod;
        private bool m_Updating = false;
        private int m_GridSize = 50;
        private int m_MinimumGridSize = 10;
        private static ILog m_Log;
        private static IUserLog m_UserLog;
    }
}
