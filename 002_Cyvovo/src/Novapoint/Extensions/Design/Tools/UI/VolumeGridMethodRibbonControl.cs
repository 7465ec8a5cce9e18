/*
 * Builds a ribbon panel with two fixed combo boxes: one picks the surface geometry type (triangle
 * or grid), the other picks a grid size. Activating the tool fills both lists, taking the grid
 * size floor from VolumeToolOptions.MethodMinimumGridSize. A user selection writes
 * MethodSurfaceGeometryType or MethodSelectedGridSize back to the options. Options_Changed copies
 * the options into cached fields, which UpdateUI uses to select the matching items. The m_Updating
 * flag keeps the two change handlers from running while either one is already running.
 */
using System;
using System.Drawing;
using Cyvovo.Core.UI;
using Cyvovo.Core.Log;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Beldalio.Extensions.Design.Tools;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.UI
{
    /// <summary>
    /// User control for setting the options related to surface geometry type and gridsize on grid volume calculations.
    /// </summary>
    public class VolumeGridMethodRibbonControl : RibbonToolOptionsControl
    {
        private static log4net.ILog m_Log;
        private static IUserLog m_UserLog;

        /// <summary>
        /// Block for calls from user events when we are in code
        /// </summary>
        private bool m_Updating = false;

		/// <summary>
		/// Kept as a field because its tooltip is replaced whenever the geometry type changes.
		/// </summary>
		private readonly UiRibbonLabel m_GridSizeCaption;
        private readonly UiRibbonComboBox m_GridSizeCombo;
        private readonly UiRibbonComboBox m_SurfaceGeometryTypeCombo;
        /// <summary>
        /// Which grid size to use
        /// </summary>
        private int m_GridSize = 50;
        /// <summary>
        /// Minimum possible grid size in volume calculation
        /// </summary>
        private int m_MinimumGridSize = 10;

        /// <summary>
        /// Which surface geometry type we use (i.e. grid surface or triangle surface)
        /// </summary>
        private SurfaceGeometryType m_CalcMethod = SurfaceGeometryType.GridSurface;

        /// <summary>
        /// Constructor
        /// </summary>
        public VolumeGridMethodRibbonControl()
        {
            RibbonChunkItem = new UiRibbonChunk("");
            // This vertical strip replaces the chunk created just above, and the outer strip is
            // added to it at the end of the constructor through a cast to UiStripLayout.
            RibbonChunkItem = new UiStripLayout 
            { 
                LayoutDirection = UiLayoutDirection.Vertical,
                ItemSpacing = 2,
                ItemJustification = UiItemJustification.Left
            };

			// Captions
            var mainStrip = new UiStripLayout
            {
                LayoutDirection = UiLayoutDirection.Vertical,
                ItemSpacing = 10,
                ItemJustification = UiItemJustification.Left
            };
            mainStrip.RibbonChunkItems.Add(new UiRibbonLabel(Properties.RibbonResources.VolumeMethodRibbonControl_GeometryTypeLabel)
			{
				SuperToolTip = new Cyvovo.Core.Actions.SuperToolTip(
					Properties.RibbonResources.VolumeMethodRibbonControl_GeometryTypeTooltip,
					Properties.RibbonResources.VolumeMethodRibbonControl_GeometryTypeDescription)
			});
			// Caption and combo sit in two separate vertical strips, one for labels and one for
			// combos, laid side by side by the horizontal outer strip, so each label lines up with
			// the combo in the same row.
			mainStrip.RibbonChunkItems.Add(m_GridSizeCaption = new UiRibbonLabel(Properties.RibbonResources.VolumeMethodRibbonControl_GridSizeLabel)
			{
	            SuperToolTip = new Cyvovo.Core.Actions.SuperToolTip(
					Properties.RibbonResources.VolumeMethodRibbonControl_GridSizeTooltip,
					Properties.RibbonResources.VolumeMethodRibbonControl_GridSizeDescription1 + "\n" +
				    string.Format(Properties.RibbonResources.VolumeMethodRibbonControl_GridSizeDescription2,m_MinimumGridSize))
            });

            var ribbonStrip = new UiStripLayout
            {
                LayoutDirection = UiLayoutDirection.Vertical,
                ItemSpacing = 6,
                ItemJustification = UiItemJustification.Left
            };
            // Not editable, so the handlers only ever see texts from the populated items.
            ribbonStrip.RibbonChunkItems.Add(m_SurfaceGeometryTypeCombo = new UiRibbonComboBox(Guid.NewGuid().ToString())
            {
                Editable = false,
                DisplaySize = new System.Drawing.Size(40, 17),
                DropDownSize = new Size(40, 50),
                LayoutDirection = UiLayoutDirection.Vertical
            });
            m_SurfaceGeometryTypeCombo.SelectedItemChanged += SurfaceGeometryTypeCombo_Changed;
            ribbonStrip.RibbonChunkItems.Add(m_GridSizeCombo = new UiRibbonComboBox(Guid.NewGuid().ToString())
            {
                Editable = false,
                DisplaySize = new System.Drawing.Size(40, 17),
                DropDownSize = new Size(40, 300),
                LayoutDirection = UiLayoutDirection.Vertical
            });
            m_GridSizeCombo.SelectedItemChanged += GridSizeCombo_Changed;

            // Main combobox chunk
            var outerStrip = new UiStripLayout
            {
                LayoutDirection = UiLayoutDirection.Horizontal,
                ItemSpacing = 6,
                ItemJustification = UiItemJustification.Left
            };
            outerStrip.RibbonChunkItems.Add(mainStrip);
            outerStrip.RibbonChunkItems.Add(ribbonStrip);

            ((UiStripLayout)RibbonChunkItem).RibbonChunkItems.Add(outerStrip);

        }

        /// <inheritdoc />
        public override void OnToolActivated()
        {
            // Fills the lists before selecting, because UpdateUI can only select items that
            // already exist; this reads Options, so options must be set before activation.
            PopulateUI();
            UpdateUI();
        }

        /// <inheritdoc />
        public override void OnToolDeactivated()
        {
        }

        private void PopulateUI()
        {
            m_MinimumGridSize = Options.MethodMinimumGridSize;
            PopulateSurfaceGeometryTypes();
            PopulateGridsizes(m_MinimumGridSize);
        }

        /// <summary>
        /// Item texts are the enum names, which both the change handler and UpdateUI compare
        /// against.
        /// </summary>
        private void PopulateSurfaceGeometryTypes()
        {
            m_SurfaceGeometryTypeCombo.RibbonChunkItems.Clear();
            m_SurfaceGeometryTypeCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(SurfaceGeometryType.TriangleSurface.ToString(), Guid.NewGuid().ToString())
            {
                Stretch = true
            });
            m_SurfaceGeometryTypeCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(SurfaceGeometryType.GridSurface.ToString(), Guid.NewGuid().ToString())
            {
                Stretch = true
            });
        }

        /// <summary>
        /// Builds a stepped list that gets coarser as sizes grow, leaving out values below the
        /// minimum; with a minimum of 10 it gives 10 to 45 by 5, 50 to 90 by 10, 100 to 250 by 50,
        /// 300 to 1400 by 100, then 1500, 2000, 2500, 5000 and 10000; with a minimum of 25, the
        /// first values are 25, 30, 35.
        /// </summary>
        private void PopulateGridsizes(int minimumGridSize)
        {
            m_GridSizeCombo.RibbonChunkItems.Clear();
            for (var n = 10; n < 50; n += 5)
                if (n >= minimumGridSize)
                    m_GridSizeCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(n.ToString(), Guid.NewGuid().ToString())
                    {
                        Stretch = true
                    });
            for (var n = 50; n < 100; n += 10)
                if (n >= minimumGridSize)
                    m_GridSizeCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(n.ToString(), Guid.NewGuid().ToString())
                    {
                        Stretch = true
                    });
            for (var n = 100; n < 300; n += 50)
                if (n >= minimumGridSize)
                    m_GridSizeCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(n.ToString(), Guid.NewGuid().ToString())
                    {
                        Stretch = true
                    });
            for (var n = 300; n < 1500; n += 100)
                if (n >= minimumGridSize)
                    m_GridSizeCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(n.ToString(), Guid.NewGuid().ToString())
                    {
                        Stretch = true
                    });
            for (var n = 1500; n < 2500; n += 500)
                if (n >= minimumGridSize)
                    m_GridSizeCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(n.ToString(), Guid.NewGuid().ToString())
                    {
                        Stretch = true
                    });
            for (var n = 2500; n < 5000; n += 2500)
                if (n >= minimumGridSize)
                    m_GridSizeCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(n.ToString(), Guid.NewGuid().ToString())
                    {
                        Stretch = true
                    });
            // The only range with an inclusive upper bound, so 10000 is the largest size offered.
            for (var n = 5000; n <= 10000; n += 5000)
                if (n >= minimumGridSize)
                    m_GridSizeCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(n.ToString(), Guid.NewGuid().ToString())
                    {
                        Stretch = true
                    });

        }

        #region Public Access to options

        /// <inheritdoc />
        public override Type ToolOptionsType
        {
            get { return typeof(VolumeToolOptions); }
        }

        /// <summary>
        ///   Gets or sets the options for this user control
        /// </summary>
        public new VolumeToolOptions Options
        {
            get { return (VolumeToolOptions)base.Options; }
            set { base.Options = value; }
        }

        /// <inheritdoc />
        protected override void OnOptionsSet(Cyvovo.Core.Tools.ToolOptions options)
        {
            base.OnOptionsSet(options);
            // Selects from the cached fields, which before the first Options_Changed still hold
            // GridSurface and 50.
            UpdateUI();
        }

        /// <summary>
        /// Handle grid size combo change
        /// </summary>
        private void GridSizeCombo_Changed(object sender, EventArgs e)
        {
            if (m_Updating) return;

            m_Updating = true;
            try
            {
                var gridSize = 0;
                // If the text does not parse, gridSize stays 0 and 0 is written to the options.
                bool parsed = Int32.TryParse(m_GridSizeCombo.SelectedItem.Text, out gridSize);
                Options.MethodSelectedGridSize = gridSize;
            }
            finally
            {
                m_Updating = false;

            }
        }

        /// <summary>
        /// Handle surface geometry type combo change
        /// </summary>
        private void SurfaceGeometryTypeCombo_Changed(object sender, EventArgs e)
        {
            if (m_Updating) return;

            m_Updating = true;
            try
            {
                // Compares the item text with the enum name set in PopulateSurfaceGeometryTypes;
                // any other text counts as GridSurface.
                if (m_SurfaceGeometryTypeCombo.SelectedItem.Text == SurfaceGeometryType.TriangleSurface.ToString())
                {
					// Disable Gridsize change
					m_GridSizeCombo.Enabled = false;
                    this.m_GridSizeCaption.SuperToolTip = new Cyvovo.Core.Actions.SuperToolTip(
                        Properties.RibbonResources.VolumeMethodRibbonControl_GridSizeTooltip,
                        Properties.RibbonResources.VolumeMethodRibbonControl_GridSizeDescription3);
                    Options.MethodSurfaceGeometryType = SurfaceGeometryType.TriangleSurface;
                }
                else
                {
					m_GridSizeCombo.Enabled = true;
                    // Rebuilds the same tooltip as the constructor, but with the current minimum,
                    // which may have changed since the control was built.
                    this.m_GridSizeCaption.SuperToolTip = new Cyvovo.Core.Actions.SuperToolTip(
                        Properties.RibbonResources.VolumeMethodRibbonControl_GridSizeTooltip,
                        Properties.RibbonResources.VolumeMethodRibbonControl_GridSizeDescription1 + "\n" +
                        string.Format(Properties.RibbonResources.VolumeMethodRibbonControl_GridSizeDescription2,m_MinimumGridSize));
                    Options.MethodSurfaceGeometryType = SurfaceGeometryType.GridSurface;
                }
            }
            finally
            {
                m_Updating = false;
            }

        }
        /// <inheritdoc />
        protected override void Options_Changed(object sender, EventArgs e)
        {
            base.Options_Changed(sender, e);

            // Caches the options so UpdateUI can run without reading Options directly.
            m_CalcMethod = Options.MethodSurfaceGeometryType;
            m_MinimumGridSize = Options.MethodMinimumGridSize;
            m_GridSize = Options.MethodSelectedGridSize;
            // Raises a stored size below the floor; for example, a selected size of 5 with a
            // minimum of 10 caches 10, so the combo shows 10 while the options still hold 5.
            if (m_GridSize < m_MinimumGridSize) m_GridSize = m_MinimumGridSize;

            UpdateUI();
        }
        private void UpdateUI()
        {
            // Refills the geometry list if it is empty, for example when options arrive before the
            // tool is activated; the grid size list is not refilled here, so before PopulateUI no
            // size can be selected.
            if (m_SurfaceGeometryTypeCombo.RibbonChunkItems.Count == 0)  PopulateSurfaceGeometryTypes();

            foreach (var item in m_SurfaceGeometryTypeCombo.RibbonChunkItems)
            {
                // Case-insensitive match against the enum name; if no item matches, the current
                // selection is kept.
                if (item.Text.ToUpper() == m_CalcMethod.ToString().ToUpper())
                {
                    m_SurfaceGeometryTypeCombo.SelectedItem = item;
                }
            }

            foreach (var item in m_GridSizeCombo.RibbonChunkItems)
            {
                // Exact text match, so a cached size that is not in the stepped list, such as 12,
                // leaves the previous selection in place.
                if (item.Text == m_GridSize.ToString())
                {
                    m_GridSizeCombo.SelectedItem = item;
                }
            }
        }
        #endregion


        /// <summary>
        /// Logger
        /// </summary>
        private static log4net.ILog Log
        {
            // Created on first use and cached in the static field; GetCurrentMethod is the
            // property getter, so its DeclaringType names this class.
            get { return m_Log ?? (m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType)); }
        }
        /// <summary>
        /// UserLog
        /// </summary>
        private static IUserLog UserLog
        {
            get { return m_UserLog ?? (m_UserLog = ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType)); }
        }

    }
}
