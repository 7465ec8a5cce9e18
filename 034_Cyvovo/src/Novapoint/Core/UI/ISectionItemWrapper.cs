/*
 * Wraps a raw ISectionItem pointer in a managed, disposable object so it can be passed around as a
 * class instance. The pointer is set once in the constructor. op_MemberSelection and GetItem
 * return it unchanged, and getSectionItemPtr returns it as an IntPtr.
 */
using System;
using System.Runtime.InteropServices;
using Cyvovo.Novapoint.Core.Modeler.Sections;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace Cyvovo.Novapoint.Core.UI
{
    public sealed class ISectionItemWrapper
        : IDisposable
    {
        #region Attributes

        private unsafe ISectionItem* m_Item;

        #endregion


        #region Methods

        public unsafe ISectionItem* op_MemberSelection()
        {
            return m_Item;
        }
        #endregion


        #region Constructors \& destructors

        public unsafe ISectionItemWrapper(ISectionItem* item)
        {
            m_Item = item;
        }
        public unsafe IntPtr getSectionItemPtr()
        {
            IntPtr map_ptr;

            // This wraps the same address and copies nothing; a null m_Item gives IntPtr.Zero.
            map_ptr = new System.IntPtr(m_Item);

            return map_ptr;
        }
        #endregion
        #region Properties

        public unsafe ISectionItem* GetItem()
        {
            return m_Item;
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// The body is empty, so disposing neither releases the pointed-to item nor clears m_Item.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
