/*
 * Holds the binder's Changed, Saving and Saved events, the static current binder and default
 * binder name, and the helpers that raise events and guard against use after disposal. Each event
 * keeps its handlers in a private delegate field that the accessors combine and remove under a
 * lock on the instance. The On methods raise an event only while the binder is not disposed, and
 * EnsureNotDisposed throws once disposal has set the flag.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Cyvovo.Novapoint.Core
{
    public partial class Binder
    {
        private EventHandler ChangedEventHandler;
        private EventHandler SavingEventHandler;
        private EventHandler SavedEventHandler;
        private static string m_DefaultBinderName;

        /// <summary>
        /// The accessors are marked Synchronized so that two threads subscribing at once cannot
        /// both read the old delegate and lose a handler; Saving and Saved use the same pattern.
        /// </summary>
        public event EventHandler Changed
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                ChangedEventHandler = (System.EventHandler)System.Delegate.Combine(ChangedEventHandler, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                ChangedEventHandler = (System.EventHandler)System.Delegate.Remove(ChangedEventHandler, value);
            }
        }
        public event EventHandler Saving
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                SavingEventHandler = (System.EventHandler)System.Delegate.Combine(SavingEventHandler, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                SavingEventHandler = (System.EventHandler)System.Delegate.Remove(SavingEventHandler, value);
            }
        }
        public event EventHandler Saved
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                SavedEventHandler = (System.EventHandler)System.Delegate.Combine(SavedEventHandler, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                SavedEventHandler = (System.EventHandler)System.Delegate.Remove(SavedEventHandler, value);
            }
        }
        
        protected void raise_Changed(object value0, System.EventArgs value1)
        {
            // Copying the field to a local first means a handler removed on another thread between
            // the null check and the call cannot turn into a null invocation; the other raise
            // methods do the same.
            EventHandler h = ChangedEventHandler;
            if (h != null) { h(value0, value1); }
        }
        protected void raise_Saving(object value0, System.EventArgs value1)
        {
            EventHandler h = SavingEventHandler;
            if (h != null) { h(value0, value1); }
        }
        protected void raise_Saved(object value0, System.EventArgs value1)
        {
            EventHandler h = SavedEventHandler;
            if (h != null) { h(value0, value1); }
        }

        /// <summary>
        /// Retrieve/release the single instance of this class
        /// </summary>
        public static Binder Current { get => m_Current; set => m_Current = value; }
        /// <summary>
        /// This name will get used as default in filename when binder is started with no binder file.
        /// </summary>
        public static string DefaultBinderName { get => m_DefaultBinderName; set => m_DefaultBinderName = value; }

        /// <summary>
        /// Internal way to mark the binder dirty; after disposal it throws ObjectDisposedException
        /// instead of setting Modified.
        /// </summary>
        internal void MarkModified()
        {
            this.EnsureNotDisposed();

            // When an object has changed, the Binder is modified as a consequence.
            Modified = true;
        }

        private void OnChanged(EventArgs e)
        {
            // Once disposed, the binder raises no Changed event; OnSaving and OnSaved below follow
            // the same rule.
            if (!m_Disposed)
            {
                raise_Changed(this, e);
            }
        }

        private void OnSaving(EventArgs e)
        {
            if (!m_Disposed)
            {
                raise_Saving(this, e);
            }
        }

        private void OnSaved(EventArgs e)
        {
            if (!m_Disposed)
            {
                raise_Saved(this, e);
            }
        }

        private void EnsureNotDisposed()
        {
            if (m_Disposed)
            {
                // The message is the runtime type name, so a subclass reports its own name.
                throw new ObjectDisposedException(this.GetType().ToString());
            }
        }
    }
}
