/*
 * Builds an ObjectSizeWindow, fills it with size items and keeps its size and count status lines
 * in step with the chosen view mode and the user's selection. Each item list comes as a tuple of
 * total size and items, fetched from ObjectSizeUtilities under a wait cursor and cached in a
 * field, so switching modes back and forth reuses the earlier result. Show activates the modified
 * list the first time, then opens the modal dialog. The two view event handlers either swap the
 * active list or recompute the selected total against it.
 */
using System;
using System.Windows.Forms;
using QuadriBIMClientAPI.Model;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// Controller for the Object Size window. Responsible for getting items to
    /// display and updating the view according to filtering and selections.
    /// </summary>
    public class ObjectSizeWindowController
    {
        readonly QuadriModel m_Model;
        readonly ItemsToShare m_ItemsToShare;
        readonly ObjectSizeWindow m_View;
        /// <summary>
        /// The list now shown: Item1 is the total size used as the denominator of the size status,
        /// and Item2 holds the items whose count is the count denominator. It stays null until the
        /// first activation.
        /// </summary>
        Tuple<ulong, System.Collections.Generic.List<IObjectSizeItem>> m_ActiveItems;
        /// <summary>
        /// Cache for the full item list, filled on the first switch away from modified mode.
        /// </summary>
        Tuple<ulong, System.Collections.Generic.List<IObjectSizeItem>> m_AllItems;
        /// <summary>
        /// Cache for the modified item list, filled by the first Show or mode switch.
        /// </summary>
        Tuple<ulong, System.Collections.Generic.List<IObjectSizeItem>> m_ModifiedItems;

        /// <summary>
        /// Creates a new instance of the ObjectSizeWindowController class.
        /// </summary>
        /// <param name="model">The QuadriModel for which to show the dialog.</param>
        /// <param name="itemsToShare">The ItemsToShare used for the control.</param>
        public ObjectSizeWindowController(QuadriModel model, ItemsToShare itemsToShare)
        {
            m_Model = model;
            m_ItemsToShare = itemsToShare;
            m_View = new ObjectSizeWindow();
            m_View.ItemViewModeChanged += View_ItemViewModeChanged;
            m_View.SelectionChanged += View_SelectionChanged;
        }

        /// <summary>
        /// Shows the object size window as a modal dialog with
        /// the specified owner.
        /// </summary>
        /// <param name="owner">
        /// The owning window that will own this dialog when
        /// it is shown.
        /// </param>
        public void Show(IWin32Window owner)
        {
            // Only the first Show picks the modified list; later calls keep whichever list the
            // view mode last activated.
            if (m_ActiveItems == null)
            {
                ActivateItems(GetModifiedItems());
            }

            m_View.ShowDialog(owner);
        }

        void View_ItemViewModeChanged(object sender, EventArgs e)
        {
            // Modified mode shows the modified items, and any other mode shows every item.
            if (m_View.ObjectViewMode == ObjectViewMode.Modified)
            {
                ActivateItems(GetModifiedItems());
            }
            else
            {
                ActivateItems(GetAllItems());
            }
        }

        void View_SelectionChanged(object sender, EventArgs e)
        {
            var items = m_View.SelectedItems;
            // Sum of the selected sizes; selecting items of 100 and 250 bytes gives 350, shown
            // against the active total.
            ulong size = 0;

            if (items.Count > 0)
            {
                foreach (var item in items)
                {
                    size += item.Size.Value;
                }
            }

            // Relies on m_ActiveItems having been set by Show before the dialog can raise
            // selection events.
            m_View.SetSizeStatus(size, m_ActiveItems.Item1);
            m_View.SetCountStatus(items.Count, m_ActiveItems.Item2.Count);
        }

        void ActivateItems(Tuple<ulong, System.Collections.Generic.List<IObjectSizeItem>> items)
        {
            m_ActiveItems = items;
            m_View.Items = m_ActiveItems.Item2;
            m_View.SetSizeStatus(0, m_ActiveItems.Item1);
            // A null item list still shows the total size, but reports a count of zero of zero.
            if (m_ActiveItems.Item2 != null)
            {
                m_View.SetCountStatus(0, m_ActiveItems.Item2.Count);
            }
            else
            {
                m_View.SetCountStatus(0, 0);
            }
        }

        Tuple<ulong, System.Collections.Generic.List<IObjectSizeItem>> GetModifiedItems()
        {
            if (m_ModifiedItems == null)
            {
                // The previous cursor is restored in the finally block, even if the fetch throws.
                Cursor current = Cursor.Current;

                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    m_ModifiedItems = ObjectSizeUtilities.GetModifiedItems(
                        m_Model,
                        m_ItemsToShare);
                }
                finally
                {
                    Cursor.Current = current;
                }
            }

            return m_ModifiedItems;
        }

        Tuple<ulong, System.Collections.Generic.List<IObjectSizeItem>> GetAllItems()
        {
            if (m_AllItems == null)
            {
                Cursor current = Cursor.Current;

                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    m_AllItems = ObjectSizeUtilities.GetAllItems(
                        m_Model);
                }
                finally
                {
                    Cursor.Current = current;
                }
            }

            return m_AllItems;
        }
    }
}
