/*
 * Drives Excel through late-bound COM reflection, with every Excel object held in a plain object
 * field. The constructor switches the thread culture to en-US, starts Excel hidden with a wait
 * cursor, adds a workbook from a template, takes its active sheet, and then restores the culture.
 * Callers then write values with Cell, write the file with Save, and end with Quit or Dispose. All
 * calls go through the InvokeMember helpers at the bottom. Init reports failures in message boxes
 * instead of throwing, so later fields can stay null.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Reflection;
using System.Threading;
using System.Globalization;

namespace PriveLiaClassLibrary.Export
{
    public class ExcelDocumentClass : IDisposable
    {
        /// <summary>
        /// Excel enumeration values are kept as plain ints because every call is late-bound; of
        /// these, only xlWait is used here.
        /// </summary>
        protected const int xlAutomatic = -4105;
        protected const int xlManual = -4135;
        protected const int xlUpward = -4171;
        protected const int xlWait = 2;
        protected object ExcelApp;
        protected object ExcelBook;
        protected object ExcelBooks;
        protected object ExcelSheets;
        protected object ExcelSheet;
        protected object ExcelRange;
        /// <summary>
        /// Holds the cursor value read before it is switched to xlWait.
        /// </summary>
        protected object ExcelCursor;
        /// <summary>
        /// Missing.Value tells COM that an optional argument is omitted.
        /// </summary>
        protected object ExcelObjMissing = System.Reflection.Missing.Value;
        protected object[] ExcelParameters;

        public ExcelDocumentClass(String templateFileName)
        {

            // The culture is switched before Init and restored after it. Init catches its own
            // exceptions, so the restore always runs.
            CultureInfo culture = FixCultureInfoBug();

            Init(templateFileName);

            Thread.CurrentThread.CurrentCulture = culture;
        }

        private void Init(String templateFileName)
        {
            try
            {
                Type ExcelType = Type.GetTypeFromProgID("Excel.Application");
                // If no Excel is registered, Init returns here and every Excel field stays null.
                if (ExcelType == null)
                {
                    System.Windows.Forms.MessageBox.Show(PriveLiaClassLibrary.Properties.Resources.strCantFindExcel, "Info", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    return;
                }
                ExcelApp = Activator.CreateInstance(ExcelType);

                if (ExcelApp == null)
                {
                    MessageBox.Show("ExcelApp null!");
                }

                // This must follow the creation of ExcelApp, since it reads the application's
                // Version property.
                CheckExcelVersion();

                SetProperty(ExcelApp, "Visible", false);
                // The current cursor is read before xlWait replaces it.
                ExcelCursor = GetProperty(ExcelApp, "Cursor");
                SetProperty(ExcelApp, "Cursor", xlWait);
                ExcelBooks = GetProperty(ExcelApp, "Workbooks");
                if (ExcelBooks == null)
                {
                    MessageBox.Show("ExcelBooks null!");
                }

                // Workbooks.Add with a file name creates a new workbook based on that template;
                // the single string goes through the one-object InvokeMethod overload.
                ExcelBook = InvokeMethod(ExcelBooks, "Add", templateFileName);
                if (ExcelBook == null)
                {
                    MessageBox.Show("ExcelBook null!");
                }

                // The new workbook's active sheet is the target of every later Cell and Save call.
                ExcelSheet = GetProperty(ExcelBook, "ActiveSheet");
                if (ExcelSheet == null)
                {
                    MessageBox.Show("ExcelSheet null!");
                }

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("An unspecified error happened!" + Environment.NewLine + "Message: " + ex.Message + Environment.NewLine + "Stack trace: " + ex.StackTrace + Environment.NewLine + "Data: " + ex.Data);
            }
        }

        protected static CultureInfo FixCultureInfoBug()
        {
            // Switches the thread culture to en-US and returns the previous culture,
            // so the caller can restore it after working with Excel.
            CultureInfo tempCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            return tempCulture;
        }

        private void CheckExcelVersion()
        {
            // Version comes back as a string such as "10.0". The en-US culture set by the
            // constructor makes "." parse as the decimal point.
            float ExcelVersion = float.Parse((string)this.GetProperty(this.ExcelApp, "Version"));
            int Version = (int)float.Parse((string)this.GetProperty(this.ExcelApp, "Version"));
            // For example, "10.0" becomes 10 and gives a 10-slot array. "9.0" and any other
            // version, such as 16, give 9 slots.
            switch (Version)
            {
                case 9:
                    ExcelParameters = new object[9];
                    break;
                case 10:
                    ExcelParameters = new object[10];
                    break;
                default:
                    ExcelParameters = new object[9];
                    break;
            }
            for (int i = 1; i <= ExcelParameters.Length - 1; i++)
            {
                ExcelParameters[i] = System.Reflection.Missing.Value;
            }
        }

        public void Cell(string Col, int Row, Object Value)
        {
            // Col and Row are concatenated, so "B" and 3 give "B3". Range("B3", Missing) is that
            // single cell, and Value2 writes the raw value to it.
            ExcelRange = GetProperty(ExcelSheet, "Range", Col + Row, System.Reflection.Missing.Value);
            SetProperty(ExcelRange, "Value2", Value);
        }

        public void Quit()
        {
            // Quit Excel
            if (ExcelApp != null)
            {
                // Quit is called without arguments. Clearing ExcelApp afterwards makes a second
                // Quit or Dispose do nothing.
                ExcelApp.GetType().InvokeMember("Quit", System.Reflection.BindingFlags.InvokeMethod, null, ExcelApp, null);
                ExcelApp = null;
            }
        }

        public void Save(String filename)
        {
            try
            {
                // Save the sheet
                if (ExcelSheet != null)
                {
                    // Only the file name is passed. OptionalParamBinding lets SaveAs's other
                    // optional parameters take their defaults.
                    ExcelSheet.GetType().InvokeMember("SaveAs",
                                                        System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.OptionalParamBinding,
                                                        null, ExcelSheet, 
                                                        new Object[] { filename });
                }

            }
            catch (System.Exception e)
            {
                throw e;
            }
        }

        #region Support functions

        protected void SetProperty(object obj, string sProperty, Object oValue)
        {
            // Set property like Visible of Excel off (no excel window pops up)
            object[] oValueWrapper = new object[] { oValue };
            // InvokeMember expects its arguments as an array, so the single value is wrapped.
            obj.GetType().InvokeMember(sProperty, System.Reflection.BindingFlags.SetProperty, null, obj, oValueWrapper);
        }

        protected object GetProperty(object obj, string sProperty, object oValue)
        {
            object[] oValueWrapper = new object[] { oValue };
            return obj.GetType().InvokeMember(sProperty, System.Reflection.BindingFlags.GetProperty, null, obj, oValueWrapper);
        }

        /// <summary>
        /// This two-argument form serves indexed properties such as Range(cell1, cell2).
        /// </summary>
        protected object GetProperty(object obj, string sProperty, object oValue1, object oValue2)
        {
            object[] oValueWrapper = new object[] { oValue1, oValue2 };
            return obj.GetType().InvokeMember(sProperty, System.Reflection.BindingFlags.GetProperty, null, obj, oValueWrapper);
        }

        protected object GetProperty(object obj, string sProperty)
        {
            // A null argument array reads a property that takes no parameters.
            return obj.GetType().InvokeMember(sProperty, System.Reflection.BindingFlags.GetProperty, null, obj, null);
        }

        protected object InvokeMethod(object obj, string sProperty, object[] oParam)
        {
            // The arguments are passed exactly as given, so this overload serves methods with
            // several parameters.
            return obj.GetType().InvokeMember(sProperty, BindingFlags.InvokeMethod, null, obj, oParam);
        }

        protected object InvokeMethod(object obj, string sProperty, object oValue)
        {
            // A single argument is wrapped into a one-element array.
            object[] oValueWrapper = new object[] { oValue };
            return obj.GetType().InvokeMember(sProperty, BindingFlags.InvokeMethod, null, obj, oValueWrapper);
        }

        #endregion

        public void Dispose()
        {
            // Dispose only quits Excel and does not save. Unsaved work is lost unless Save was
            // called first.
            if (ExcelApp != null)
            {
                Quit();
            }

        }
    }
}
