using System;
using System.Windows.Forms;
using Cyvovo.Core.Collections;

namespace Cyvovo.Core.UI.Forms
{
    /// <summary>
    /// The windows or the views of a window manager. A form in the collection tells the manager
    /// when it is activated, and leaves the collection when it is closed. Clear removes the forms
    /// one by one, so listeners are told of each.
    /// </summary>
    public class ObservableFormCollection<T> : ObservableCollection<T> where T : UiFormBase
    {
        private readonly UiWindowManager m_Manager;
        private readonly bool m_IsViewCollection;

        /// <param name="manager">The window manager the forms tell of their activation.</param>
        /// <param name="isViewCollection">True for the views, false for the windows.</param>
        public ObservableFormCollection(UiWindowManager manager, bool isViewCollection)
        {
            m_Manager = manager;
            m_IsViewCollection = isViewCollection;
        }

        protected override void OnChanged(ObservableCollectionEventArgs<T> args)
        {
            switch (args.ChangeType)
            {
                case CollectionChangeType.Add:
                    Attach(args.ChangedItem);
                    break;
                case CollectionChangeType.Remove:
                    Detach(args.ChangedItem);
                    break;
                case CollectionChangeType.Replace:
                    Detach(args.ChangedItem);
                    Attach(args.ReplacedWith);
                    break;
            }
            base.OnChanged(args);
        }

        protected override void ClearItems()
        {
            while (Count > 0)
            {
                RemoveAt(Count - 1);
            }
        }

        private void Attach(T form)
        {
            if (form == null)
            {
                return;
            }
            form.Activated += Form_Activated;
            form.Enter += Form_Activated;
            form.FormClosed += Form_FormClosed;
        }

        private void Detach(T form)
        {
            if (form == null)
            {
                return;
            }
            form.Activated -= Form_Activated;
            form.Enter -= Form_Activated;
            form.FormClosed -= Form_FormClosed;
            if (m_Manager != null && m_Manager.IsActiveForm(form))
            {
                Activate(null);
            }
        }

        private void Form_Activated(object sender, EventArgs e)
        {
            Activate(sender as UiFormBase);
        }

        private void Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            var form = sender as T;
            if (form != null)
            {
                Remove(form);
            }
        }

        private void Activate(UiFormBase form)
        {
            if (m_Manager == null)
            {
                return;
            }
            if (m_IsViewCollection)
            {
                m_Manager.ActivateView(form as UiViewBase);
            }
            else
            {
                m_Manager.ActivateWindow(form as UiWindowBase);
            }
        }
    }
}
