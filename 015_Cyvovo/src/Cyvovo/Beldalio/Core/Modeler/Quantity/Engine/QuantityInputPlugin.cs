/*
 * Walks a template workbook as a cursor. LoadTemplate opens the .xlsx and keeps its stream.
 * FirstSheet and NextSheet move the sheet index, and FirstCell and NextCell search from the sheet
 * start or one column past the current cell through FindCellValueFromSheet. GetCellInfo copies out
 * the current position and value, and Dispose releases the workbook and stream. Two small holders
 * tag filtered feature and volume items with their kind.
 */
using System;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Cyvovo.Core;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Engine;

namespace Cyvovo.Beldalio.Core.Modeler.Quantity.Engine
{
    public partial class ExcelTemplatePlugin : BaseTemplatePlugin
    {
		/// <summary>
		/// Stays open for the workbook's life and is closed only in Dispose.
		/// </summary>
		FileStream _templateFileStream;
		XSSFWorkbook _workbook;
		int _sheetIndex;
		int _rowIndex;
		int _columnIndex;
		string _cellValue;

		public ExcelTemplatePlugin() : base("Excel", false)
		{
			_templateFileStream = null;
			_workbook = null;
			// -1 marks an unset position; NextSheet and GetCellInfo refuse to act on it.
			_sheetIndex = -1;
			_rowIndex = -1;
			_columnIndex = -1;
			_cellValue = null;
		}

		public override bool IsTemplateLoaded
		{
			get
			{
				return _workbook != null;
			}
		}

		public int SheetIndex
		{
			get { return _sheetIndex; }
		}
		public int RowIndex
		{
			get { return _rowIndex; }
		}
		public int ColumnIndex
		{
			get { return _columnIndex; }
		}

		/// <summary>
		/// On failure the message goes to both loggers and IsTemplateLoaded turns false.
		/// </summary>
		public override bool LoadTemplate(string templatePath)
		{
			string message = null;

			try
			{
				_templateFileStream = new FileStream(templatePath, FileMode.Open, FileAccess.Read);
				_workbook = new XSSFWorkbook(_templateFileStream);
			}
			catch (Exception e)
			{
				message = "Got error [" + e.Message + "] during load " + templatePath;
				QuantityUserLogger.ProcessInfo.Error (message);
				QuantityUserLogger.Logger.Error (message);
				_workbook = null;
				return false;
			}

			return true;
		}

		/// <summary>
		/// Only the sheet is set; row, column and value from an earlier pass are not reset here.
		/// </summary>
		public override bool FirstSheet()
		{
			if ((_workbook == null) || (_workbook.NumberOfSheets == 0))
				return false;

			_sheetIndex = 0;
			return true;
		}

		/// <summary>
		/// Requires FirstSheet first. The index advances even past the end: with two sheets, moving
		/// from 1 gives 2 and false, and FirstCell then fails too because 2 is out of range.
		/// </summary>
		public override bool NextSheet()
		{
			if ((_workbook == null) || (_workbook.NumberOfSheets == 0) || (_sheetIndex == -1))
				return false;

			_sheetIndex++;
			_rowIndex = -1;
			_columnIndex = -1;
			_cellValue = null;
			return (_sheetIndex < _workbook.NumberOfSheets) ? true : false;
		}

		public override bool FirstCell()
		{
			return ((_sheetIndex >= 0) && (_sheetIndex < _workbook.NumberOfSheets) && (FindCellValueFromSheet(0, 0))) ? true : false;
		}
		public override bool NextCell()
		{
			// The column is bumped before the range check, so the search resumes one column right
			// of the last found cell.
			_columnIndex++;
			return ((_sheetIndex >= 0) && (_sheetIndex < _workbook.NumberOfSheets) && (FindCellValueFromSheet(_rowIndex, _columnIndex))) ? true : false;
		}
		public override bool GetCellInfo(QuantityTemplateInfo cellInfo)
		{
			// When any index or the value is unset, cellInfo is left unchanged and false is
			// returned.
			if ((_sheetIndex != -1) && (_rowIndex != -1) && (_columnIndex != -1) && (_cellValue != null))
			{
				cellInfo.SheetIndex = _sheetIndex;
				cellInfo.RowIndex = _rowIndex;
				cellInfo.ColumnIndex = _columnIndex;
				cellInfo.CellValue = _cellValue;
				return true;
			}
			else
			{
				return false;
			}
		}

		protected override void Dispose(bool disposing)
		{
			// The workbook is released before the stream it was read from. base.Dispose sits in
			// finally, so it runs even if a release throws.
			if (disposing)
			{
				try
				{
					// dispose managed resources
					if (null != _workbook)
					{
						(_workbook as IDisposable)?.Dispose();
						_workbook = null;
					}

					if (null != _templateFileStream)
					{
						_templateFileStream?.Dispose();
						_templateFileStream = null;
					}
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
				base.Dispose(false);
		}
	}

	/// <summary>
    /// Class to catalog the feature item whom they are filteres
    /// </summary>
    public class FilteredFeatureItem : IFilteredItem
    {
        public QuadriFeatureItem FeatureItem;

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="featureItem">the filtered feature item</param>
        public FilteredFeatureItem(QuadriFeatureItem featureItem)
        {
            FeatureItem = featureItem;
        }

        /// <summary>
        /// Method to obtain the item type of a filtered feature item
        /// </summary>
        /// <returns>the type of the filtered item</returns>
        public virtual FilteredItemType GetFilteredItemType()
        {
            return FilteredItemType.FeatureItem;
        }

    }

    /// <summary>
    /// Class to catalog the volume data items whom they are filteres
    /// </summary>
    public class FilteredVolumeItem : IFilteredItem
    {
        public QuadriFeatureTypeItem ReferenceFeatureType;
        public double VolumeData;
        public int VolumeType;
        public int MaterialType;

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="volumdData">the filtered volume data</param>
        
        public FilteredVolumeItem(double volumdData, int volumeType, int materialType, QuadriFeatureTypeItem referenceFeatureType)
        {
            VolumeData = volumdData;
            VolumeType = volumeType;
            MaterialType = materialType;
            ReferenceFeatureType = referenceFeatureType;
        }


        /// <summary>
        /// Method to obtain the item type of a filtered volume data item
        /// </summary>
        /// <returns>the type of the filtered item</returns>
        public virtual FilteredItemType GetFilteredItemType()
        {
            // Tags the item as volume data, the counterpart of FeatureItem in FilteredFeatureItem.
            return FilteredItemType.VolumeData;
        }

    }

}
