/*
 * Builds the options dialog in code and wires it to the OptionsPanel objects it is given. The
 * constructor lists each distinct category, has every page load its current settings, and selects
 * the first category; each change of selection then rebuilds the page area through ShowCategory.
 * Pages are shown either inline or, as pop-up candidates, behind a link that opens them in a modal
 * window. OK applies all pages, including ones never viewed, and Cancel applies none. Reset resets
 * every page and raises ResetToDefaultUserSettings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Core.UI;
using log4net;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// The options dialog: the categories of the option pages on the left, the pages of the chosen
    /// category on the right. A page that is a pop-up candidate shows as a link that opens it in a
    /// window of its own. Each page shows the current settings when the dialog opens; OK applies
    /// every page. "Reset" asks to go back to the default settings of the user.
    /// </summary>
    public class AppOptionForm : Form
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IList<OptionsPanel> m_Panels;
        private readonly ListBox m_CategoryList;
        private readonly FlowLayoutPanel m_PagePanel;

        /// <summary>
        /// Raised when the user asks to go back to the default settings.
        /// </summary>
        public event EventHandler ResetToDefaultUserSettings;

        public AppOptionForm(IList<OptionsPanel> panels)
        {
            m_Panels = panels;

            m_CategoryList = new ListBox { Dock = DockStyle.Left, Width = 180, IntegralHeight = false };
            // A null MenuText counts as the empty category, and the same mapping is used in
            // ShowCategory, so such pages still show.
            m_CategoryList.Items.AddRange(panels.Select(p => p.MenuText ?? string.Empty).Distinct().OrderBy(c => c).Cast<object>().ToArray());
            m_CategoryList.SelectedIndexChanged += (s, e) => ShowCategory((string)m_CategoryList.SelectedItem);

            m_PagePanel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };

            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
            okButton.Click += (s, e) => ApplyPages();
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var resetButton = new Button { Text = "Reset", AutoSize = true };
            resetButton.Click += ResetButtonClick;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            // RightToLeft flow puts Cancel at the far right, then OK, then Reset.
            buttons.Controls.AddRange(new Control[] { cancelButton, okButton, resetButton });

            // The page panel is added first so that its Fill docking takes only the space left by
            // the list and the buttons.
            Controls.Add(m_PagePanel);
            Controls.Add(m_CategoryList);
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(760, 520);
            MinimizeBox = false;
            ShowInTaskbar = false;

            // Every page loads its settings here, not only those of the first category. A failing
            // page is only logged, and the dialog still opens.
            foreach (var panel in m_Panels)
            {
                if (!panel.StartupInit())
                {
                    m_Log.WarnFormat("Options page {0} could not show its settings.", panel.GetType().Name);
                }
            }
            if (m_CategoryList.Items.Count > 0)
            {
                // This raises SelectedIndexChanged, which fills the page area with the first
                // category.
                m_CategoryList.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Opens the dialog on the given category.
        /// </summary>
        public void SetCategory(string category)
        {
            // An unknown category gives -1 and leaves the current selection as it is.
            int index = m_CategoryList.Items.IndexOf(category);
            if (index >= 0)
            {
                m_CategoryList.SelectedIndex = index;
            }
        }

        /// <summary>
        /// The category shown.
        /// </summary>
        public string Category => (string)m_CategoryList.SelectedItem;

        private void ShowCategory(string category)
        {
            m_PagePanel.SuspendLayout();
            // Clear removes the previous category's controls so that the same panel objects can be
            // added again later.
            m_PagePanel.Controls.Clear();
            foreach (var panel in m_Panels.Where(p => (p.MenuText ?? string.Empty) == category))
            {
                if (panel.PopUpCandidate)
                {
                    // Without a ProxyDescription, the link shows the page's header.
                    var link = new LinkLabel { Text = panel.ProxyDescription ?? panel.HeaderText, AutoSize = true };
                    link.LinkClicked += (s, e) => ShowPopUp(panel);
                    m_PagePanel.Controls.Add(link);
                }
                else
                {
                    m_PagePanel.Controls.Add(new Label { Text = panel.HeaderText, AutoSize = true, Font = new Font(Font, FontStyle.Bold) });
                    m_PagePanel.Controls.Add(panel);
                }
            }
            m_PagePanel.ResumeLayout();
        }

        private void ShowPopUp(OptionsPanel panel)
        {
            using (var popUp = new Form { Text = panel.HeaderText, ClientSize = panel.Size, MinimizeBox = false, ShowInTaskbar = false })
            {
                panel.Dock = DockStyle.Fill;
                // Nothing in the pop-up applies the page; its changes are applied with all the
                // others when the main dialog's OK is clicked.
                popUp.Controls.Add(panel);
                popUp.ShowDialog(this);
                // The panel is taken out before the using block disposes the pop-up, so the panel
                // is not disposed with it and can be shown again.
                popUp.Controls.Remove(panel);
            }
        }

        private void ApplyPages()
        {
            foreach (var panel in m_Panels)
            {
                // A page that fails is logged, but the remaining pages are still applied and the
                // dialog still closes with OK.
                if (!panel.UpdateAppSettings())
                {
                    m_Log.WarnFormat("Options page {0} could not apply its settings.", panel.GetType().Name);
                }
            }
        }

        private void ResetButtonClick(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "Go back to the default settings?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            foreach (var panel in m_Panels)
            {
                // The reset covers every page, not only the shown category, and the dialog stays
                // open afterwards.
                panel.Reset();
            }
            ResetToDefaultUserSettings?.Invoke(this, EventArgs.Empty);
        }
    }
}
