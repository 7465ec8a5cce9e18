using System;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.UI;
using Cyvovo.Beldalio.ImportExport.GPKG.Properties;

namespace Cyvovo.Beldalio.ImportExport.GPKG
{
    /// <summary>
    /// Dialog for editing the writer settings
    /// </summary>
    public class WriterSettingsEditor : TaskSettingDialogBase, IContextHelp
    {
        protected WriteSchemaEditorControl m_schemaEditor;

        public string ContextHelpID => GetType().FullName;

        public WriterSettingsEditor(WriteOptions writeMethodOptions)
        {
            // Same pattern as the reader dialog: the schema page is appended at the index equal to
            // the current button count.
            int index = TaskSettingButtons.Count;
            // The size of the import/export settings dialogs (this one has no resources that give it one).
            ClientSize = new Size(820, 560);
            splitContainer1.SplitterDistance = 180;
            //create all components
            m_schemaEditor = new WriteSchemaEditorControl(writeMethodOptions);
            m_schemaEditor.Location = new Point(0, 0);
            m_schemaEditor.Dock = DockStyle.Fill;
            TaskSettingButtons.Add(new TaskSettingButton(Resources.WriteSchemaBtn));
            TaskSettingButtons[index].MouseClick += SettingsButton_MouseClick;
            TaskSettingPages.Add(AddPage(TaskSettingButtons[index++], Resources.WriteSchemaBtnHeading, m_schemaEditor));
            SwitchToPage(0);
        }

        //Hande clicks on left list with button
        private void SettingsButton_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicks on disabled buttons are ignored.
            if (sender is TaskSettingButton button && button.Enabled)
                SwitchToPage(TaskSettingButtons.IndexOf(button));
        }

        /// <summary>
        /// Save values to task settings, base saves when validation is done
        /// </summary>
        public override void SavetoTask()
        {
            // If no valid schema is chosen, a message is shown and the dialog jumps to the last
            // page, which is the schema page added last. The dialog result stays unset, so the
            // dialog remains open.
            if (!m_schemaEditor.SaveToTask())
            {
                VnMessageBox.Show(Resources.SelectSchema);
                SwitchToPage(TaskSettingButtons.Count - 1);
                return;
            }

            base.SavetoTask();
            // Set only after the base save, so the caller sees OK only for saved settings.
            DialogResult = DialogResult.OK;
        }
    }
}
