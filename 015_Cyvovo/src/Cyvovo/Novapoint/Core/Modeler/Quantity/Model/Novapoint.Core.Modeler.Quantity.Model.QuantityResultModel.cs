/*
 * Holds ITable results in insertion order for indexed reading, and on Dispose releases those
 * tables that are IDisposable and empties the list.
 */
using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Model
{
	public class QuantityResultModel : IDisposable
	{
		private readonly List<ITable> m_tables = new List<ITable>();

		public QuantityResultModel()
		{
		}

		/// <summary>
		/// Clearing after disposal leaves the model empty, so a second Dispose disposes nothing
		/// again.
		/// </summary>
		private void DisposeTables()
		{
			foreach (ITable current in this.m_tables)
			{
				IDisposable disposable = current as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			this.m_tables.Clear();
		}

		public void AddTable(ITable table)
		{
			this.m_tables.Add(table);
		}

		/// <summary>
		/// An index outside 0 to Count-1 throws ArgumentOutOfRangeException.
		/// </summary>
		public ITable GetTable(ref int index)
		{
			ITable result = this.m_tables[index];
			return result;
		}

		public int CountTables()
		{
			int result = this.m_tables.Count;
			return result;
		}

		public bool IsEmptyTable()
		{
			int isEmpty;
			if (this.m_tables.Count == 0)
			{
				isEmpty = 1;
			}
			else
			{
				isEmpty = 0;
			}
			return isEmpty != 0;
		}

		/// <summary>
		/// With disposing false nothing is released.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.DisposeTables();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
