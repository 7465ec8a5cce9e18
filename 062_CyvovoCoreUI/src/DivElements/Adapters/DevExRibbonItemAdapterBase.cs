using System;
using System.Reflection;
using DevExpress.XtraBars;
using log4net;
using Cyvovo.Core.Actions;

namespace Cyvovo.Core.UI.DivElements.Adapters
{
    /// <summary>
    /// Adapter which handles maintaining DevEx Ribbon items based on changes made to the corresponding UI item.
    /// </summary>
    internal abstract class DevExRibbonItemAdapterBase
    {
        protected static readonly ILog m_Log =
           LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public UiItem Item { get; private set; }
        public object DevExItem { get; private set; }
        public DevExpressRibbonDriver Driver { get; private set; }

        #region CopyProperties

        public abstract void CopyProperties(ActionChangeType whatToCopy);

        #endregion

        #region Nested items

        /// <summary>
        /// By default, adding a child is silently ignored, while removing a child throws unless a
        /// subclass overrides it.
        /// </summary>
        public virtual void AddChild(BarItem devExChildItem)
        {
        }

        public virtual void AddChild(object devExChildItem)
        {
        }

        public virtual bool RemoveChild(BarItem devExChildItem)
        {
            throw new InvalidOperationException(
                    string.Format("Child items not supported for items handled by this adapter ({0})",
                    GetType()));
        }

        public virtual bool RemoveChild(object devExChildItem)
        {
            throw new InvalidOperationException(
                    string.Format("Child items not supported for items handled by this adapter ({0})",
                    GetType()));
        }

        public virtual bool RemoveChildLink(BarItemLink devExChildItem)
        {
            throw new InvalidOperationException(
                    string.Format("Child items not supported for items handled by this adapter ({0})",
                    GetType()));
        }

        #endregion

        #region Construction

        /// <summary>
        /// Constructor which associates a UI Object with its dependent DevEx counterpart.
        /// </summary>
        /// <param name="item">The UI Ribbon item.</param>
        /// <param name="devExItem">The DevEx Ribbon item.</param>
        /// <param name="driver">The DevExpressRibbonDriver associated with this adapter.</param>
        protected DevExRibbonItemAdapterBase(UiItem item, object devExItem, DevExpressRibbonDriver driver)
        {
            if (item == null) throw new ArgumentNullException("item");
            if (devExItem == null) throw new ArgumentNullException("devExItem");
            if (driver == null) throw new ArgumentNullException("driver");

            this.Item = item;
            this.DevExItem = devExItem;

            // This subscription keeps the adapter alive as long as the item is. Remove must run to
            // release it.
            item.Changed += ItemChanged;

            this.Driver = driver;
        }
        #endregion
        #region Release

        /// <summary>
        /// When an item is removed from the UI the associated DevEx Item will be removed here.  The adapter will also be removed.
        /// </summary>
        public virtual void Remove()
        {
            Item.Changed -= ItemChanged;
        }

        #endregion
        #region Events

        /// <summary>
        /// Every change notification is turned into a copy of just the properties named in its
        /// change type.
        /// </summary>
        protected virtual void ItemChanged(object sender, ActionChangedEventArgs e)
        {
            CopyProperties(e.ChangeType);
        }

        #endregion
    }
}
