/*
 * Lists every extension known to the extension manager in a checkable grid and lets the user
 * switch each one on or off. Load fills a name-keyed dictionary and adds one row per extension,
 * with the check mirroring IsActive. The check handler maps a row back to its extension through
 * that dictionary, using the row's name cell. Extension state is saved when an extension is
 * unchecked and again whenever the form closes.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.Forms
{
    public partial class ExtensionManagerForm : Form
    {
        /// <summary>
        /// Keyed by extension name, so the check handler can find the extension behind a row from
        /// its name cell alone.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, ExtensionBase> m_LoadedExtentions = new System.Collections.Generic.Dictionary<string, ExtensionBase>();		

        #region Constructor, Load, Save

        public ExtensionManagerForm()
        {
            InitializeComponent();
        }

        private void ExtensionManagerForm_Load(object sender, EventArgs e)
        {
			foreach (ExtensionBase ext in ExtensionManager.Instance.Extensions)
			{
			
				try
				{
					// Added before the row is built, so a duplicate or null name throws here, gets
					// logged, and leaves that extension without a row.
					m_LoadedExtentions.Add(ext.Name, ext);
					Divelements.SandGrid.GridRow row = new Divelements.SandGrid.GridRow();
					row.Checked = ext.IsActive;
					// The second cell stays empty for the hidden Id column.
					row.Cells.AddRange(new[] { new Divelements.SandGrid.GridCell(ext.Name), new Divelements.SandGrid.GridCell() });
					sandGrid1.Rows.Add(row);
				}
				catch (Exception ex)
				{					
					m_Log.Error(String.Format("Failed to add extension {0}. {1}", ext.Name, ex.Message), ex);
				}
			}
        }

        #endregion

        #region Grid listeners

        private void sandGrid1_AfterCheck(object sender, Divelements.SandGrid.GridRowCheckEventArgs e)
        {
	      ExtensionBase selected = GetSelectedExtension(e);

            if (selected != null)
            {
                if (e.Row.Checked)
                {
                    // An extension that is not yet loaded gets its configuration loaded before it
                    // is activated.
                    if (!selected.IsLoaded)
                    {
                        ExtensionManager.Instance.LoadExtensionConfiguration(selected);
                    }
                    ExtensionManager.Instance.Activate(selected);
                }
                else
                {
                    ExtensionManager.Instance.Deactivate(selected);
                    // Deactivating shows a restart notice and then saves right away, on top of the
                    // save done when the form closes.
                    VnMessageBox.Show(Resources.ExtensionManagerForm_RestartMessage, Resources.ExtensionManagerForm_RestartTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    ExtensionManager.Instance.SaveLoadedExtensions();
                }
            }
        }

        private ExtensionBase GetSelectedExtension(Divelements.SandGrid.GridRowCheckEventArgs e)
        {
            // A name cell that is not a string, or a name missing from the dictionary, yields
            // null, and the check change is ignored.
            var extName = e.Row.GetCellValue(gridColumnName) as string;
            ExtensionBase returnValue = null;
            if (extName != null)
                if (m_LoadedExtentions.ContainsKey(extName))
                    returnValue = m_LoadedExtentions[extName];
            return returnValue;
        }

        private void sandGrid1_BeforeCheck(object sender, Divelements.SandGrid.GridRowCheckEventArgs e)
        {
        }
        #endregion


        private void CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ExtensionManagerForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            ExtensionManager.Instance.SaveLoadedExtensions();
        }

        #region Help

        /// <summary>
        /// The form's full type name serves as its help identifier.
        /// </summary>
        public string ContextHelpID
        {
            get { return GetType().FullName; }
        }

        protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling stops the standard help-cursor mode, and HelpUtility handles the request
            // instead.
            e.Cancel = true;

            base.OnHelpButtonClicked(e);
            HelpUtility.ProcessHelpRequest(this);
        }

        #endregion

        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);


	}
}
