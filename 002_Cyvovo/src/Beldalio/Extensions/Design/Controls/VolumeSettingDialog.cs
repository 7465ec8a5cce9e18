/*
 * Builds a two-page settings dialog for a surfaces-volume tool, with a General page and a
 * Conversions page, both fed from one shared options object and a filtered feature set. The
 * constructor queries the model for the selected input surfaces, filters them, then either builds
 * fresh conversion entities or reuses those stored in the options, and snapshots four
 * conversion-related option values. Saving copies both pages' settings into the options, may
 * regenerate the conversion, and closes with OK; closing any other way writes the snapshot back.
 * The Conversions page is enabled only when conversion rules are in use and the filtered set holds
 * at least two features.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Cyvovo.Beldalio.Extensions.Design.Controls
{
    using System.IO;
    using System.Linq;
    using Beldalio.Core.Modeler;
    using Tools;
    using Extensions.Design.Misc;
    using Cyvovo.Core.UI;
    using Cyvovo.Beldalio.Core;
    using Cyvovo.Beldalio.Core.Modeler.Quantity;
    using Cyvovo.Novapoint.Core;
    using Cyvovo.Novapoint.Core.Modeler.Quantity;
    using Cyvovo.Novapoint.Extensions.Design.Misc;
    using QuadriModelApi = Cyvovo.Beldalio.Core.QuadriModelApi;

    public class VolumeSettingDialog : TaskSettingDialogBase
    {
        private VolumeGeneralSettingControl m_VolumeGeneralSettingControl;

        #region Fields

        private QuadriFeatureSet m_FeatureSet;
        /// <summary>
        /// Conversion settings keyed by string; handed to the Conversions page and later replaced
        /// in the options by what that page returns.
        /// </summary>
        private Dictionary<string, VolumeConversionEntity> m_ConvertionEntities;
        private FreeformSurfacesVolumeToolOptions m_Options;
        private VolumeConversionSettingControl m_VolumeConversionSettingControl;
        private bool m_BackUpDoUseConversion;
        private bool m_BackUpConvertToProxy;
        private string m_BackUpConversionFile;
        /// <summary>
        /// The initial empty dictionary is always overwritten by the constructor with the working
        /// dictionary reference.
        /// </summary>
        private Dictionary<string, VolumeConversionEntity> m_BackUpConvertionEntities = new Dictionary<string, VolumeConversionEntity>();

        #endregion Fields

        #region Properties
        #endregion Properties

        #region Constructors

        public VolumeSettingDialog(FreeformSurfacesVolumeToolOptions options)
        {
            m_Options = options;
            QuadriFeatureSet FeatureSet = m_Options.CurrentModel.RunQuery(m_Options.InputSurfacesSelection) as QuadriFeatureSet;
            // The unfiltered query result is replaced by the filtered set, which everything else
            // in the dialog uses.
            m_FeatureSet = VerifyFeatureSet(FeatureSet);
            // Entities are rebuilt from the filtered set when the options are marked dirty or hold
            // none; otherwise the stored ones are reused, so reopening after a save shows the
            // saved conversions.
            if (options.IsConversionDirty || options.ConversionEntities.Count == 0)
            {
                m_ConvertionEntities = new Dictionary<string, VolumeConversionEntity>();//Dictionary for storage of the conversion settings. The ConverionEntityCreator will fill it.                
                VolumeConversionEntityCreator VCE = new VolumeConversionEntityCreator();
                m_ConvertionEntities = VCE.CreateConversionEntities(m_FeatureSet);
            }
            else
            {
                m_ConvertionEntities = options.ConversionEntities;
            }

            m_buttonCancel.Click += new System.EventHandler(this.CancelButton_Click);
            this.Width = 1000;
            // Must run after m_FeatureSet and m_ConvertionEntities are set, because both are
            // passed to the page controls.
            this.CreateTabs();

            if (options.IsReadOnly)
            {
                m_buttonSavetoTask.Enabled = false;
            }
            this.StartPosition = FormStartPosition.CenterParent;

            // The snapshot is taken after the pages are built, so it holds the option values as
            // they were when the dialog opened.
            m_BackUpConversionFile = m_Options.ConversionFileToolOptions.ConversionFileToMakeResult;
            m_BackUpConvertToProxy = m_Options.DoConvertToProxy;
            // Assigns the same dictionary reference, not a copy of its contents.
            m_BackUpConvertionEntities = m_ConvertionEntities;
            m_BackUpDoUseConversion = m_Options.DoUseConversionRules;
            this.Closed += Dialog_Closed;
        }

        private void Dialog_Closed(object sender, EventArgs e)
        {
            // Any result other than OK, such as Cancel or closing the window, restores the
            // snapshot values.
            if (DialogResult != DialogResult.OK)
            {
                m_Options.ConversionFileToolOptions.ConversionFileToMakeResult = m_BackUpConversionFile;
                m_Options.DoConvertToProxy = m_BackUpConvertToProxy;
                m_Options.ConversionEntities = m_BackUpConvertionEntities;
                m_Options.DoUseConversionRules = m_BackUpDoUseConversion;
            }
        }

        /// <summary>
        /// Check so that all selected features are SSScalcIdentifiedSurfaces, Also any features wich are part of a VolumeScalcIdentifiedVolume feature must be removed.
        /// </summary>
        public QuadriFeatureSet VerifyFeatureSet(QuadriFeatureSet featureSet)
        {
            VolumeManager volumeManager = VolumeManager.GetInstance();
            Dictionary<QuadriFeatureItem, SurfacesStatus> inputSurfacesStatus = new Dictionary<QuadriFeatureItem, SurfacesStatus>();
            // Fills inputSurfacesStatus by reference with a status for each feature of the input
            // set.
            volumeManager.VerifyAndKeepInputSurfaces(ref inputSurfacesStatus, featureSet);
            var conversionEntitites = new List<QuadriFeatureItem>();
            foreach (KeyValuePair<QuadriFeatureItem, SurfacesStatus> keyValue in inputSurfacesStatus)
            {
                // Only features whose status is SSSurface or IsPartOfVolume are kept; every other
                // status is dropped.
                if (keyValue.Value == SurfacesStatus.SSSurface || keyValue.Value == SurfacesStatus.IsPartOfVolume)
                    conversionEntitites.Add(keyValue.Key);
            }
            // A new selection on the same model, limited to the kept feature ids, is run again to
            // obtain a fresh feature set.
            QuadriSelection newFeatureSet = new QuadriSelection(featureSet.Model.ModelId);
            newFeatureSet.FeatureQuery.SetFeatureInstances(conversionEntitites.Select(t => t.FeatureId).ToList());
            var retFeatureSet = m_Options.CurrentModel.RunQuery(newFeatureSet) as QuadriFeatureSet;
            return retFeatureSet;
        }

        public void useConversionRuleChecked(bool useConversionRules)
        {
            // Same rule as at page creation: for example, with one feature the Conversions button
            // stays disabled even when rules are switched on.
            if (m_FeatureSet.Count < 2 || !useConversionRules)
                TaskSettingButtons[1].Enabled = false;
            else
                TaskSettingButtons[1].Enabled = true;
        }

        #endregion Constructors

        private void CancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #region Public Methods
        #endregion Public Methods

        #region Private methods
        private void CreateTabs()
        {
            // General Page.
            m_VolumeGeneralSettingControl = new VolumeGeneralSettingControl();
            m_VolumeGeneralSettingControl.SetValues(m_Options, m_FeatureSet);

            // Pages are added in a fixed order, so General is index 0 and Conversions is index 1;
            // the enable checks and click handlers rely on these indexes.
            TaskSettingButtons.Add(new TaskSettingButton("General"));
            TaskSettingPages.Add(CreatePage(TaskSettingButtons[0], "General",
                                             m_VolumeGeneralSettingControl));
            TaskSettingButtons[0].Click += GeneralPage_Clicked;

            // Conversion Page. new setting.
            m_VolumeConversionSettingControl = new VolumeConversionSettingControl();
            m_VolumeConversionSettingControl.ConversionOptions = m_Options.ConversionFileToolOptions;
            m_VolumeConversionSettingControl.InitialSetting(m_ConvertionEntities, m_FeatureSet, m_Options.IsReadOnly, m_Options.GridDisplayBy);
            TaskSettingButtons.Add(new TaskSettingButton("Conversions"));
            TaskSettingPages.Add(CreatePage(TaskSettingButtons[1], "Conversions",
                                                       m_VolumeConversionSettingControl));
            TaskSettingButtons[1].Click += ConversionPage2_Clicked;

            // The button starts disabled when fewer than two features remain or conversion rules
            // are off.
            if (m_FeatureSet.Count < 2 || !m_Options.DoUseConversionRules)
                TaskSettingButtons[1].Enabled = false;

            // The dialog always opens on the General page.
            SwitchToPage(0);
        }

        private void ConversionPage2_Clicked(object sender, EventArgs e)
        {
            SwitchToPage(1); //go to Conversion tab.
        }

        private void GeneralPage_Clicked(object sender, System.EventArgs e)
        {
            SwitchToPage(0);//Go to General tab
        }

        private void VerifyConversion()
        {
            // The conversion is regenerated unless the result file exists and the page reports
            // edits made by the full editor; a missing file always forces regeneration.
            if (!File.Exists(m_Options.ConversionFileToolOptions.ConversionFileToMakeResult) || !m_VolumeConversionSettingControl.IsEditedByFullEditor)
            {
                m_VolumeConversionSettingControl.CreateConversion();
            }
        }
        #endregion Private methods
        public override void SavetoTask()
        {
            // The base class is called before the page controls copy their settings into the
            // options.
            base.SavetoTask();
            m_VolumeGeneralSettingControl.GetSettings(m_Options);

            //Handle Conversion settins 
            m_Options.ConversionEntities = m_VolumeConversionSettingControl.GetConversions();
            m_Options.GridDisplayBy = m_VolumeConversionSettingControl.GridDisplayBy;
            // The conversion is checked only when rules are in use, so with rules off the result
            // file is not touched.
            if (m_Options.DoUseConversionRules)
                VerifyConversion();
            // Clearing the flag makes the next dialog reuse the saved entities instead of
            // rebuilding them.
            m_Options.IsConversionDirty = false;
            // OK is set before Close so the Closed handler leaves the saved options in place
            // instead of restoring the snapshot.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
