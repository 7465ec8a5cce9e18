/*
 * Builds and runs a three-page settings dialog for the surface intersection line tool. The
 * constructor only sets the height, so SettingsMainForm must be called with the tool options
 * before the dialog is shown. That call creates a metadata page, an attribute page and a surface
 * priority page, pairs each with a button, and opens the first page. SavetoTask has the attribute
 * page store its own values and copies the medium, phase and medium text chosen on the metadata
 * page into the shared options. Cancel closes the dialog without writing anything to the options.
 */
using System.Windows.Forms;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Extensions.Design.Controls;
using Cyvovo.Novapoint.Extensions.Design.Tools.Options;
using Cyvovo.Novapoint.Core.Tools;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.UI
{
    public class SettingMainFormCalculateSurfaceIntersectionLine : TaskSettingDialogBase
    {
        private SpatialMetaData m_IntersectionSpatialMetaDataCtrl;
        private CalculateSurfaceIntersectionLineAttributeUserControl m_IntersectionAttributeCtrl;
        private CalculateSurfaceIntersectionLineToolOptions m_options;
        private CalcualteSurfaceIntersectionLinePriorityUserControl m_PriorityCtrl;
        public SettingMainFormCalculateSurfaceIntersectionLine()
        {
            Height = 700;
        }
        /// <summary>
        /// Call this once per dialog. Each call appends three more buttons and pages, while `i`
        /// starts again at 0, so a second call would bind the new controls to the indices of the
        /// first set.
        /// </summary>
        public void SettingsMainForm(CalculateSurfaceIntersectionLineToolOptions options)
        {
            // `i` is the index shared by TaskSettingButtons and TaskSettingPages, so button 0
            // opens page 0, button 1 opens page 1 and button 2 opens page 2.
            int i = 0;
            m_options = options;
            var wrapper = new MediumWrapper();
            // The metadata control is filled with the enum values that MediumWrapper returns for
            // the current model, and it starts on the medium and phase already held in the
            // options.
            m_IntersectionSpatialMetaDataCtrl = new SpatialMetaData(wrapper.GetEnums(m_options.CurrentModel), m_options.Medium, m_options.Phase, true);
            TaskSettingButtons.Add(new TaskSettingButton("Intersection Metadata"));
            TaskSettingPages.Add(CreatePage(TaskSettingButtons[i], "Intersection Line Metadata", m_IntersectionSpatialMetaDataCtrl));
            TaskSettingButtons[i].Visible = true;
            // Each click handler passes a fixed page index to SwitchToPage, so adding or
            // reordering pages means updating those handlers as well.
            TaskSettingButtons[i].MouseClick += new MouseEventHandler(FirstPage_Click);
            i++;
            m_IntersectionAttributeCtrl = new CalculateSurfaceIntersectionLineAttributeUserControl(m_options);
            TaskSettingButtons.Add(new TaskSettingButton("Intersection Attributes"));
            TaskSettingPages.Add(CreatePage(TaskSettingButtons[i], "Intersection Line Attributes", m_IntersectionAttributeCtrl));
            TaskSettingButtons[i].Visible = true;
            TaskSettingButtons[i].MouseClick += new MouseEventHandler(this.SecondPage_MouseClick);
            i++;
            m_PriorityCtrl = new CalcualteSurfaceIntersectionLinePriorityUserControl(m_options);
            TaskSettingButtons.Add(new TaskSettingButton("Surface Priority"));
            TaskSettingPages.Add(CreatePage(TaskSettingButtons[i], "Surface Priority", m_PriorityCtrl));
            TaskSettingButtons[i].Visible = true;
            TaskSettingButtons[i].MouseClick += new MouseEventHandler(this.ThirdPage_MouseClick);
            i++;
            foreach (var button in TaskSettingButtons)
            {
                // Margin is a Padding struct, so it is copied, changed and assigned back. Setting
                // button.Margin.Left directly would change only a temporary copy and does not
                // compile.
                Padding m = button.Margin;
                m.Left = 0;
                button.Margin = m;
            }
            m_options.Changed += new System.EventHandler(Options_Changed);
            m_buttonCancel.Click += this.m_ButtonCancel_Click;
            // Opens the metadata page first, matching index 0.
            SwitchToPage(0);
        }
        private void ThirdPage_MouseClick(object sender, MouseEventArgs e)
        {
            SwitchToPage(2);
        }
        private void m_ButtonCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }
        private void Options_Changed(object sender, System.EventArgs e)
        {
            
        }
        private void SecondPage_MouseClick(object sender, MouseEventArgs e)
        {
            SwitchToPage(1);
        }
        private void FirstPage_Click(object sender, MouseEventArgs e)
        {
            SwitchToPage(0);
        }
        /// <summary>
        /// Writes the dialog's values to the options and then closes. The attribute control saves
        /// through its own Save method, and the metadata selections are copied field by field.
        /// </summary>
        public override void SavetoTask()
        {
            m_IntersectionAttributeCtrl.Save();
            m_options.Medium = m_IntersectionSpatialMetaDataCtrl.SelectedMedium;
            m_options.Phase = m_IntersectionSpatialMetaDataCtrl.SelectedPhase;
            m_options.MediumText = m_IntersectionSpatialMetaDataCtrl.SelectedMediumText;
            Close();
        }
    }
}
