using System;
using System.Windows.Forms;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;

namespace Cyvovo.Novapoint.Forms
{
    /// <summary>
    /// The one search box of the program: the user gives an id, the object found for it in the model (by
    /// <see cref="FindObjectDelegate"/>) becomes the current selection.
    /// </summary>
    public class SimpleSearchDialog : Form
    {
        private static SimpleSearchDialog s_Instance;

        private readonly TextBox m_SearchTextBox = new TextBox { Width = 200 };
        private readonly Label m_ResultLabel = new Label { AutoSize = true };

        private SimpleSearchDialog()
        {
            Text = "Search for Id";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(8);

            var searchButton = new Button { Text = "Search" };
            searchButton.Click += (sender, e) => Search();
            var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Dock = DockStyle.Fill };
            layout.Controls.Add(m_SearchTextBox, 0, 0);
            layout.Controls.Add(searchButton, 1, 0);
            layout.Controls.Add(m_ResultLabel, 0, 1);
            layout.SetColumnSpan(m_ResultLabel, 2);
            Controls.Add(layout);
            AcceptButton = searchButton;
        }

        /// <summary>
        /// The search box (made when first asked for; closing it hides it).
        /// </summary>
        public static SimpleSearchDialog Instance
        {
            get
            {
                if (s_Instance == null || s_Instance.IsDisposed)
                {
                    s_Instance = new SimpleSearchDialog();
                }
                return s_Instance;
            }
        }

        /// <summary>
        /// The model searched in.
        /// </summary>
        public IModel Model { get; set; }

        /// <summary>
        /// Finds the object of an id in the model (null when there is none).
        /// </summary>
        public Func<string, IObjectBase> FindObjectDelegate { get; set; }

        /// <summary>
        /// Selects the object found for the id in the search box, or tells that none was found.
        /// </summary>
        public void Search()
        {
            string searchTerm = m_SearchTextBox.Text.Trim();
            IObjectBase found = FindObjectDelegate == null ? null : FindObjectDelegate(searchTerm);
            if (found == null)
            {
                m_ResultLabel.Text = string.Format("Nothing has the id '{0}'.", searchTerm);
                return;
            }

            m_ResultLabel.Text = found.ToString();
            SelectManager.Instance.ItemChosen(new SelectedItemBase(found), ItemCombinationMethod.Replace);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The box is kept for the next search: the user's closing hides it.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
