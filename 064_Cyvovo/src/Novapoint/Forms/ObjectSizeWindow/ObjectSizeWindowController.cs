using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Beldalio.Forms.ObjectSizeWindow;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Forms.ObjectSizeWindow
{
    /// <summary>
    /// Controller of the object size window of a model: it fills the window with the modified or
    /// all objects of the model and their sizes, filters them by the text the user applies, shows
    /// the size and count of the selected rows and, when asked, selects their objects in the
    /// application.
    /// </summary>
    public class ObjectSizeWindowController
    {
        private readonly QuadriModel m_Model;
        private readonly ObjectSizeWindow m_View;

        /// <summary>Item1 is the total size of the list in Item2.</summary>
        private (ulong, List<IObjectSizeItem>) m_ActiveItems;
        private (ulong, List<IObjectSizeItem>)? m_AllItems;
        private (ulong, List<IObjectSizeItem>)? m_ModifiedItems;

        /// <param name="model">The model whose objects the window lists.</param>
        public ObjectSizeWindowController(QuadriModel model)
        {
            m_Model = model;
            m_View = new ObjectSizeWindow();
            m_View.ItemViewModeChanged += View_ItemViewModeChanged;
            m_View.SelectionChanged += View_SelectionChanged;
            m_View.EnteredFilterChanged += View_EnteredFilterChanged;
            m_View.ApplyFilter += View_ApplyFilter;
        }

        /// <summary>
        /// Gets or sets whether selecting rows selects their objects in the application.
        /// </summary>
        public bool UpdateApplicationSelection { get; set; }

        /// <summary>
        /// Shows the window as a modal dialog of the owner, first with the modified objects (the
        /// mode the window opens in).
        /// </summary>
        public void Show(IWin32Window owner)
        {
            ActivateItems(m_View.ObjectViewMode == ObjectViewMode.ShowModifiedOnly ? GetModifiedItems() : GetAllItems());
            m_View.ShowDialog(owner);
        }

        private void View_ItemViewModeChanged(object sender, EventArgs e)
        {
            ActivateItems(m_View.ObjectViewMode == ObjectViewMode.ShowModifiedOnly ? GetModifiedItems() : GetAllItems());
        }

        private void View_SelectionChanged(object sender, EventArgs e)
        {
            List<IObjectSizeItem> items = m_View.SelectedItems;
            ulong size = 0;
            foreach (IObjectSizeItem item in items)
            {
                size += item.Size.Value;
            }

            m_View.SetSizeStatus(size, m_ActiveItems.Item1);
            m_View.SetCountStatus(items.Count, m_ActiveItems.Item2?.Count ?? 0);

            if (UpdateApplicationSelection)
            {
                var selection = new SelectionSet();
                foreach (IObjectSizeItem item in items)
                {
                    if (item.Object != null)
                    {
                        selection.Add(item.Object);
                    }
                }
                SelectManager.Instance.MultipleItemsChosen(selection, ItemCombinationMethod.Replace);
            }
        }

        /// <summary>
        /// The filter button applies the entered text while it differs from the applied filter;
        /// once applied, it clears the filter.
        /// </summary>
        private void View_EnteredFilterChanged(object sender, EventArgs e)
        {
            bool changed = (m_View.EnteredFilter ?? string.Empty) != (m_View.AppliedFilter ?? string.Empty);
            m_View.SetFilterButtonMode(changed ? FilterButtonMode.Apply : FilterButtonMode.Clear, changed || !string.IsNullOrEmpty(m_View.AppliedFilter));
        }

        private void View_ApplyFilter(object sender, EventArgs e)
        {
            if (m_View.FilterButtonMode == FilterButtonMode.Apply)
            {
                m_View.AppliedFilter = m_View.EnteredFilter;
            }
            else
            {
                m_View.AppliedFilter = string.Empty;
                m_View.EnteredFilter = string.Empty;
            }
            View_EnteredFilterChanged(sender, e);
            View_SelectionChanged(sender, e);
        }

        private void ActivateItems((ulong, List<IObjectSizeItem>) items)
        {
            m_ActiveItems = items;
            m_View.Items = items.Item2;
            m_View.SetSizeStatus(0, items.Item1);
            m_View.SetCountStatus(0, items.Item2?.Count ?? 0);
        }

        /// <summary>The model's new, changed and deleted objects; read once.</summary>
        private (ulong, List<IObjectSizeItem>) GetModifiedItems()
        {
            if (m_ModifiedItems == null)
            {
                Cursor current = Cursor.Current;
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    m_ModifiedItems = ObjectSizeUtilities.GetModifiedItems(m_Model, null);
                }
                finally
                {
                    Cursor.Current = current;
                }
            }
            return m_ModifiedItems.Value;
        }

        /// <summary>All the model's objects; read once.</summary>
        private (ulong, List<IObjectSizeItem>) GetAllItems()
        {
            if (m_AllItems == null)
            {
                Cursor current = Cursor.Current;
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    m_AllItems = ObjectSizeUtilities.GetAllItems(m_Model);
                }
                finally
                {
                    Cursor.Current = current;
                }
            }
            return m_AllItems.Value;
        }
    }
}
