using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.Tools;

namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp
{
    /// <summary>
    /// Picks the cleanup methods to run, in order, from those a <see cref="MethodExecuterFactory"/>
    /// offers, and edits the parameters of the one selected.
    /// </summary>
    public class CleanupOptionsForm : Form, ICleanupParameterParentControl
    {
        private readonly FeatureQueryToolOptions m_featureQueryOptions;
        private readonly ListBox m_available = new ListBox { Dock = DockStyle.Fill };
        private readonly ListBox m_selected = new ListBox { Dock = DockStyle.Fill };
        private readonly Panel m_parameters = new Panel { Dock = DockStyle.Fill };
        private ICleanupParameterEditor m_editor;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="featureQueryOptions">The query options that pick the objects to clean.</param>
        /// <param name="factory">Offers the methods to choose from.</param>
        /// <param name="methods">The methods chosen so far, in the order they run; the list is not changed.</param>
        /// <param name="initialSelection">The chosen method to show first, or null.</param>
        public CleanupOptionsForm(FeatureQueryToolOptions featureQueryOptions, MethodExecuterFactory factory, List<MethodExecuter> methods, MethodExecuter initialSelection)
        {
            m_featureQueryOptions = featureQueryOptions;
            Text = Resources.CleanupProcess;
            StartPosition = FormStartPosition.CenterParent;
            Width = 640;
            Height = 420;

            foreach (CleanupMethodInfo info in factory.Methods)
            {
                m_available.Items.Add(info.MethodExecuter);
            }
            if (methods != null)
            {
                foreach (MethodExecuter method in methods)
                {
                    m_selected.Items.Add(method);
                }
            }

            Button add = new Button { Image = Resources.Add_16, Dock = DockStyle.Top };
            Button remove = new Button { Image = Resources.Minu_16, Dock = DockStyle.Top };
            add.Click += (sender, e) => AddMethod();
            remove.Click += (sender, e) => RemoveMethod();
            m_available.DoubleClick += (sender, e) => AddMethod();
            m_selected.SelectedIndexChanged += (sender, e) => EditSelectedMethod();

            Panel buttons = new Panel { Dock = DockStyle.Left, Width = 40 };
            buttons.Controls.Add(remove);
            buttons.Controls.Add(add);

            Panel lists = new Panel { Dock = DockStyle.Top, Height = 200 };
            lists.Controls.Add(m_selected);
            lists.Controls.Add(buttons);
            lists.Controls.Add(new Panel { Dock = DockStyle.Left, Width = 250, Controls = { m_available } });

            GroupBox parameters = new GroupBox { Text = Resources.MethodParameters, Dock = DockStyle.Fill };
            parameters.Controls.Add(m_parameters);

            Button ok = new Button { Text = Resources.OK, DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            Button cancel = new Button { Text = Resources.Cancel, DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            ok.Click += (sender, e) => m_editor?.UpdateToOption();
            Panel bottom = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            bottom.Controls.Add(ok);
            bottom.Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;

            Controls.Add(parameters);
            Controls.Add(new Label { Text = Resources.MethodList, Dock = DockStyle.Top });
            Controls.Add(lists);
            Controls.Add(bottom);

            if (initialSelection != null)
            {
                m_selected.SelectedItem = initialSelection;
            }
        }

        /// <inheritdoc />
        public FeatureQueryToolOptions ObjectToCleanup
        {
            get { return m_featureQueryOptions; }
        }

        /// <summary>
        /// Shows the editor of the selected method's parameters.
        /// </summary>
        public void ShowParameterEditor(Control parameterEditor)
        {
            m_parameters.Controls.Clear();
            parameterEditor.Dock = DockStyle.Fill;
            m_parameters.Controls.Add(parameterEditor);
        }

        /// <summary>
        /// The chosen methods in the order they run.
        /// </summary>
        public List<MethodExecuter> GetSelectedMethodList()
        {
            List<MethodExecuter> methods = new List<MethodExecuter>();
            foreach (MethodExecuter method in m_selected.Items)
            {
                methods.Add(method);
            }
            return methods;
        }

        /// <summary>
        /// Appends a new instance of the method picked in the offered list, with its own parameters.
        /// </summary>
        private void AddMethod()
        {
            MethodExecuter offered = m_available.SelectedItem as MethodExecuter;
            if (offered == null)
            {
                return;
            }
            MethodExecuter method = (MethodExecuter)Activator.CreateInstance(offered.GetType());
            m_selected.Items.Add(method);
            m_selected.SelectedItem = method;
        }

        private void RemoveMethod()
        {
            int index = m_selected.SelectedIndex;
            if (index < 0)
            {
                return;
            }
            if (m_editor != null)
            {
                m_editor.ParameterBeingRemoved();
                m_editor = null;
                m_parameters.Controls.Clear();
            }
            m_selected.Items.RemoveAt(index);
        }

        /// <summary>
        /// Keeps the edits of the method shown before, then shows the editor of the one now selected
        /// (none for a method without parameters).
        /// </summary>
        private void EditSelectedMethod()
        {
            m_editor?.UpdateToOption();
            m_parameters.Controls.Clear();
            MethodExecuter method = m_selected.SelectedItem as MethodExecuter;
            m_editor = method?.DetaultParameterEditor;
            m_editor?.Edit(method.Options, this);
        }
    }
}
