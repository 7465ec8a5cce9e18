using System;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI.Wizards;
using Cyvovo.Core.UI.Wizards.Controls;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Extensions.Design.Controls
{
    using Cyvovo.Novapoint.Core.IO;
    using Cyvovo.Novapoint.Core.IO.VolumeDefinitionHandler.Entity;
    using Cyvovo.Novapoint.Core.IO.VolumeDefinitionHandler.Context;
    using Cyvovo.Novapoint.Extensions.Design.Templates;
    using Cyvovo.Beldalio.Extensions.Design.Controls;

    /// <summary>
    /// Wizard page for setting up TIN volume calculation input.
    /// </summary>
    public partial class TinVolumeTaskWizardPage : WizardPageControl
    {
        private QuadriModel m_Model;
        private TinVolumeTaskInfo m_TinVolumeTaskInfo;

        // The control assigned to the given volume type.
        private VolumeFeatureTypeControl m_VolumeFeatureCtrlSurf1Over2;
        private VolumeFeatureTypeControl m_VolumeFeatureCtrlSurf2Over1;

        // The control assigned to the given surface.
        private FeatureSelectionControl m_SelectionSurface1;
        private FeatureSelectionControl m_SelectionSurface2;

        // How many things are in our list?
        private int m_TotalSurface1;
        private int m_TotalSurface2;

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public TinVolumeTaskWizardPage()
        {
            InitializeComponent();
            SummaryText = "Volume Task";

            // Avoid any nonsense
            m_TotalSurface1 = 0;
            m_TotalSurface2 = 0;


            m_Model = ApplicationBase.DataManager.CurrentModelSet.ActiveModel as QuadriModel;

            // Set the DataGateWay    
            VolumeDefinitionContext.SetDataGateWay(new XmlDataGateWayContext());

            m_SelectionSurface1 = new FeatureSelectionControl(buttonSurface1, m_Model);
            m_SelectionSurface2 = new FeatureSelectionControl(buttonSurface2, m_Model);
            m_VolumeFeatureCtrlSurf1Over2 = new VolumeFeatureTypeControl(comboBoxVolumeTypeSurf1, comboBoxFeatureIDSurf1);
            m_VolumeFeatureCtrlSurf2Over1 = new VolumeFeatureTypeControl(comboBoxVolumeTypeSurf2, comboBoxFeatureIDSurf2);
           
            //
            // Add handlers so we know what Wizard information we want to send in...
            //
            m_SelectionSurface1.SelectionChanged += Surface1Selected;
            m_SelectionSurface2.SelectionChanged += Surface2Selected;
            m_VolumeFeatureCtrlSurf1Over2.FeatureChanged += VolumeFeatureSurf1Over2Changed;
            m_VolumeFeatureCtrlSurf2Over1.FeatureChanged += VolumeFeatureSurf2Over1Changed;
          
        }

        /// <summary>
        /// Page Opened.
        /// </summary>
        public override void PageOpening()
        {
            base.PageOpening();

            // Must be assigned before the combo boxes below are filled. Setting their
            // SelectedIndex raises the change handlers, which write into this object.
            m_TinVolumeTaskInfo = FindObjectOfType(typeof(TinVolumeTaskInfo)) as TinVolumeTaskInfo;     

            m_VolumeFeatureCtrlSurf1Over2.Initialize();
            m_VolumeFeatureCtrlSurf2Over1.Initialize();

            // Set the default types, otherwise the user is prompted for it later
            m_VolumeFeatureCtrlSurf1Over2.SetDefaultSelected(VolumeFeatureTypeEnum.BtgVolume, 1500350);
            m_VolumeFeatureCtrlSurf2Over1.SetDefaultSelected(VolumeFeatureTypeEnum.CutVolume, 3000124);

            InitCalculationMethodComboBox();
            InitGridSizeComboBox();
        }

        /// <summary>
        /// Page closed.
        /// </summary>
        public override void PageClosing()
        {
            base.PageClosing();
        }

        /// <summary>
        /// Check for Validity.
        /// </summary>
        /// <returns>Whether the page has valid information or not.</returns>
        public override bool IsValid()
        {
            // Only the surface counts are checked. The volume types and the calculation method
            // always have a selection once the page has opened.
            return ( m_TotalSurface1 !=0 && m_TotalSurface2 != 0);
        }

        /// <summary>
        /// The first Surface has been selected.
        /// </summary>
        /// <param name="sender">The events sender.</param>
        /// <param name="e">Our eventargs.</param>
        private void Surface1Selected(object sender, EventArgs e)
        {
            FeatureSelectionArgs featureSelectionArgs = e as FeatureSelectionArgs;
            m_TinVolumeTaskInfo.Surfaces1 = featureSelectionArgs.Selection;
            // This total, not the selection itself, decides whether the page is valid.
            m_TotalSurface1 = featureSelectionArgs.TotalSelection;
        }

        /// <summary>
        /// The second Surface has been selected.
        /// </summary>
        /// <param name="sender">The events sender.</param>
        /// <param name="e">Our eventargs.</param>
        private void Surface2Selected(object sender, EventArgs e)
        {
            FeatureSelectionArgs featureSelectionArgs = e as FeatureSelectionArgs;
            m_TinVolumeTaskInfo.Surfaces2 = featureSelectionArgs.Selection;
            m_TotalSurface2 = featureSelectionArgs.TotalSelection;
        }

        /// <summary>
        /// A new feature for our volumes has been chosen.
        /// </summary>
        /// <param name="sender">The events sender.</param>
        /// <param name="e">Our eventargs.</param>
        private void VolumeFeatureSurf1Over2Changed(object sender, EventArgs e)
        {
            VolumeFeatureTypeArgs volumeTypeArgs = e as VolumeFeatureTypeArgs;
            m_TinVolumeTaskInfo.VolumeFeatureType1 = volumeTypeArgs.Type;
            m_TinVolumeTaskInfo.VolumeTypeRefDef1 = volumeTypeArgs.VolumeTypeRefDef;
        }

        /// <summary>
        /// A new feature for our volumes has been chosen.
        /// </summary>
        /// <param name="sender">The events sender.</param>
        /// <param name="e">Our eventargs.</param>
        private void VolumeFeatureSurf2Over1Changed(object sender, EventArgs e)
        {
            VolumeFeatureTypeArgs volumeTypeArgs = e as VolumeFeatureTypeArgs;
            m_TinVolumeTaskInfo.VolumeFeatureType2 = volumeTypeArgs.Type;
            m_TinVolumeTaskInfo.VolumeTypeRefDef2 = volumeTypeArgs.VolumeTypeRefDef;
        }



        /// <summary>
        ///  Calculation Method changed.
        /// </summary>
        /// <param name="sender">The events sender.</param>
        /// <param name="e">Our eventargs.</param>
        private void CalculationMethodChanged(object sender, EventArgs e)
        {
            // The method must be stored first, because UpdateGridSize reads it to decide whether
            // the grid size box is enabled.
            UpdateCalculationMethod();
            UpdateGridSize();
        }

        /// <summary>
        ///  GridSize changed.
        /// </summary>
        /// <param name="sender">The events sender.</param>
        /// <param name="e">Our eventargs.</param>
        private void GridSizeChanged(object sender, EventArgs e)
        {
            UpdateGridSize();
        }

        /// <summary>
        /// Init CalculationMethod Layout.
        /// </summary>
        private void InitCalculationMethodComboBox()
        {
            comboBoxCalMethod.Items.Clear();
            comboBoxCalMethod.Items.Add(SurfaceGeometryType.DTM_BEST_FIT.ToString());
            comboBoxCalMethod.Items.Add(SurfaceGeometryType.DTM_GRID.ToString());
            // Index 1 is DTM_GRID, so the page opens with the grid method and the grid size box
            // enabled.
            comboBoxCalMethod.SelectedIndex = 1;
        }

        /// <summary>
        /// Init GridSize.
        /// </summary>
        private void InitGridSizeComboBox()
        {
            comboBoxGridSize.Items.Clear();
            // The sizes are in centimetres and the step widens as the values grow. Each upper
            // bound is exclusive, so a boundary value appears only once, in the next loop: 10-45
            // by 5, 50-90 by 10, 100-250 by 50, 300-1400 by 100, 1500 and 2000, 2500, then 5000
            // and 10000. That is 34 entries in all.
            for (int i = 10; i < 50; i += 5)
                comboBoxGridSize.Items.Add(i.ToString());
        
            for (int i = 50; i < 100; i += 10)
                comboBoxGridSize.Items.Add(i.ToString());
          
            for (int i = 100; i < 300; i += 50)
                comboBoxGridSize.Items.Add(i.ToString());

            for (int i = 300; i < 1500; i += 100)
                comboBoxGridSize.Items.Add(i.ToString());

            for (int i = 1500; i < 2500; i += 500)
                comboBoxGridSize.Items.Add(i.ToString());

            // This loop runs once and adds only 2500.
            for (int i = 2500; i < 5000; i += 2500)
                comboBoxGridSize.Items.Add(i.ToString());

            // This bound is inclusive so that 10000 is the last entry.
            for (int i = 5000; i <= 10000; i += 5000)
                comboBoxGridSize.Items.Add(i.ToString());

            // Selecting index 0 raises GridSizeChanged, so the task starts with a grid size of 10.
            comboBoxGridSize.SelectedIndex = 0;
        }

        /// <summary>
        /// Update CalculationMethod Layout.
        /// </summary>
        private void UpdateCalculationMethod()
        {
            // The items are stored as strings, so the match is on the enum's text. Anything other
            // than best fit is treated as the grid method.
            if (comboBoxCalMethod.SelectedItem.ToString() == SurfaceGeometryType.DTM_BEST_FIT.ToString())
                m_TinVolumeTaskInfo.CalculationMethod = SurfaceGeometryType.DTM_BEST_FIT;
            else
                m_TinVolumeTaskInfo.CalculationMethod = SurfaceGeometryType.DTM_GRID;
        }

        /// <summary>
        /// Update GridSize.
        /// </summary>
        private void UpdateGridSize()
        {
            // The grid size only applies to the grid method. With best fit the box is disabled,
            // but its current value is still stored below.
            if (m_TinVolumeTaskInfo.CalculationMethod == SurfaceGeometryType.DTM_BEST_FIT)
                comboBoxGridSize.Enabled = false;
            else
                comboBoxGridSize.Enabled = true;

            // The index is -1 while the list is empty or has just been cleared. SelectedItem would
            // then be null.
            if (comboBoxGridSize.SelectedIndex == -1)
                return;
            // Every item is a whole number written by int.ToString, so parsing it as a double
            // gives that same number, e.g. "150" gives 150.
            m_TinVolumeTaskInfo.GridSize = Double.Parse(comboBoxGridSize.SelectedItem.ToString());
        }
    }
}
