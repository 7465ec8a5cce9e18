/*
 * Models a row that groups child elements in insertion order, and IsPrimitive reports false to
 * tell it apart from plain rows. Merge pairs children by position. Dispose disposes each
 * IDisposable child before clearing the list.
 */
using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Model
{
    internal class CompositeRow : ICompositeRow, IDisposable
    {
        private readonly List<IElement> m_childs = new List<IElement>();

        public IElement.ElementType GetType()
        {
            return IElement.ElementType.CompositeRow;
        }

        public bool IsPrimitive()
        {
            return false;
        }

        public void Add(IElement element)
        {
            m_childs.Add(element);
        }

        public int CountChilds()
        {
            return m_childs.Count;
        }

        /// <summary>
        /// The uint index is cast to int, so an index at or past CountChilds() throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public IElement GetChild(uint index)
        {
            return m_childs[(int)index];
        }

        public bool IsA(IElement.ElementType type)
        {
            return type == GetType();
        }

        /// <summary>
        /// Merges the children of another composite row pair by pair.
        /// </summary>
        public void Merge(IElement another)
        {
            if (!(another is CompositeRow row)) return;
            // Stops at the shorter list: with 3 children here and 5 in the other row, only
            // children 0 to 2 merge and the other row's last two children are dropped.
            for (int i = 0; i < m_childs.Count && i < row.m_childs.Count; i++)
                m_childs[i].Merge(row.m_childs[i]);
        }

        #region IDisposable

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (IElement element2 in m_childs)
                {
                    if (element2 is IDisposable disposable)
                    {
                        disposable.Dispose();
                    }
                }

                m_childs.Clear();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
