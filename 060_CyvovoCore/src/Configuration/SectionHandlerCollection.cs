/*
 * Holds the section handlers of one SectionHandlerManager and keeps each handler's Manager
 * property in step with membership. Handlers that enter through Add or Replace get the owning
 * manager, and handlers that leave through Remove, Replace or Clear have it reset to null. Release
 * happens in OnChanging, before the change, and assignment in OnChanged, after it. So during
 * Replace the outgoing handler is released before the incoming one is checked and assigned.
 */
using System;
using System.Xml.Serialization;
using Cyvovo.Core.Collections;

namespace Cyvovo.Core.Configuration
{
    /// <summary>
    ///  Collection of section handler instances.
    /// </summary>
    public class SectionHandlerCollection : ObservableCollection<SectionHandlerBase>
    {
        /// <summary>
        /// Null only when the collection is built by the private constructor; handlers added then
        /// get a null Manager.
        /// </summary>
        private SectionHandlerManager m_Owner;

        #region Construction

        //-------------------------------------------
        private SectionHandlerCollection()
        {
            InitializeInternalData(null);
        }

        //-------------------------------------------
        internal SectionHandlerCollection(SectionHandlerManager owner)
        {
            InitializeInternalData(owner);
        }
        #endregion

        #region Private helper methods

        //---------------------------------------------------
        private void InitializeInternalData(SectionHandlerManager owner)
        {
            m_Owner = owner;
        }

        #endregion

        #region ObservableCollection Implementation

        /// <summary>
        /// Overridden from ObservableCollection
        /// </summary>
        protected override void OnChanging(ObservableCollectionEventArgs<SectionHandlerBase> args)
        {
            // Base implementation executes any events subscribed to the collection. Always call this if overriding.
            base.OnChanging(args);

            CollectionChangeType changeType = args.ChangeType;
            switch (changeType)
            {
                case CollectionChangeType.Remove:
                    {
                        RemoveHandlerManager(args.ChangedItem);
                        break;
                    }
                case CollectionChangeType.Replace:
                    {
                        RemoveHandlerManager(args.ChangedItem);
                        break;
                    }
                case CollectionChangeType.Clear:
                    {
                        // Runs before the clear, while the collection still holds its items, so
                        // every current handler can be released.
                        foreach (SectionHandlerBase handler in this)
                        {
                            RemoveHandlerManager(handler);
                        }

                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }


        /// <summary>
        /// Overridden from ObservableCollection
        /// </summary>
        protected override void OnChanged(ObservableCollectionEventArgs<SectionHandlerBase> args)
        {
            switch (args.ChangeType)
            {
                case CollectionChangeType.Add:
                    {
                        AssignHandlerManager(args.ChangedItem);
                        break;
                    }
                case CollectionChangeType.Replace:
                    {
                        AssignHandlerManager(args.ReplacedWith);
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            // Base implementation executes any events subscribed to the collection. Always call this if overriding.
            base.OnChanged(args);
        }

        #endregion

        #region Private helper methods

        private void AssignHandlerManager(SectionHandlerBase handler)
        {
            if (handler == null)
            {
                return;
            }

            if (handler.Manager != null)
            {
                // A handler belongs to at most one manager; adding one that already has a Manager
                // throws, and this includes adding the same instance twice to a collection that
                // has an owner.
                throw new ArgumentException("This section handler is already registered in a manager. Remove it from the existing manager before adding it to this one.");
            }

            handler.Manager = m_Owner;
        }

        private void RemoveHandlerManager(SectionHandlerBase handler)
        {
            if (handler != null)
            {
                handler.Manager = null;
            }
        }

        #endregion
    }
}
