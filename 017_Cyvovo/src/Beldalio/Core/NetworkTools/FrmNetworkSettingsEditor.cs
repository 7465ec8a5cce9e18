/*
 * Builds a settings dialog that shows one button and one page for each enabled group of network
 * options, each page hosting a user control bound to the matching part of the passed
 * NetworkSettingOptions. The constructor adds the enabled groups in a fixed order and stores each
 * page's position in an index field, which the button click handlers pass to SwitchToPage.
 * SavetoTask has every created control write back to its options, then sets DialogResult from the
 * geometry control's result alone. If no group is enabled, the constructor returns before
 * InitializeComponent.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Cyvovo.Core.UI;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Selection;
using Cyvovo.Beldalio;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
	public class FrmNetworkSettingsEditor : Cyvovo.Core.UI.TaskSettingDialogBase, IContextHelp
	{
		/// <summary>
		/// Kept for the dialog's lifetime; each page control is given its own part of these options
		/// in the constructor rather than reading them through this field.
		/// </summary>
		NetworkSettingOptions m_NetworkSettingOption;

		/// <summary>
		/// A control field stays null when its group is disabled, and SavetoTask tests each one for
		/// null before using it.
		/// </summary>
		TopologySettingUserControl m_topologyCtrl;
		GeometrySettingUserControl m_geometryCtrl;
		MergeSettingUserControl m_mergeCtrl;
		NewRoadobjectSettingUserControl m_newRoadobjectCtrl;
        CompletionSettingUserControl m_completionCtrl;
        QualityCodesSettingUserControl m_qualityCodesCtrl;
        FeatureControlSettingsUserControl m_featureControlSettings;

        /// <summary>
        /// Each default is overwritten with the real page position when its group is enabled. For
        /// example, if only geometry and completion are enabled, geometry gets 0 and completion
        /// gets 1. Indexes of disabled groups keep their defaults, but no handler reads them
        /// because no button for that group is created.
        /// </summary>
        int m_TopologyOptionsTabIndex;
        int m_GeometryOptionsTabIndex = 1;
        int m_MergeOptionsTabIndex = 2;
        int m_NewRoadobjectOptionsTabIndex = 3;
        int m_CompletionOptionsTabIndex = 4;
        int m_QualityCodesOptionsTabIndex = 5;
        int m_FeatureControlOptionsTabIndex = 6;

        private System.ComponentModel.IContainer components;

        public FrmNetworkSettingsEditor(
            NetworkSettingOptions networkSettingOption,
            bool enableTopologySetting,
            bool enableGeometrySetting,
            bool enableMergeSetting,
            bool enableNewRoadobjectSetting,
            bool enableCompletionSetting, 
            bool enableQualityCodesSetting,
            bool enableFeatureControlSettings,
            bool enableFeatureControlKmSettings = false)
		{
			// When all seven group flags are false, the form is left uninitialized with every
			// control field null; enableFeatureControlKmSettings is not part of this test.
			if (!enableTopologySetting && !enableGeometrySetting && !enableMergeSetting && !enableNewRoadobjectSetting && !enableCompletionSetting && !enableQualityCodesSetting && !enableFeatureControlSettings)
				return;

			InitializeComponent();
            
            m_NetworkSettingOption = networkSettingOption;
            // idx counts the buttons added so far, and each block reads TaskSettingButtons[idx] as
            // the button it just added, so the code relies on that list holding only the buttons
            // added here.
            int idx = 0;
            if (enableTopologySetting)
            {
                m_TopologyOptionsTabIndex = idx;
                m_topologyCtrl = new TopologySettingUserControl(networkSettingOption.TopologyOption);
                m_topologyCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
                TaskSettingButtons.Add(new TaskSettingButton(RibbonResources.SettingsForm_TopologyButtonText));
                TaskSettingButtons[idx].MouseClick += new MouseEventHandler(TopologyOptionsButton_MouseClick);
                // The post-increment passes the current button to AddPage and only then moves idx
                // on to the next free position.
                TaskSettingPages.Add(AddPage(TaskSettingButtons[idx++], RibbonResources.SettingsForm_TopologyPageTitle, m_topologyCtrl));
            }

            if (enableGeometrySetting)
            {
                m_GeometryOptionsTabIndex = idx;
                m_geometryCtrl = new GeometrySettingUserControl(networkSettingOption.GeometryOption);
                m_geometryCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
                TaskSettingButtons.Add(new TaskSettingButton(RibbonResources.SettingsForm_GeometryButtonText));
                TaskSettingButtons[idx].MouseClick += new MouseEventHandler(GeometryOptionsButton_MouseClick);
                TaskSettingPages.Add(AddPage(TaskSettingButtons[idx++], RibbonResources.SettingsForm_GeometryPageTitle, m_geometryCtrl));
            }

            if (enableMergeSetting)
            {
                m_MergeOptionsTabIndex = idx;
                m_mergeCtrl = new MergeSettingUserControl(networkSettingOption.MergeOption);
                m_mergeCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
                TaskSettingButtons.Add(new TaskSettingButton(RibbonResources.SettingsForm_MergeButtonText));
                TaskSettingButtons[idx].MouseClick += new MouseEventHandler(MergeOptionsButton_MouseClick);
                TaskSettingPages.Add(AddPage(TaskSettingButtons[idx++],  RibbonResources.SettingsForm_MergePageTitle, m_mergeCtrl));
            }

            if( enableNewRoadobjectSetting )
            {
                m_NewRoadobjectOptionsTabIndex = idx;
                m_newRoadobjectCtrl = new NewRoadobjectSettingUserControl(networkSettingOption.NewRoadobjectOption);
                m_newRoadobjectCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
                TaskSettingButtons.Add(new TaskSettingButton(RibbonResources.SettingsForm_NewRoadobjectButtonText));
                TaskSettingButtons[idx].MouseClick += new MouseEventHandler(NewRoadobjectOptionsButton_MouseClick);
                TaskSettingPages.Add(AddPage(TaskSettingButtons[idx++], RibbonResources.SettingsForm_NewRoadobjectPageTitle, m_newRoadobjectCtrl));
            }


            if (enableCompletionSetting)
            {
                m_CompletionOptionsTabIndex = idx;
                m_completionCtrl = new CompletionSettingUserControl(networkSettingOption.CompletionOption);
                m_completionCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
                TaskSettingButtons.Add(new TaskSettingButton(RibbonResources.SettingsForm_CompletionButtonText));
                TaskSettingButtons[idx].MouseClick += new MouseEventHandler(CompletionOptionsButton_MouseClick);
                TaskSettingPages.Add(AddPage(TaskSettingButtons[idx++], RibbonResources.SettingsForm_CompletionPageTitle, m_completionCtrl));
            }

            if (enableQualityCodesSetting)
            {
                m_QualityCodesOptionsTabIndex = idx;
                // Unlike the other page controls, this one also receives the options'
                // CurrentModel.
                m_qualityCodesCtrl = new QualityCodesSettingUserControl(networkSettingOption.QualityCodesOption, networkSettingOption.CurrentModel);
                m_qualityCodesCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
                TaskSettingButtons.Add(new TaskSettingButton(RibbonResources.SettingsForm_QualityCodesButtonText));
                TaskSettingButtons[idx].MouseClick += new MouseEventHandler(QualityCodesOptionsButton_MouseClick);
                TaskSettingPages.Add(AddPage(TaskSettingButtons[idx++], RibbonResources.SettingsForm_QualityCodesPageTitle, m_qualityCodesCtrl));
            }

            if (enableFeatureControlSettings)
            {
                m_FeatureControlOptionsTabIndex = idx;
                // The km flag reaches only this control and has no effect unless feature control
                // settings are enabled.
                m_featureControlSettings = new FeatureControlSettingsUserControl(
                    networkSettingOption.FeatureControlOption,
                    enableFeatureControlKmSettings);

                m_featureControlSettings.Dock = System.Windows.Forms.DockStyle.Fill;

                TaskSettingButtons.Add(new TaskSettingButton(RibbonResources.SettingsForm_FeatureControlSettingsText));
                TaskSettingButtons[idx].MouseClick += new MouseEventHandler(FeatureControlOptionsButton_MouseClick);

                TaskSettingPages.Add(AddPage(TaskSettingButtons[idx++],
                    RibbonResources.SettingsForm_FeatureControlSettingsTitle, m_featureControlSettings));
            }

            // The client size is fixed at 634 by 540 after all pages have been added.
            SetClientSizeCore(634, 540);

            // Page 0 is whichever group was added first, so the first enabled group in the order
            // above opens by default.
            SwitchToPage(0);
        }

		public string ContextHelpID
		{
			// The help identifier is the runtime type's full name, so a derived form would report
			// its own name.
			get { return GetType().FullName; }
		}

		protected override void OnHelpButtonClicked(CancelEventArgs e)
		{
			// Cancelling the event stops WinForms from entering its own help mode; the request is
			// then passed to HelpUtility with this form.
			e.Cancel = true;
			base.OnHelpButtonClicked(e);
			HelpUtility.ProcessHelpRequest(this);
		}

		private void m_topologyCtrl_ChangedNetworkType(object sender, EventArgs e)
		{
		}

		#region private methods
		/// <summary>
		/// Each handler opens the page at the index recorded for its group when its button was
		/// created.
		/// </summary>
		private void TopologyOptionsButton_MouseClick(object sender, MouseEventArgs e)
		{
            SwitchToPage(m_TopologyOptionsTabIndex);
		}

		private void GeometryOptionsButton_MouseClick(object sender, MouseEventArgs e)
		{
            SwitchToPage(m_GeometryOptionsTabIndex);
		}

		private void MergeOptionsButton_MouseClick(object sender, MouseEventArgs e)
		{
            SwitchToPage(m_MergeOptionsTabIndex);
		}

		private void NewRoadobjectOptionsButton_MouseClick(object sender, MouseEventArgs e)
		{
            SwitchToPage(m_NewRoadobjectOptionsTabIndex);
		}

		private void CompletionOptionsButton_MouseClick(object sender, MouseEventArgs e)
		{
            SwitchToPage(m_CompletionOptionsTabIndex);
		}

        private void QualityCodesOptionsButton_MouseClick(object sender, MouseEventArgs e)
        {
            SwitchToPage(m_QualityCodesOptionsTabIndex);
        }

        private void FeatureControlOptionsButton_MouseClick(object sender, MouseEventArgs e)
        {
            SwitchToPage(m_FeatureControlOptionsTabIndex);
        }

		public override void SavetoTask()
		{
			// Starts true, so the result is OK when the geometry page is absent.
			bool bUpdateSuccess = true;

			if( m_topologyCtrl != null )
				m_topologyCtrl.UpdateToOptions();
			// Only the geometry control's return value decides the result; the other controls'
			// updates are run without checking any result. All present controls are updated even
			// when geometry fails.
			if( m_geometryCtrl != null)
				bUpdateSuccess = m_geometryCtrl.UpdateToOptions();
			if (m_mergeCtrl != null)
				m_mergeCtrl.UpdateToOptions();
			if (m_newRoadobjectCtrl != null)
				m_newRoadobjectCtrl.UpdateToOptions();
			if (m_completionCtrl != null)
				m_completionCtrl.UpdateToOptions();
			if (m_qualityCodesCtrl != null)
				m_qualityCodesCtrl.UpdateToOptions();
			if (m_featureControlSettings != null)
				m_featureControlSettings.UpdateToOptions();

			if (bUpdateSuccess)
			{
				DialogResult = DialogResult.OK;
			}
			else
			{
				// Retry is returned when the geometry update reports failure, even though the
				// other pages have already written their values back.
				DialogResult = DialogResult.Retry;
			}
		}
		#endregion

		#region Designer
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; the page controls are left to the base
			// class and their parent controls.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		// Required method for Designer support - do not modify 
		// the contents of this method with the code editor.
		private void InitializeComponent()
		{
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmNetworkSettingsEditor));
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            // 
            // FrmNetworkSettingsEditor
            //             
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "FrmNetworkSettingsEditor";
            this.splitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
    }
}
