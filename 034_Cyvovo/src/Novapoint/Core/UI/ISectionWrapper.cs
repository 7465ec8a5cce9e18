/*
 * Wraps a raw ISectionBase pointer in a managed, disposable object, mirroring the item wrapper.
 * The constructor stores the pointer once. op_MemberSelection and GetSection return it unchanged,
 * and getSectionItemPtr returns it as an IntPtr.
 */
using System;
using System.Runtime.InteropServices;
using Cyvovo.Novapoint.Core.Modeler.Sections;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace Cyvovo.Novapoint.Core.UI
{
    public sealed class ISectionWrapper
        : IDisposable
    {
        #region Attributes

        private unsafe ISectionBase* m_section;

        #endregion


        #region Methods
        public unsafe ISectionBase* op_MemberSelection()
        {
            return m_section;
        }
        #endregion


        #region Constructors \& destructors

        public unsafe ISectionWrapper(ISectionBase* section)
        {
            m_section = section;
        }
        public unsafe IntPtr getSectionItemPtr()
        {
            IntPtr map_ptr;

            // Despite the method's name, this wraps m_section, the section pointer. A null pointer
            // yields IntPtr.Zero.
            map_ptr = new System.IntPtr(m_section);

            return map_ptr;
        }
        #endregion
        #region Properties

        public unsafe ISectionBase* GetSection()
        {
            return m_section;
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// The body is empty, so Dispose leaves the section untouched and m_section still set.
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
