/*
 * Shows the feature editor filling the whole view and keeps it in step with the application.
 * Changes of the current selection, objects added, updated or removed in the data manager, and
 * changes of the active tool are passed on to the editor. The five handlers are subscribed in the
 * constructor and removed in OnClose, so a closed view stops reacting. The view's text follows the
 * editor's title after each selection change.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.PropertyEditor.FeatureEditor;

namespace Cyvovo.Beldalio.Core.UI.PropertyEditor
{
    /// <summary>
    /// The property editor view: the feature editor (a banded grid of the features and their attribute values),
    /// which follows the selection and the model's changes.
    /// </summary>
    public class PropertyEditorView : UiViewBase
    {
        private readonly FeatureEditorControl m_editor;

        /// <summary>
        /// The other constructors chain to this one, so each view subscribes its handlers exactly
        /// once. A text given to them replaces the editor's title set here.
        /// </summary>
        public PropertyEditorView()
        {
            m_editor = new FeatureEditorControl(this);
            m_editor.Dock = DockStyle.Fill;
            Controls.Add(m_editor);
            SelectManager.Instance.CurrentSelectionChanged += OnCurrentSelectionChanged;
            ApplicationBase.DataManager.ObjectsUpdated += OnObjectsUpdated;
            ApplicationBase.DataManager.ObjectsAdded += OnObjectsAdded;
            ApplicationBase.DataManager.ObjectsRemoved += OnObjectsRemoved;
            ApplicationBase.Instance.ToolManager.ActiveToolChanged += OnActiveToolChanged;
            Text = m_editor.Title;
        }

        public PropertyEditorView(string text) : this()
        {
            Text = text;
        }

        public PropertyEditorView(string text, string id) : this(text)
        {
            ID = id;
        }

        /// <summary>
        /// The editor the view shows.
        /// </summary>
        public IPropertyEditor Editor
        {
            get { return m_editor; }
        }

        /// <summary>
        /// The selection the editor shows the features of.
        /// </summary>
        public QuadriSelection CurrentSelection
        {
            get { return m_editor.Selection; }
        }

        protected override void OnClose()
        {
            // The managers hold delegates to this view; removing them here stops calls into the
            // editor of a closed view.
            SelectManager.Instance.CurrentSelectionChanged -= OnCurrentSelectionChanged;
            ApplicationBase.DataManager.ObjectsUpdated -= OnObjectsUpdated;
            ApplicationBase.DataManager.ObjectsAdded -= OnObjectsAdded;
            ApplicationBase.DataManager.ObjectsRemoved -= OnObjectsRemoved;
            ApplicationBase.Instance.ToolManager.ActiveToolChanged -= OnActiveToolChanged;
            base.OnClose();
        }

        private void OnCurrentSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A locked selection, or one the editor chose itself, is not pushed back into it; the
            // title is refreshed either way.
            if (!m_editor.IsLockSelection && !m_editor.ObjIsSelectedByThisControl)
                m_editor.CurrentSelectionChanged(sender, e);
            Text = m_editor.Title;
        }

        private void OnObjectsUpdated(object sender, ObjectModelEventArgs e)
        {
            ReloadFor(e, ReloadReason.ObjectModified);
        }

        private void OnObjectsAdded(object sender, ObjectModelEventArgs e)
        {
            ReloadFor(e, ReloadReason.ObjectAdded);
        }

        private void OnObjectsRemoved(object sender, ObjectModelEventArgs e)
        {
            ReloadFor(e, ReloadReason.ObjectRemoved);
        }

        /// <summary>
        /// Changes of features made elsewhere than in the editor reload it.
        /// </summary>
        private void ReloadFor(ObjectModelEventArgs e, ReloadReason reason)
        {
            // Changes the editor made itself, and events that carry no feature at all, leave the
            // grid as it is, so the editor does not reload on its own edits.
            if (!m_editor.ObjModifiedByThisEditor && e.ObjectCollection.Any(obj => obj is QuadriFeatureItem))
                m_editor.Reload(reason);
        }

        private void OnActiveToolChanged(object sender, EventArgs e)
        {
            m_editor.ActiveToolChanged();
        }
    }
}
