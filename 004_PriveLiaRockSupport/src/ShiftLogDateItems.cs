/*
 * Holds a string grid filled at construction with sample shift-log data, a short date in column 0
 * and row-column text elsewhere. Callers read and write cells through the indexer; RemoveRow
 * rebuilds the backing array one row shorter and lowers RowCount.
 */
using System;

namespace PriveLia.RockSupport
{
    public class ShiftLogDateItems
    {
        private int _rowCount;
        private int _colCount;

        private string[,] m_Data;

        public ShiftLogDateItems(int rows, int cols)
        {
            _rowCount = rows;
            _colCount = cols;

            // Allocates one row more than requested, while RowCount still reports rows.
            m_Data = new string[_rowCount+1,_colCount];

            Random rand = new Random();

            for (int row = 0; row < RowCount - 1; row++)
            {

                // TimeSpan(int, int, int) takes hours, minutes and seconds, so each date lies up
                // to 999 hours before now.
                m_Data[row, 0] = (DateTime.Now.Subtract(new TimeSpan(rand.Next(1000), rand.Next(59), rand.Next(59)))).ToShortDateString();

                for (int col = 1; col < ColCount; col++)
                {
                    // Joins the row and column numbers, so row 3, column 2 holds "32".
                    m_Data[row, col] = row.ToString() + col.ToString();
                }
            }
            m_Data[RowCount - 1, 0] = string.Empty;
            // Writing column 1 here requires cols to be at least 2.
            m_Data[RowCount - 1, 1] = string.Empty;
        }


        public virtual string this[int row, int col]
        {
            get
            {
              return m_Data[row,col];
        }
        set
            {
              m_Data[row,col] = value;
            }
        }

        public virtual int RowCount
        {
            get{return _rowCount;}
        }

        public virtual int ColCount
        {
            get{return _colCount;}
        }

        public void RemoveRow(int index)
        {
            if(0 > index || index >= m_Data.Length)
            {   
                throw new ArgumentOutOfRangeException("index",(object)index,
                    "index is outside the bounds of array");
            }
            Array arrTemp = Array.CreateInstance(m_Data.GetType().GetElementType(), m_Data.GetLength(0) - 1, m_Data.GetLength(1));
            int firstHalfLen = (index - 1) * 2;
            int secondHalfLen = m_Data.Length - (firstHalfLen + 2);
            Array.Copy(m_Data, arrTemp, firstHalfLen);
            Array.Copy(m_Data, firstHalfLen + 2, arrTemp, firstHalfLen, secondHalfLen);
            _rowCount--;
            m_Data = (string[,])arrTemp;
        }
    }
}
