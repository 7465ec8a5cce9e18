/*
 * Shows a task settings dialog with one page for editing the attribute format of a
 * PresentAsDwgOptions layer table. The constructor builds an AttributeFormatControl from the
 * options' custom layer table and the model, adds one button with its page, and opens that page.
 * SavetoTask lets the control save first, and only after that succeeds does it run the base save
 * and report OK.
 */
using System.Windows.Forms;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.PresentAs.ResourceFiles;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    using Novapoint = Cyvovo.Novapoint;
    public class AttributeEditor : TaskSettingDialogBase
    {
        #region Declaration

        protected AttributeFormatControl m_attrFormatCtrl;

        #endregion

        #region Constructors and destructors

        public AttributeEditor(PresentAsDwgOptions option, Novapoint.Core.QuadriModel model)
        {
            // The layer table is cast directly, so a table of any other type throws
            // InvalidCastException here.
            m_attrFormatCtrl = new AttributeFormatControl(
                (CustomLayerTableByFeature)option.CustomLayerTable,
                model);
            m_attrFormatCtrl.Dock = DockStyle.Fill;
            var btn = new TaskSettingButton(Cyvovo.Novapoint.Core.PresentAs.ResourceFiles.RibbonResources.AttributeSchemaNameBtn);
            TaskSettingButtons.Add(btn);
            TaskSettingPages.Add(
                this.CreatePage(
                btn,
                Cyvovo.Novapoint.Core.PresentAs.ResourceFiles.RibbonResources.AttributeSchemaNameHeading,
                m_attrFormatCtrl));
            SwitchToPage(0);
        }

        #endregion

        #region Public

        public override void SavetoTask()
        {
            // On a false result the user is warned and the method returns before the base save,
            // leaving DialogResult unchanged.
            if (!m_attrFormatCtrl.SaveToTask())
            {
                VnMessageBox.Show(Cyvovo.Novapoint.Core.PresentAs.ResourceFiles.RibbonResources.AttributeFormatIsEmpty);
                return;
            }

            base.SavetoTask();
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        #endregion
    }
}
