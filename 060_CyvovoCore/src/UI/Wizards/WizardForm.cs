/*
 * Runs a wizard's pages one at a time in a modal form. OnLoad opens the first page. Back, Next and
 * Finish move through the pages, and each move closes the old page before opening the new one. The
 * page index is the shared state: CurrentPage and UpdateButtons both derive from it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Core.Templates;
using Cyvovo.Core.UI.Wizards.Controls;

namespace Cyvovo.Core.UI.Wizards
{
    /// <summary>
    /// Runs a wizard: shows its pages one at a time with Back, Next, Finish and Cancel. A page is
    /// told when it opens and closes, and Next and Finish go on only while the page is valid.
    /// Finish closes the form with OK, Cancel with Cancel.
    /// </summary>
    public class WizardForm : Form
    {
        private readonly Panel m_PagePanel;
        private readonly Label m_SummaryLabel;
        private readonly Button m_BackButton;
        private readonly Button m_NextButton;
        private readonly Button m_FinishButton;
        /// <summary>
        /// -1 until OnLoad shows the first page, so no page counts as current before then.
        /// </summary>
        private int m_PageIndex = -1;

        public WizardForm()
        {
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(560, 420);
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            m_PagePanel = new Panel { Dock = DockStyle.Fill };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40, Padding = new Padding(6) };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            m_FinishButton = new Button { Text = "Finish" };
            m_NextButton = new Button { Text = "Next >" };
            m_BackButton = new Button { Text = "< Back" };
            // The panel lays out right to left, so the buttons added in this order show as Back,
            // Next, Finish, Cancel.
            buttons.Controls.AddRange(new Control[] { cancelButton, m_FinishButton, m_NextButton, m_BackButton });
            m_SummaryLabel = new Label { Dock = DockStyle.Top, Height = 32, Font = new Font(Font.FontFamily, 11F), TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(6, 0, 0, 0) };
            // The filling panel is added before the top and bottom ones so that it gets only the
            // space they leave.
            Controls.Add(m_PagePanel);
            Controls.Add(m_SummaryLabel);
            Controls.Add(buttons);
            CancelButton = cancelButton;

            // Going back does not check the current page's validity. ShowPage still closes that
            // page first.
            m_BackButton.Click += (sender, e) => ShowPage(m_PageIndex - 1);
            m_NextButton.Click += (sender, e) =>
            {
                if (CurrentPage == null || CurrentPage.IsValid())
                {
                    ShowPage(m_PageIndex + 1);
                }
            };
            m_FinishButton.Click += (sender, e) =>
            {
                if (CurrentPage == null || CurrentPage.IsValid())
                {
                    // The last page is closed so it stores its entries before the form ends.
                    // Setting DialogResult then closes the modal form with OK.
                    CurrentPage?.PageClosing();
                    DialogResult = DialogResult.OK;
                }
            };
        }

        /// <summary>
        /// The wizard whose pages are shown.
        /// </summary>
        public Wizard Wizard { get; set; }

        /// <summary>
        /// The data containers of the template the wizard is run for; the pages edit their data.
        /// </summary>
        public DataContainerCollection DataContainers { get; set; }

        private WizardPageControl CurrentPage
        {
            // Null when there is no wizard or the index is outside the pages, e.g. before the
            // first page is shown.
            get { return Wizard != null && m_PageIndex >= 0 && m_PageIndex < Wizard.Pages.Count ? Wizard.Pages[m_PageIndex] : null; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Text = Wizard?.Name ?? string.Empty;
            ShowPage(0);
        }

        private void ShowPage(int index)
        {
            int count = Wizard?.Pages.Count ?? 0;
            // An index out of range changes no page and only refreshes the buttons. With no pages,
            // the load call lands here and leaves just Finish enabled.
            if (index < 0 || index >= count)
            {
                UpdateButtons(count);
                return;
            }
            WizardPageControl current = CurrentPage;
            if (current != null)
            {
                current.PageClosing();
                m_PagePanel.Controls.Remove(current);
            }
            m_PageIndex = index;
            WizardPageControl page = Wizard.Pages[index];
            // Set before PageOpening so the page can find its data while opening.
            page.DataContainers = DataContainers;
            page.Dock = DockStyle.Fill;
            page.PageOpening();
            m_SummaryLabel.Text = page.SummaryText ?? string.Empty;
            m_PagePanel.Controls.Add(page);
            UpdateButtons(count);
        }

        private void UpdateButtons(int count)
        {
            // Example with three pages: on page 0 only Next is enabled, on page 1 Back and Next
            // are enabled, and on page 2 Back and Finish are enabled. With one page, only Finish
            // is enabled.
            m_BackButton.Enabled = m_PageIndex > 0;
            m_NextButton.Enabled = m_PageIndex < count - 1;
            m_FinishButton.Enabled = count == 0 || m_PageIndex == count - 1;
        }
    }
}
