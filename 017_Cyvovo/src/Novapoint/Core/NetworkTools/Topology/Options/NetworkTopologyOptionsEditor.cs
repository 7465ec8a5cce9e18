/*
 * Builds a settings dialog with up to two option pages, one for topology and one for geometry,
 * each added only when its options object is passed in. The constructor adds a button and page for
 * each supplied options object and wires that button's click to switch pages. It then sizes the
 * dialog and opens the first page. SavetoTask writes the controls back into their options and sets
 * the dialog result from the geometry control's outcome.
 */
namespace Cyvovo.Novapoint.Core.NetworkTools.Topology.Options
{
    using System;
    using System.Windows.Forms;

    using Resources = Cyvovo.Novapoint.Core.NetworkTools.Resources;
    using Cyvovo.Core.UI;
    using Cyvovo.Novapoint.Core.Network;

    public class NetworkTopologyOptionsEditor : TaskSettingDialogBase
    {
        TopologySettingUserControl m_topologyCtrl;
        GeometrySettingUserControl m_geometryCtrl;
        public NetworkTopologyOptionsEditor(TopologyOptions topologyOption, GeometryOptions geometryOption)
        {
            InitializeComponent();
            // Counts the buttons added so far, so each click handler is attached to the button
            // just added. For example, with no topology options, the geometry button sits at index
            // 0.
            int buttonIndex = 0;

            if(topologyOption != null)
            {
                // Construct options dialog for topology
                m_topologyCtrl = new TopologySettingUserControl(topologyOption);
                m_topologyCtrl.Dock = DockStyle.Fill;

                TaskSettingButtons.Add(new TaskSettingButton(Resources.SettingsForm_TopologyButtonText));
                TaskSettingButtons[buttonIndex].MouseClick += new MouseEventHandler(TopologyOptionsButton_MouseClick);
                TaskSettingPages.Add(AddPage(TaskSettingButtons[buttonIndex++], Resources.SettingsForm_TopologyPageTitle, m_topologyCtrl));
            }

            if(geometryOption != null)
            {
                m_geometryCtrl = new GeometrySettingUserControl(geometryOption);
                m_geometryCtrl.Dock = DockStyle.Fill;

                TaskSettingButtons.Add(new TaskSettingButton(Resources.SettingsForm_GeometryButtonText));
                TaskSettingButtons[buttonIndex].MouseClick += new MouseEventHandler(GeometryOptionsButton_MouseClick);
                TaskSettingPages.Add(AddPage(TaskSettingButtons[buttonIndex++], Resources.SettingsForm_GeometryPageTitle, m_geometryCtrl));
            }

            SetClientSizeCore(634, 540);
            // Opens whichever page was added first.
            SwitchToPage(0);
        }

        private void m_topologyCtrl_ChangedNetworkType(object sender, System.EventArgs e)
        {
        }

        #region Button Events

        private void TopologyOptionsButton_MouseClick(object sender, MouseEventArgs e)
        {
            SwitchToPage(0);
        }
        private void GeometryOptionsButton_MouseClick(object sender, MouseEventArgs e)
        {
            SwitchToPage(1);
        }
        private void MergeOptionsButton_MouseClick(object sender, MouseEventArgs e)
        {
            SwitchToPage(2);
        }
        private void NewRoadobjectOptionsButton_MouseClick(object sender, MouseEventArgs e)
        {
            SwitchToPage(3);
        }
        private void CompletionOptionsButton_MouseClick(object sender, MouseEventArgs e)
        {
            SwitchToPage(4);
        }
        private void QualityCodesOptionsButton_MouseClick(object sender, MouseEventArgs e)
        {
            SwitchToPage(5);
        }
        private void FeatureControlOptionsButton_MouseClick(object sender, MouseEventArgs e)
        {
            SwitchToPage(6);
        }

        #endregion

        public override void SavetoTask()
        {
            if(m_topologyCtrl != null)
            {
                // The topology control's update is not consulted; only the geometry step below
                // decides the dialog result.
                m_topologyCtrl.UpdateToOptions();
            }
            // A missing geometry control counts as success, and the null check short-circuits so
            // UpdateToOptions is never called on null.
            if(m_geometryCtrl == null || m_geometryCtrl.UpdateToOptions())
            {
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                // The geometry control rejected its values, so the result is Retry rather than OK.
                this.DialogResult = DialogResult.Retry;
            }
        }
        protected override void Dispose(bool disposing)
        {
            // Releases the designer's component container, if one was created, before the base
            // form disposes itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Applies localized resources to the inherited split container and to the form, with
        /// layout suspended until all are applied.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkTopologyOptionsEditor));
            ((System.ComponentModel.ISupportInitialize)(splitContainer1)).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.SuspendLayout();
            SuspendLayout();
            resources.ApplyResources(splitContainer1.Panel2, "splitContainer1.Panel2");
            // 
            // FrmNetworkSettingsEditor
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Name = "FrmNetworkSettingsEditor";
            splitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(splitContainer1)).EndInit();
            splitContainer1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
