/*
 * Models one quantity table: an ordered list of columns found by name, a set of named properties,
 * the cell positions where each column and property is placed, and a sheet number. Columns are
 * searched linearly, and the first one with a matching name wins. SetProperty replaces a property
 * of the same name by removing the old one before adding the new one. Merge combines columns by
 * name with another table. Dispose disposes the columns and any disposable position entries before
 * clearing the collections.
 */
using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Model
{
    internal class Table : ITable, IDisposable
    {
        private List<IColumn> m_columns;

        private Dictionary<string, ITable.CellNo> m_columnPositions;

        private Dictionary<string, ITable.CellNo> m_propertyPositions;

        private IProperties m_properties;

        /// <summary>
        /// Set to 0 by the constructor; only the SheetNo property reads or writes it.
        /// </summary>
        private int m_sheetNo;

        public Table()
        {
            m_sheetNo = 0;
            // The property set comes from the factory, so its concrete type is decided there;
            // SetProperty and GetProperty both go through this object.
            m_properties = QuantityModelFactory.CreateProperties();
            m_columns = new List<IColumn>();
            m_columnPositions = new Dictionary<string, ITable.CellNo>();
            m_propertyPositions = new Dictionary<string, ITable.CellNo>();
        }

        public IElement.ElementType GetType()
        {
            return IElement.ElementType.Table;
        }

        /// <summary>
        /// No name check is made, so a column whose name already exists is still appended;
        /// GetColumn and Merge then reach only the first of them.
        /// </summary>
        public void AddColumn(IColumn column)
        {
            m_columns.Add(column);
        }

        public bool IsEmptyColumn()
        {
            return CountColumns() == 0;
        }

        public bool IsColumnExist(string columnName)
        {
            IColumn column = null;
            foreach (IColumn column2 in m_columns)
            {
                column = column2;
                // Names are compared with ordinal, case-sensitive string equality.
                if (column.GetName() == columnName)
                {
                    return true;
                }
            }

            return false;
        }

        public IColumn GetColumn(string columnName)
        {
            IColumn result = null;
            foreach (IColumn column in m_columns)
            {
                result = column;
                if (result.GetName() == columnName)
                {
                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// The index is passed by ref but only read; Merge relies on that, because it hands over
        /// its own loop counter.
        /// </summary>
        public IColumn GetColumn(ref int index)
        {
            return m_columns[index];
        }

        public int CountColumns()
        {
            return m_columns.Count;
        }

        public bool IsPropertyExist(string propName)
        {
            return m_properties.IsPropertyExist(propName);
        }

        /// <summary>
        /// Returns null for an unknown name, so callers need not call IsPropertyExist first.
        /// </summary>
        public IProperty GetProperty(string propName)
        {
            if (IsPropertyExist(propName))
            {
                return m_properties.GetProperty(propName);
            }
            else
            {
                return null;
            }
        }

        public void SetProperty(string propName, long value)
        {
            SetProperty(QuantityModelFactory.CreateIntProperty(propName, value));
        }

        public void SetProperty(string propName, double value)
        {
            SetProperty(QuantityModelFactory.CreateDoubleProperty(propName, value));
        }

        public void SetProperty(string propName, string value)
        {
            SetProperty(QuantityModelFactory.CreateStringProperty(propName, value));
        }

        /// <summary>
        /// Removing first keeps names unique: Properties.AddProperty throws on a duplicate name,
        /// and its RemovePropery disposes the property being replaced.
        /// </summary>
        public void SetProperty(IProperty property)
        {
            if (IsPropertyExist(property.Name))
            {
                m_properties.RemovePropery(property.Name);
            }

            m_properties.AddProperty(property);
        }

        public void SetColumnPosition(string columnName, int columnNo, int rowNo)
        {
            if (!m_columnPositions.ContainsKey(columnName))
            {
                m_columnPositions.Add(columnName, new ITable.CellNo(columnNo, rowNo));
            }
            else
            {
                // Assigning fields through the indexer compiles only because CellNo is a reference
                // type, so the stored object is updated in place and a CellNo returned earlier by
                // GetColumnPosition also shows the new numbers.
                m_columnPositions[columnName].columnIndex = columnNo;
                m_columnPositions[columnName].rowIndex = rowNo;
            }
        }

        public void SetPropertyPosition(string propName, int columnNo, int rowNo)
        {
            if (!m_propertyPositions.ContainsKey(propName))
            {
                m_propertyPositions.Add(propName, new ITable.CellNo(columnNo, rowNo));
            }
            else
            {
                m_propertyPositions[propName].columnIndex = columnNo;
                m_propertyPositions[propName].rowIndex = rowNo;
            }
        }

        /// <summary>
        /// A name never passed to SetColumnPosition throws KeyNotFoundException.
        /// </summary>
        public ITable.CellNo GetColumnPosition(string columnName)
        {
            return m_columnPositions[columnName];
        }

        /// <summary>
        /// A name never passed to SetPropertyPosition throws KeyNotFoundException.
        /// </summary>
        public ITable.CellNo GetPropertyPosition(string propName)
        {
            return m_propertyPositions[propName];
        }

        public int SheetNo
        {
            get
            {
                return m_sheetNo;
            }
            set
            {
                m_sheetNo = value;
            }
        }

        public IProperties Properties
        {
            get
            {
                return m_properties;
            }
        }

        public bool IsA(IElement.ElementType type)
        {
            return type == GetType();
        }

        /// <summary>
        /// Merges the columns of another table into the columns of the same name; columns this
        /// table lacks are added as clones.
        /// </summary>
        public void Merge(IElement another)
        {
            if (!(another is ITable table)) return;
            // Example: merging a table with columns A and B into one with B and C merges B into
            // the existing B and appends a clone of A, giving B, C, A.
            for (int i = 0; i < table.CountColumns(); i++)
            {
                IColumn column = table.GetColumn(ref i);
                IColumn own = GetColumn(column.GetName());
                if (own != null)
                    own.Merge(column);
                else
                    AddColumn((IColumn)column.Clone());
            }
        }

        #region IDisposable

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (IColumn column2 in m_columns)
                {
                    if (column2 is IDisposable disposable)
                    {
                        disposable.Dispose();
                    }
                }

                // A position entry is disposed only when CellNo implements IDisposable; otherwise
                // these loops do nothing.
                Dictionary<string, ITable.CellNo>.Enumerator enumerator2 =
                    m_columnPositions.GetEnumerator();
                while (enumerator2.MoveNext())
                {
                    KeyValuePair<string, ITable.CellNo> current = enumerator2.Current;
                    if (current.Value is IDisposable disposable2)
                    {
                        disposable2.Dispose();
                    }
                }

                Dictionary<string, ITable.CellNo>.Enumerator enumerator3 =
                    m_propertyPositions.GetEnumerator();
                while (enumerator3.MoveNext())
                {
                    KeyValuePair<string, ITable.CellNo> current2 = enumerator3.Current;
                    if (current2.Value is IDisposable disposable3)
                    {
                        disposable3.Dispose();
                    }
                }

                // The collections are cleared after their contents are disposed, so the table
                // holds no disposed columns afterwards.
                m_columns.Clear();
                m_columnPositions.Clear();
                m_propertyPositions.Clear();
                if (m_columns is IDisposable disposable4)
                {
                    disposable4.Dispose();
                }

                if (m_columnPositions is IDisposable disposable5)
                {
                    disposable5.Dispose();
                }

                if (m_propertyPositions is IDisposable disposable6)
                {
                    disposable6.Dispose();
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
