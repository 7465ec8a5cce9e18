using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Cyvovo.Novapoint.Core.Tools.Controls;

namespace Cyvovo.Novapoint.Core.Tools
{
    /// <summary>
    /// The priority page of a design task's settings: the order of the overlapping input tasks and/or
    /// feature instances, first priority on top, moved with Up and Down, and whether that order is used.
    /// UpdateToOptions writes it back to the <see cref="PriorityControlOptions"/>.
    /// </summary>
    public class PriorityControl : UserControl
    {
        /// <summary>
        /// Which orders the control shows.
        /// </summary>
        public enum PriorityUITableType
        {
            /// <summary>The order of the overlapping surfaces (feature instances).</summary>
            Surface,
            /// <summary>The order of the input tasks and of the overlapping surfaces.</summary>
            MultiTable
        }

        private readonly PriorityControlOptions m_Options;
        private readonly CheckBox m_TaskCheckBox;
        private readonly ListBox m_TaskList;
        private readonly CheckBox m_InstanceCheckBox;
        private readonly ListBox m_InstanceList;
        private readonly Control m_InstanceButtons;

        /// <summary>
        /// Creates the page on <paramref name="options"/>.
        /// </summary>
        /// <param name="options">The priority options shown and written back.</param>
        /// <param name="currentModel">The model the input comes from.</param>
        /// <param name="tableType">Which orders are shown.</param>
        /// <param name="enabled">True when the page can be edited at once.</param>
        public PriorityControl(PriorityControlOptions options, QuadriModel currentModel, PriorityUITableType tableType, bool enabled)
        {
            m_Options = options;
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1 };
            if (tableType == PriorityUITableType.MultiTable)
            {
                m_TaskCheckBox = new CheckBox { Text = "Use this order of the input tasks", AutoSize = true, Checked = options.RepriotizeFeatureListTask };
                m_TaskList = new ListBox { Dock = DockStyle.Fill };
                foreach (TaskDependency dependency in options.UserDefinedOrderForOverlappingTask ?? new List<TaskDependency>())
                    m_TaskList.Items.Add(new Entry(dependency, dependency.CurrentTask.Name));
                AddTable(layout, m_TaskCheckBox, m_TaskList);
            }
            m_InstanceCheckBox = new CheckBox { Text = "Use this order of the overlapping surfaces", AutoSize = true, Checked = options.RepriotizeFeatureListInstance };
            m_InstanceList = new ListBox { Dock = DockStyle.Fill };
            foreach (QuadriFeatureItem feature in options.UserDefinedOrderForOverlappingInstances ?? new List<QuadriFeatureItem>())
                m_InstanceList.Items.Add(new Entry(feature, feature.FeatureTypeName + " " + feature.FeatureId));
            m_InstanceButtons = AddTable(layout, m_InstanceCheckBox, m_InstanceList);
            Controls.Add(layout);
            Enabled = enabled;
        }

        /// <summary>
        /// Whether the order shown is used.
        /// </summary>
        public bool RepriotizeFeatureList
        {
            get { return m_InstanceCheckBox.Checked || (m_TaskCheckBox != null && m_TaskCheckBox.Checked); }
            set
            {
                m_InstanceCheckBox.Checked = value;
                if (m_TaskCheckBox != null)
                    m_TaskCheckBox.Checked = value;
            }
        }

        /// <summary>
        /// Whether the order of the overlapping surfaces is shown (a page of the input tasks' order only hides it).
        /// </summary>
        protected bool InstanceTableVisible
        {
            get { return m_InstanceList.Visible; }
            set { m_InstanceCheckBox.Visible = m_InstanceList.Visible = m_InstanceButtons.Visible = value; }
        }

