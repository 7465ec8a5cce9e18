using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// Chooses the conversion rules of a conversion, in the order they are applied: the rules
    /// available for its formats on the left, the chosen ones on the right. Shown modeless by a
    /// tool's options control (its creator), every change is reported as it is made
    /// (<see cref="OnRulesChanged"/>); shown as a dialog, the choice is read when it closes.
    /// </summary>
    public class ConversionFilesForm : Form
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>The open forms, by the control that opened them.</summary>
        private static readonly Dictionary<RibbonToolOptionsControl, ConversionFilesForm> s_FormsByCreator = new Dictionary<RibbonToolOptionsControl, ConversionFilesForm>();

        private readonly List<string> m_InitialRules;
        private readonly ListBox m_Available = new ListBox { Dock = DockStyle.Fill, DisplayMember = nameof(ConversionFileInfo.Name) };
        private readonly ListBox m_Selected = new ListBox { Dock = DockStyle.Fill, DisplayMember = nameof(ConversionFileInfo.Name) };
        private readonly TextBox m_Description = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true };
        private RibbonToolOptionsControl m_Creator;

        public ConversionFilesForm(ConvertModelToolOptions options, List<ConversionFileInfo> selectedConversionRules)
        {
            Text = "Conversion rules";
            StartPosition = FormStartPosition.CenterParent;
            Width = 720;
            Height = 460;
            m_InitialRules = selectedConversionRules.Select(r => r.FullFilename).ToList();

            var available = options.AvailableConversionFiles.ToList();
            if (available.Count == 0)
            {
                string format = options.SourceFormat;
                string version = options.SourceVersion;
                if (string.Equals(format, "QuadriG1", StringComparison.OrdinalIgnoreCase))
                {
                    TemporarySolutionForSettingTmgFormatAndVersion(ref format, ref version);
                }
                var filter = new ConversionFileFilter(format, options.DestinationFormat, version, options.DestinationVersion, ConversionFileFilter.ConversionRuleCategoryEnum.Generic);
                available = NovapointConfiguration.GetConversionFiles(filter, false);
            }
            m_Log.DebugFormat("{0} conversion rule(s) available from {1} to {2}", available.Count, options.SourceFormat, options.DestinationFormat);

            foreach (var rule in ConversionFileInfo.GetConversionFileInfo(available.Where(f => !m_InitialRules.Contains(f, StringComparer.OrdinalIgnoreCase))))
            {
                m_Available.Items.Add(rule);
            }
            foreach (var rule in selectedConversionRules)
            {
                m_Selected.Items.Add(rule);
            }

            m_Available.SelectedIndexChanged += (s, e) => ShowDescription(m_Available);
            m_Selected.SelectedIndexChanged += (s, e) => ShowDescription(m_Selected);
            m_Available.DoubleClick += (s, e) => Move(m_Available, m_Selected);
            m_Selected.DoubleClick += (s, e) => Move(m_Selected, m_Available);

            var add = new Button { Text = ">", Width = 40 };
            add.Click += (s, e) => Move(m_Available, m_Selected);
            var remove = new Button { Text = "<", Width = 40 };
            remove.Click += (s, e) => Move(m_Selected, m_Available);
            var up = new Button { Text = "Up", Width = 40 };
            up.Click += (s, e) => MoveSelected(-1);
            var down = new Button { Text = "Down", Width = 40 };
            down.Click += (s, e) => MoveSelected(1);
            var moves = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoSize = true };
            moves.Controls.AddRange(new Control[] { add, remove, up, down });

            var ok = new Button { Text = "OK", AutoSize = true };
            ok.Click += (s, e) =>
            {
                IsOKButtonClicked = true;
                DialogResult = DialogResult.OK;
                Close();
            };
            var cancel = new Button { Text = "Cancel", AutoSize = true, DialogResult = DialogResult.Cancel };
            cancel.Click += (s, e) => Close();
            AcceptButton = ok;
            CancelButton = cancel;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 4 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 70));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 30));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.Controls.Add(new Label { Text = "Available rules", AutoSize = true }, 0, 0);
            layout.Controls.Add(new Label { Text = "Selected rules, in the order they are applied", AutoSize = true }, 2, 0);
            layout.Controls.Add(m_Available, 0, 1);
            layout.Controls.Add(moves, 1, 1);
            layout.Controls.Add(m_Selected, 2, 1);
            layout.Controls.Add(m_Description, 0, 2);
            layout.SetColumnSpan(m_Description, 3);
            layout.Controls.Add(buttons, 0, 3);
            layout.SetColumnSpan(buttons, 3);
            Controls.Add(layout);

            FormClosed += (s, e) =>
            {
                if (m_Creator != null)
                {
                    s_FormsByCreator.Remove(m_Creator);
                }
            };
        }

        /// <summary>Raised on every change of the chosen rules while the form is modeless.</summary>
        public event EventHandler OnRulesChanged;

        /// <summary>True when the form is shown modeless and reports its changes as they are made.</summary>
        public bool ModelessMode { get; set; }

        /// <summary>True when the form was closed with OK.</summary>
        public bool IsOKButtonClicked { get; private set; }

        /// <summary>True when the form was closed by its creator (<see cref="CloseFormCreatedBy"/>), not by the user.</summary>
        public bool IsClosingProgammly { get; private set; }

        /// <summary>The chosen rules, in the order they are applied.</summary>
        public List<ConversionFileInfo> SelectedConversionRules
        {
            get => m_Selected.Items.Cast<ConversionFileInfo>().ToList();
            set
            {
                m_Selected.Items.Clear();
                foreach (var rule in value)
                {
                    m_Selected.Items.Add(rule);
                }
            }
        }

        /// <summary>True when the chosen rules, or their order, differ from those the form was opened with.</summary>
        public bool RulesChanged =>
            !SelectedConversionRules.Select(r => r.FullFilename).SequenceEqual(m_InitialRules, StringComparer.OrdinalIgnoreCase);

        /// <summary>Records the control that opened the form, which closes it when its tool is done.</summary>
        public void SetCreator(RibbonToolOptionsControl creator)
        {
            m_Creator = creator;
            s_FormsByCreator[creator] = this;
        }

        /// <summary>The form the control opened that is still open; null when there is none.</summary>
        public static ConversionFilesForm GetCurrentShowingForm(RibbonToolOptionsControl creator)
        {
            return s_FormsByCreator.TryGetValue(creator, out var form) ? form : null;
        }

        /// <summary>Closes the form the control opened, if it is open.</summary>
        public static void CloseFormCreatedBy(RibbonToolOptionsControl creator)
        {
            var form = GetCurrentShowingForm(creator);
            if (form != null)
            {
                form.IsClosingProgammly = true;
                form.Close();
            }
        }

        /// <summary>
        /// A TMG file is read in the QuadriG1 format: its rules are written for that format, whatever
        /// version the file tells, so the version is not used to choose them.
        /// </summary>
        public static void TemporarySolutionForSettingTmgFormatAndVersion(ref string format, ref string version)
        {
            format = "QuadriG1";
            version = string.Empty;
        }

        private void ShowDescription(ListBox list)
        {
            m_Description.Text = (list.SelectedItem as ConversionFileInfo)?.Description ?? string.Empty;
        }

        private void Move(ListBox from, ListBox to)
        {
            if (from.SelectedItem is ConversionFileInfo rule)
            {
                from.Items.Remove(rule);
                to.SelectedIndex = to.Items.Add(rule);
                RaiseRulesChanged();
            }
        }

        private void MoveSelected(int step)
        {
            int index = m_Selected.SelectedIndex;
            int target = index + step;
            if (index < 0 || target < 0 || target >= m_Selected.Items.Count)
            {
                return;
            }

            var rule = m_Selected.Items[index];
            m_Selected.Items.RemoveAt(index);
            m_Selected.Items.Insert(target, rule);
            m_Selected.SelectedIndex = target;
            RaiseRulesChanged();
        }

        private void RaiseRulesChanged()
        {
            if (ModelessMode)
            {
                OnRulesChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
