/*
 * A two-page settings dialog for field code formatting and field code export options. The
 * constructor copies the field codes and separator out of PresentAsDwgOptions and uses a feature
 * toggle to decide which of two format control fields to create. It fills that control with the
 * model's non-deleted FieldCodeSet composite tasks. Each page is registered as a button and page
 * pair, and the button handlers switch pages by index. SavetoTask reads the edited codes into the
 * public FieldCode field, lets the option editor write its settings into the options, and sets
 * DialogResult to OK.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.UI;
using Cyvovo.Beldalio.Core.PresentAs.ResourceFiles;
using Cyvovo.Beldalio.UserControls;
using Cyvovo.Beldalio.WindowPlugin;
using FieldCodeComposite = Cyvovo.Novapoint.UserControls.FieldCodeComposite;
using FieldCodeFormatControl = Cyvovo.Beldalio.UserControls.DevExFieldCodeFormatControl;
using PresentAsDwgOptions = Cyvovo.Novapoint.Core.PresentAs.PresentAsDwgOptions;
using QuadriModel = Cyvovo.Novapoint.Core.QuadriModel;

namespace Cyvovo.Beldalio.Core.PresentAs
{
    /// <summary>
    /// Dialog for editing field codes and field code export options
    /// </summary>
    public class FieldCodeEditor : TaskSettingDialogBase,
                                   IContextHelp
    {
        public List<FieldCodeComposite> FieldCode;

        public string FieldSeparator;          // the multi field code separator

        private DevExFieldCodeFormatControl m_devExFormatControl;
        /// <summary>
        /// Because of the using alias, FieldCodeFormatControl is DevExFieldCodeFormatControl, so
        /// both control fields have the same type. Only the one chosen by the toggle is ever
        /// created.
        /// </summary>
        private FieldCodeFormatControl m_formatControl;
        private FieldCodeExportOptionEditor m_fieldCodeOptEditor;
        /// <summary>
        /// The toggle is read once in the constructor and decides which control field is non-null
        /// for every later call, including SavetoTask.
        /// </summary>
        private bool m_useDevExFormatControl;

        #region Constructor
        public FieldCodeEditor(QuadriModel model, PresentAsDwgOptions options)
        {
            FieldCode = options.FieldCodes;
            FieldSeparator = options.MultiFieldCodeSeparator;

            m_useDevExFormatControl = ApplicationBase.Instance.Environment.FeatureToggles.UseDevExpressGridViews;

            if (m_useDevExFormatControl)
            {
                m_devExFormatControl = new DevExFieldCodeFormatControl();
                m_devExFormatControl.Location = new System.Drawing.Point(0, 0);
                m_devExFormatControl.Dock = DockStyle.Fill;
            }
            else
            {
                m_formatControl = new FieldCodeFormatControl();
                m_formatControl.Location = new System.Drawing.Point(0, 0);
                m_formatControl.Dock = DockStyle.Fill;
            }
                
            // Only composite task definitions that are not deleted and are tagged "FieldCodeSet"
            // are offered to the format control.
            List<QuadriCompositeTaskDefinition> sets = model.TaskTree.TaskIndex.All.OfType<QuadriCompositeTaskDefinition>().Where(FindFieldCodeSetTaskSerializer).ToList();

            if (m_useDevExFormatControl)
            {
                m_devExFormatControl.Init(sets);
                m_devExFormatControl.SetFieldCodesDelimiter(FieldSeparator);
                // A null or empty code list skips SetCodes, so the control keeps whatever Init and
                // the delimiter gave it.
                if (FieldCode != null && FieldCode.Count > 0)
                {
                    m_devExFormatControl.SetCodes(FieldCode);
                }
            }
            else
            {
                m_formatControl.Init(sets);
                m_formatControl.SetFieldCodesDelimiter(FieldSeparator);
                if (FieldCode != null && FieldCode.Count > 0)
                {
                    m_formatControl.SetCodes(FieldCode);
                }
            }            

            // index always points at the button just added. Buttons and pages are added in
            // matching order, so page 0 is the field code page and page 1 is the options page,
            // which the click handlers and SwitchToPage(0) rely on.
            int index = -1;
            TaskSettingButtons.Add(new TaskSettingButton(RibbonResources.FieldCodeButton));
            TaskSettingButtons[++index].MouseClick += FieldCode_MouseClick;                        
            if (m_useDevExFormatControl)
            {
                TaskSettingPages.Add(CreatePage(TaskSettingButtons[index], RibbonResources.FieldCodeHeading, m_devExFormatControl));
            }
            else
            {
                TaskSettingPages.Add(CreatePage(TaskSettingButtons[index], RibbonResources.FieldCodeHeading, m_formatControl));
            }                

            m_fieldCodeOptEditor = new FieldCodeExportOptionEditor(options);
            m_fieldCodeOptEditor.Location = new System.Drawing.Point(0, 0);
            m_fieldCodeOptEditor.Dock = DockStyle.Fill;

            TaskSettingButtons.Add(new TaskSettingButton(ResourceFiles.RibbonResources.FieldCodeOptionBtn));
            TaskSettingButtons[++index].MouseClick += FieldCodeOption_MouseClick;            
            TaskSettingPages.Add(CreatePage(TaskSettingButtons[index], ResourceFiles.RibbonResources.FieldCodeOptionHeading, m_fieldCodeOptEditor));

            SwitchToPage(0);
        }       

        /// <summary>
        /// The help id is the full name of the runtime type, so a subclass reports its own name.
        /// </summary>
        string IContextHelp.ContextHelpID
        {
            get { return GetType().FullName; }
        }
        #endregion Constructor

        private static bool FindFieldCodeSetTaskSerializer(QuadriCompositeTaskDefinition taskDefinition)
        {
            return !taskDefinition.IsDeleted && taskDefinition.TaskTypeTag == "FieldCodeSet";
        }

        private void FieldCode_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            SwitchToPage(0);
        }

        private void FieldCodeOption_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            SwitchToPage(1);
        }

        protected override void OnHelpButtonClicked(CancelEventArgs e)
        {
            // The event is marked cancelled before the base handler runs, and the request is then
            // passed to HelpUtility with this dialog.
            e.Cancel = true;
            base.OnHelpButtonClicked(e);

            HelpUtility.ProcessHelpRequest(this);
        }

        /// <summary>
        /// Reads the codes from whichever control the toggle created. FieldCode is replaced in
        /// place, and FieldSeparator is not read back from the control.
        /// </summary>
        public override void SavetoTask()
        {            
            if (m_useDevExFormatControl)
            {
                FieldCode = m_devExFormatControl.GetFieldCodes();
            }            
            else
            {
                FieldCode = m_formatControl.GetFieldCodes();
            }
            m_fieldCodeOptEditor.SaveToOptions();
           
            DialogResult = DialogResult.OK;
        }
    }
}
