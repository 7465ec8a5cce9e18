/*
 * Extends the shared reader settings dialog with one extra page that edits the GPKG feature
 * settings. Saving goes through that page first and only then through the base dialog.
 */
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Core.UI;
using Cyvovo.Beldalio.ImportExport.GPKG.Properties;
using Cyvovo.Beldalio.Tools;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Beldalio.ImportExport.GPKG
{
    /// <summary>
    /// Dialog for editing the reader settings
    /// </summary>
    public class ReaderSettingEditor : ReaderSettingsEditor
    {
        private FeatureSettingControl m_featureSetting;

        public ReaderSettingEditor(ReadOptions options, ShapeAttributeValueLists valueLists) : base(options, valueLists)
        {
            // index is the slot the new button will take; its font is copied from the first
            // button, which needs the base dialog to already hold at least one button.
            int index = TaskSettingButtons.Count;
            var font = TaskSettingButtons[0].ButtonText.Font;
            m_featureSetting = new FeatureSettingControl(options.GpkgOptions);
            m_featureSetting.Location = new Point(0, 0);
            m_featureSetting.Dock = DockStyle.Fill;
            TaskSettingButtons.Add(new TaskSettingButton(Resources.FeatureSettingBtn));
            TaskSettingButtons[index].MouseClick += SettingsButton_MouseClick;
            TaskSettingButtons[index].ButtonText.Font = font;
            TaskSettingPages.Add(AddPage(TaskSettingButtons[index++], Resources.FeatureSettingBtn, m_featureSetting));
            // The dialog opens on its first page, not on the page just added.
            SwitchToPage(0);
        }

        /// <summary>
        /// Save values to task settings, base saves when validation is done
        /// </summary>
        public override void SavetoTask()
        {
            // If the feature page rejects its values, the base save is skipped, so nothing from
            // the dialog is saved.
            if (!m_featureSetting.Update2Task())
                return;
            base.SavetoTask();
        }
    }
}