        /// <summary>
        /// Writes the orders shown and their check marks to the options.
        /// </summary>
        public void UpdateToOptions()
        {
            if (m_TaskList != null)
            {
                m_Options.RepriotizeFeatureListTask = m_TaskCheckBox.Checked;
                var tasks = new List<TaskDependency>();
                foreach (Entry entry in m_TaskList.Items)
                    tasks.Add((TaskDependency)entry.Item);
                m_Options.UserDefinedOrderForOverlappingTask = tasks;
            }
            m_Options.RepriotizeFeatureListInstance = m_InstanceCheckBox.Checked;
            var instances = new List<QuadriFeatureItem>();
            foreach (Entry entry in m_InstanceList.Items)
                instances.Add((QuadriFeatureItem)entry.Item);
            m_Options.UserDefinedOrderForOverlappingInstances = instances;
        }

        /// <summary>
        /// Empties the orders shown and disables the page, until they are filled again (see
        /// <see cref="OrganizeByAccuracy"/>).
        /// </summary>
        public void ClearListAndDisableControl()
        {
            if (m_TaskList != null)
                m_TaskList.Items.Clear();
            m_InstanceList.Items.Clear();
            Enabled = false;
        }

        /// <summary>
        /// Fills the order of the overlapping surfaces from the options, the most accurate first, and enables
        /// the page. The accuracy taken is that of the quality the model keeps with a feature's curves
        /// (QuadriQualityAttributes.Accuracy, a smaller value being the more accurate); a feature without one
        /// comes after those with, and features of the same accuracy keep the order the options give.
        /// </summary>
        public void OrganizeByAccuracy()
        {
            var features = new List<QuadriFeatureItem>(m_Options.UserDefinedOrderForOverlappingInstances ?? new List<QuadriFeatureItem>());
            var ordered = features.OrderBy(feature => Accuracy(feature) ?? int.MaxValue);
            if (m_TaskList != null && m_TaskList.Items.Count == 0)
            {
                foreach (TaskDependency dependency in m_Options.UserDefinedOrderForOverlappingTask ?? new List<TaskDependency>())
                    m_TaskList.Items.Add(new Entry(dependency, dependency.CurrentTask.Name));
            }
            foreach (QuadriFeatureItem feature in ordered)
                m_InstanceList.Items.Add(new Entry(feature, feature.FeatureTypeName + " " + feature.FeatureId));
            Enabled = true;
        }

        private static int? Accuracy(QuadriFeatureItem feature)
        {
            int? accuracy = null;
            QuadriSpatialAttributeSet shapes = feature.SpatialAttributes;
            for (int i = 0; i < shapes.Count; i++)
            {
                QuadriCurveSet curves = (shapes.GetAttributeAt(i) as QuadriCurve3DAttribute)?.Curves ?? (shapes.GetAttributeAt(i) as QuadriCurve2DAttribute)?.Curves;
                for (int c = 0; curves != null && c < curves.Count; c++)
                {
                    int? value = curves.GetCurveAt(c).ShapeAttributes.QualityAttributes.Accuracy;
                    if (value != null && (accuracy == null || value < accuracy))
                        accuracy = value;
                }
            }
            return accuracy;
        }

        private static Control AddTable(TableLayoutPanel layout, CheckBox checkBox, ListBox list)
        {
            var up = new Button { Text = "Up", AutoSize = true };
            var down = new Button { Text = "Down", AutoSize = true };
            up.Click += (s, e) => Move(list, -1);
            down.Click += (s, e) => Move(list, 1);
            var buttons = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill };
            buttons.Controls.Add(up);
            buttons.Controls.Add(down);
            layout.Controls.Add(checkBox);
            layout.Controls.Add(list);
            layout.Controls.Add(buttons);
            return buttons;
        }

        private static void Move(ListBox list, int step)
        {
            int index = list.SelectedIndex;
            int target = index + step;
            if (index < 0 || target < 0 || target >= list.Items.Count)
                return;
            object item = list.Items[index];
            list.Items.RemoveAt(index);
            list.Items.Insert(target, item);
            list.SelectedIndex = target;
        }

        private class Entry
        {
            public Entry(object item, string text)
            {
                Item = item;
                Text = text;
            }

            public object Item { get; private set; }

            public string Text { get; private set; }

            public override string ToString()
            {
                return Text;
            }
        }
    }
}
