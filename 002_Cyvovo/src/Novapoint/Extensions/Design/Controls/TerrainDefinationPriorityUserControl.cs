/*
 * Panel for settling overlapping TIN models. It offers three radio choices and embeds a
 * PriorityControl in the bottom table row. Every radio click writes exactly one true flag among
 * HighestSurface, LowestSurface and BestQuality into the shared options object. The priority
 * control is enabled only while best quality is chosen. UpdateToOptions forwards to the priority
 * control so its state is written back into the same options.
 */
using System;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Extensions.Design.Tools;

namespace Cyvovo.Novapoint.Extensions.Design.Controls
{
    public partial class TerrainDefinationPriorityUserControl : UserControl
    {
        private PriorityControl              m_PriorityControl;
        private PriorityControlOptions       m_PriorityControlOptions;
        private TerrainDefinitionOptions     m_Options;
        public TerrainDefinationPriorityUserControl(TerrainDefinitionOptions options, QuadriModel currentModel)
        {
            InitializeComponent();
            m_Options = options;
            m_PriorityControlOptions = options.PriorityControlOptions;
            // Placed in table row 2, the row styled at 76 percent of the height. It is given the
            // same PriorityControlOptions instance that this control keeps.
            m_PriorityControl = new PriorityControl(options.PriorityControlOptions, currentModel, PriorityControl.PriorityUITableType.MultiTable, true);
            m_PriorityControl.Dock = DockStyle.Fill;
            tableLayoutPanel1.Controls.Add(m_PriorityControl, 0, 2);

            // Setting Checked to true clears the sibling radio buttons in the same panel, so if
            // several flags are true the last one assigned wins.
            m_LowestSurfaceRadioButton.Checked = options.LowestSurface;
            m_HighestSurfaceRadioButton.Checked = options.HighestSurface;
            m_BestQualityRadioButton.Checked = options.BestQuality;

            if (m_BestQualityRadioButton.Checked)
                m_PriorityControl.Enabled = true;
            else
                m_PriorityControl.Enabled = false;

            // Fills an empty feature set from the project when SearchFeatures is null. This runs
            // after the PriorityControl has been built with the same options object.
            if (m_PriorityControlOptions.SearchFeatures == null)
            {
                m_PriorityControlOptions.SearchFeatures = currentModel.Project.GetEmptyFeatureSet();
            }
        }

        public void UpdateToOptions()
        {
            m_PriorityControl.UpdateToOptions();
        }


        private void m_HighestSurfaceRadioButton_Click(object sender, EventArgs e)
        {
            // Disables reprioritising when the priority list is not used. The best-quality handler
            // does not set this back to true.
            m_PriorityControl.RepriotizeFeatureList = false;
            m_PriorityControl.Enabled        = false;
            m_Options.HighestSurface         = true;
            m_Options.LowestSurface          = false;
            m_Options.BestQuality            = false;
            m_PriorityControl.Update();
        }

        private void m_LowestSurfaceRadioButton_Click(object sender, EventArgs e)
        {
            m_PriorityControl.RepriotizeFeatureList = false;
            m_PriorityControl.Enabled = false;
            m_Options.HighestSurface = false;
            m_Options.LowestSurface = true;
            m_Options.BestQuality = false;
            m_PriorityControl.Update();
        }

        private void m_BestQualityRadioButton_Click(object sender, EventArgs e)
        {
            m_PriorityControl.Enabled = true;
            m_Options.HighestSurface = false;
            m_Options.LowestSurface = false;
            m_Options.BestQuality = true;
            m_PriorityControl.Update();
        }
    }
}
