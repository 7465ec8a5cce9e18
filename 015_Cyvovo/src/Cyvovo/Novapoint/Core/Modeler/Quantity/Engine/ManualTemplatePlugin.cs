/*
 * Serves an in-memory list of strings as a template with one sheet and one row, each string
 * becoming a column in list order. Loading always succeeds without reading any path, and
 * SetCellFunctions must be called before NextCell or GetCellInfo, which read the list and fail
 * while it is still null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    class ManualTemplatePlugin: BaseTemplatePlugin
    {
        int m_cellIndex;
        List<string> m_cells;
        public ManualTemplatePlugin():base("Manual", true)
        {
            m_cells = null;
        }

        
        #region IQuantityTemplateLoader
        public override bool IsTemplateLoaded
        {
            get
            {
                bool result = true;
                return result; 
            }
        }

        public override bool LoadTemplate(string templatePath)
        {
            bool result = true;
            return result;
        }

        public override void SetCellFunctions(List<string> cells)
        {
            // Keeps the caller's list reference, so later changes to that list show through.
            m_cells = cells;
        }

        public override bool FirstSheet()
        {
            bool result = true;
            return result;
        }

        public override bool NextSheet()
        {
            bool result = false;
            return result;
        }

        public override bool FirstCell()
        {
            m_cellIndex = 0;
            bool result = true;
            return result;
        }

        public override bool NextCell()
        {
            m_cellIndex = m_cellIndex + 1;
            // With two cells: FirstCell sets index 0, NextCell moves to 1 and returns true, the
            // next call moves to 2 and returns false.
            bool result = (m_cellIndex < m_cells.Count);
            return result;
        }

        public override bool GetCellInfo(QuantityTemplateInfo cellInfo)
        {
            bool result;
            // FirstCell returns true even for an empty list; this check then returns false and
            // leaves cellInfo untouched.
            if (m_cellIndex < m_cells.Count)
            {
                cellInfo.ColumnIndex = m_cellIndex;
                cellInfo.RowIndex = 0;
                cellInfo.SheetIndex = 0;
                cellInfo.CellValue = m_cells[m_cellIndex];

                result = true;
            }
            else
            {
                result = false;
            }

            return result;
        }
        #endregion
    }
}
