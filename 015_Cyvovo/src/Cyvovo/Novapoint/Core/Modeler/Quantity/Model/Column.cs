/*
 * Models a named column of quantity rows kept in insertion order, where a row's position is what
 * pairs it with the rows of another column. Clone builds a deep copy through the copy constructor,
 * which clones each row. Merge folds another column into this one position by position. Dispose
 * disposes each row that implements IDisposable, then empties the list.
 */
using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Model
{
    internal partial class Column : IColumn, IDisposable
    {
        private List<IRow> m_Rows;

        private string m_Name;

        public Column(string name)
        {
            m_Name = name;
            m_Rows = new List<IRow>();
        }

        public IElement.ElementType GetType()
        {
            return IElement.ElementType.Column;
        }

        public int CountRows()
        {
            return m_Rows.Count;
        }

        public void AppendRow(IRow row)
        {
            m_Rows.Add(row);
        }

        /// <summary>
        /// The pointer is dereferenced and cast to int before indexing, so an index at or past
        /// CountRows() throws ArgumentOutOfRangeException from the list.
        /// </summary>
        public unsafe IRow GetRow(uint* index)
        {
            return m_Rows[(int)*index];
        }

        public bool IsEmptyRow()
        {
            return CountRows() == 0;
        }

        public string GetName()
        {
            return m_Name;
        }

        public IElement Clone()
        {
            return new Column(this);
        }

        /// <summary>
        /// Copies the name and a clone of every row.
        /// </summary>
        public Column(Column another)
        {
            m_Name = another.m_Name;
            m_Rows = new List<IRow>();
            foreach (IRow row in another.m_Rows)
                m_Rows.Add((IRow)row.Clone());
        }

        /// <summary>
        /// Merges another column row by row (rows of the same kind add up); rows beyond this
        /// column's end are appended as clones. Other element kinds are ignored.
        /// </summary>
        public void Merge(IElement another)
        {
            if (!(another is Column column)) return;
            for (int i = 0; i < column.m_Rows.Count; i++)
            {
                // Example: with 2 rows here and 3 in the other column, rows 0 and 1 merge into the
                // existing rows and row 2 is appended as a clone, leaving 3 rows.
                if (i < m_Rows.Count)
                    m_Rows[i].Merge(column.m_Rows[i]);
                else
                    m_Rows.Add((IRow)column.m_Rows[i].Clone());
            }
        }

        public bool IsA(IElement.ElementType type)
        {
            return type == GetType();
        }

        #region IDisposable

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (IRow row2 in m_Rows)
                {
                    if (row2 is IDisposable disposable)
                    {
                        disposable.Dispose();
                    }
                }
                // Cleared after disposal so the column no longer hands out rows that were just
                // disposed.
                m_Rows.Clear();
                if (m_Rows is IDisposable disposable2)
                {
                    disposable2.Dispose();
                }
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
