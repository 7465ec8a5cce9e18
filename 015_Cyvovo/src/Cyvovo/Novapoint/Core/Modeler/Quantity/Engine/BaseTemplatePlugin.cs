/*
 * Describes one template cell by sheet, row and column indices plus its text, and supplies a
 * template loader base whose every loader member either does nothing or reports false, so a
 * subclass overrides only the steps it can serve. Callers walk a template with LoadTemplate,
 * FirstSheet/NextSheet and FirstCell/NextCell, and pass a reused QuantityTemplateInfo to
 * GetCellInfo to read the current cell.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using Cyvovo.Beldalio.Core.Modeler.Quantity.Engine;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    public class QuantityTemplateInfo
    {
        public int SheetIndex;
        public int RowIndex;
        public int ColumnIndex;
        public string CellValue;

        /// <summary>
        /// Copies all four fields from anotherInfo; a null argument throws NullReferenceException
        /// on the first read.
        /// </summary>
        public QuantityTemplateInfo(QuantityTemplateInfo anotherInfo)
        {
            SheetIndex = anotherInfo.SheetIndex;
            RowIndex = anotherInfo.RowIndex;
            ColumnIndex = anotherInfo.ColumnIndex;
            CellValue = anotherInfo.CellValue;
        }

        public QuantityTemplateInfo(int sheetIndex, int rowIndex, int columnIndex, string cellValue)
        {
            SheetIndex = sheetIndex;
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
            CellValue = cellValue;
        }

        /// <summary>
        /// Leaves the indices at 0 and CellValue null, giving a blank record for GetCellInfo to
        /// fill in.
        /// </summary>
        public QuantityTemplateInfo()
        {
        }
    }

    public class BaseTemplatePlugin: BasePlugin,IQuantityTemplateLoader
    {
        public BaseTemplatePlugin(string pluginName, bool overridePlugin) : base(pluginName, PluginType.Template, overridePlugin)
        {}

        #region IQuantityTemplateLoader
        public virtual bool IsTemplateLoaded
        {
            get
            {
                bool result = false;
                return result;
            }
        }

        public virtual bool LoadTemplate(string templatePath)
        {
            bool result = false;
            return result;
        }

        public virtual void SetCellFunctions(List<string> cells)
        {

        }

        public virtual bool FirstSheet()
        {
            bool result = false;
            return result;
        }

        public virtual bool NextSheet()
        {
            bool result = false;
            return result;
        }

        public virtual bool FirstCell()
        {
            bool result = false;
            return result;
        }

        public virtual bool NextCell()
        {
            bool result = false;
            return result;
        }

        /// <summary>
        /// Writes into the caller's cellInfo instead of returning a new record; false here means
        /// nothing was written.
        /// </summary>
        public virtual bool GetCellInfo(QuantityTemplateInfo cellInfo)
        {
            bool result = false;
            return result;
        }
        #endregion

        #region "Dispose"
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        #endregion
    }
}
