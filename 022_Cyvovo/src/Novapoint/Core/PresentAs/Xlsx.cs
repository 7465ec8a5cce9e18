/*
 * Reads and writes a one-sheet spreadsheet package as a grid of strings. Load parses the
 * shared-string part and the first worksheet into per-row maps from a zero-based column index to a
 * position in one string list. AppendRow fills rows through the same maps. GetStringIndex interns
 * text so that equal strings share one position, and m_maxColIndex tracks the widest column so
 * GetRow can return rows of equal length. Save copies an embedded resource to the target path,
 * reopens it as a package and calls SaveShareString and SaveSheet on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    partial class Xlsx : IDisposable
    {
        /// <summary>
        /// Strings in the order they were added. Rows store positions in this list, and only Load
        /// ever clears it.
        /// </summary>
        protected List<string> m_sharedStrings;
        /// <summary>
        /// Reverse lookup from text to position, used for interning. After Load, a text that
        /// appears twice maps to its last position, so this map can hold fewer entries than
        /// m_sharedStrings.
        /// </summary>
        protected Dictionary<string, int> m_sharedString2Index;

        /// <summary>
        /// Holds one entry for each row element in file order or each AppendRow call. GetRow takes
        /// the position in this list, not the sheet's row number, so gaps in the numbering are
        /// collapsed.
        /// </summary>
        protected List<XlsxRow> m_sheetData;
        /// <summary>
        /// Highest zero-based column index seen in any row, or 0 when there is none. GetRow returns
        /// m_maxColIndex + 1 values.
        /// </summary>
        protected int m_maxColIndex;

        public Xlsx()
        {
            this.m_sharedStrings = new List<string>();
            this.m_sharedString2Index = new Dictionary<string, int>();
            this.m_sheetData = new List<XlsxRow>();
            this.m_maxColIndex = 0;
        }

        private void _Dispose()
        {
            if (this.m_sheetData is IDisposable)
                ((IDisposable)this.m_sheetData).Dispose();
        }

        private void DisposeMethod()
        {
            this._Dispose();
        }

        public bool Load(string xlsxFile)
        {
            FileStream fs = null;
            Package package = null;
            try
            {
                // Everything is reset first, so a load that fails partway leaves only the data
                // parsed before the error.
                this.m_sharedStrings.Clear();
                this.m_sharedString2Index.Clear();
                this.m_sheetData.Clear();
                this.m_maxColIndex = 0;

                string colName;
                int colIndexInt;
                string valueStr;
                XlsxRow row;

                // FileShare.ReadWrite lets the file be read while another program has it open for
                // writing.
                fs = File.Open(xlsxFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                package = Package.Open(fs, FileMode.Open, FileAccess.Read);

                //Shared strings
                PackagePart packagePart = package.GetPart(PackUriHelper.CreatePartUri(new Uri("xl/sharedStrings.xml", UriKind.Relative)));
                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(packagePart.GetStream());
                // The text of each t element is taken in document order. Its position in
                // m_sharedStrings is the number that shared-string cells refer to.
                foreach (XmlNode node in xDoc.GetElementsByTagName("t"))
                {
                    valueStr = node.InnerText;
                    this.m_sharedString2Index[valueStr] = this.m_sharedStrings.Count;
                    this.m_sharedStrings.Add(valueStr);
                }

                //Sheet data
                packagePart = package.GetPart(PackUriHelper.CreatePartUri(new Uri("xl/worksheets/sheet1.xml", UriKind.Relative)));
                xDoc = new XmlDocument();
                xDoc.Load(packagePart.GetStream());

                XmlNamespaceManager nsMgr = new XmlNamespaceManager(xDoc.NameTable);
                nsMgr.AddNamespace("ns", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
                {
                    //Sheet data
                    foreach (XmlNode rowNode in xDoc.SelectSingleNode("/ns:worksheet/ns:sheetData", nsMgr).ChildNodes)
                    {
                        if ("row" != rowNode.LocalName)
                            continue;

                        row = new XlsxRow();
                        this.m_sheetData.Add(row);

                        XmlElement rowElem = rowNode as XmlElement;
                        string rowName = rowElem.GetAttribute("r");

                        foreach (XmlNode childCellNode in rowElem.GetElementsByTagName("c"))
                        {
                            XmlElement cell = childCellNode as XmlElement;
                            string cellType = cell.GetAttribute("t");
                            colName = cell.GetAttribute("r");
                            // The column letters are the cell reference with the row number
                            // removed: row "12" and cell "AB12" give "AB", which ColAddr2Index
                            // turns into 27.
                            colName = colName.Substring(0, colName.IndexOf(rowName));
                            colIndexInt = ColAddr2Index(colName);

                            this.m_maxColIndex = System.Math.Max(this.m_maxColIndex, colIndexInt);

                            // A shared-string cell's text is already a position in m_sharedStrings
                            // and is stored unchanged. Any other cell takes the text of its first
                            // v element, or an empty string when there is none, and interns it,
                            // which can add entries to the string list.
                            if ("s" == cellType)
                            {
                                int index = int.Parse(cell.InnerText.Trim());
                                row.ColName2StringIndex[colIndexInt] = index;
                            }
                            else
                            {
                                XmlNodeList TList = cell.GetElementsByTagName("v");
                                valueStr = string.Empty;
                                if (TList.Count > 0)
                                    valueStr = TList[0].InnerText;

                                row.ColName2StringIndex[colIndexInt] = this.GetStringIndex(valueStr);
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing part or a malformed number, is shown in a message
                // box, and the method returns false instead of throwing.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // The package is closed before the stream it was opened on.
                if (null != package)
                {
                    package.Close();
                    ((IDisposable)package).Dispose();
                }
                if (null != fs)
                {
                    fs.Close();
                    fs.Dispose();
                }
            }

            return false;
        }

        public bool Save(string xlsxFile)
        {
            // The target file is first overwritten with the bytes of an embedded workbook
            // resource. That file then serves as the package the parts are written into.
            FileStream f = File.Create(xlsxFile);
            byte[] buffer = RibbonResources.DCM_LayerTable;
            f.Write(buffer, 0, buffer.Length);
            f.Close();

            Package package = null;
            try
            {
                package = Package.Open(xlsxFile, FileMode.Open, FileAccess.ReadWrite);
                this.SaveShareString(package);
                this.SaveSheet(package);

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                if (null != package)
                {
                    package.Close();
                    ((IDisposable)package).Dispose();
                }
            }

            f.Close();
            return false;
        }

        public int GetRowCount()
        {
            return this.m_sheetData.Count;
        }
        public List<string> GetRow(int row)
        {
            List<string> rowData = new List<string>();

            // Throws when row is outside 0 to GetRowCount() - 1.
            XlsxRow data = this.m_sheetData[row];

            // A column missing from this row's map comes back as an empty string, so every row has
            // the same width.
            for (int ncol = 0; ncol <= this.m_maxColIndex; ++ncol)
            {
                int index;
                if (data.ColName2StringIndex.TryGetValue(ncol, out index))
                {
                    rowData.Add(this.m_sharedStrings[index]);
                }
                else
                {
                    rowData.Add(string.Empty);
                }
            }

            return rowData;
        }
        public void AppendRow(List<string> row)
        {
            // For ["a", "", "b"] the width grows to at least column 2, but only columns 0 and 2
            // are stored. Null and empty entries are skipped and read back as empty strings. An
            // empty list leaves the width unchanged.
            this.m_maxColIndex = System.Math.Max(this.m_maxColIndex, row.Count - 1);

            XlsxRow rowData = new XlsxRow();
            this.m_sheetData.Add(rowData);
            for (int col = 0; col < row.Count; ++col)
            {
                if (!string.IsNullOrEmpty(row[col]))
                    rowData.ColName2StringIndex[col] = this.GetStringIndex(row[col]);
            }
        }

        /// <summary>
        /// Returns the position str already has, or appends it and records the new position, so
        /// interning "x" twice gives the same index both times.
        /// </summary>
        private int GetStringIndex(string str)
        {
            int index;
            if (!this.m_sharedString2Index.TryGetValue(str, out index))
            {
                index = this.m_sharedStrings.Count;
                this.m_sharedStrings.Add(str);
                this.m_sharedString2Index.Add(str, index);
            }

            return index;
        }
        private void SaveShareString(Package package)
        {
            string SharedStringsContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sharedStrings+xml";
            Uri partUri = PackUriHelper.CreatePartUri(new Uri("xl/sharedStrings.xml", UriKind.Relative));
            PackagePart packagePart = package.CreatePart(partUri, SharedStringsContentType);

            XmlWriter writer = XmlWriter.Create(packagePart.GetStream());
            // Passing true writes standalone="yes" in the XML declaration.
            writer.WriteStartDocument(true);
            {
                writer.WriteStartElement("sst", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
                {
                    string count = this.m_sharedStrings.Count.ToString();
                    writer.WriteAttributeString("count", count);

                    // count is the length of the list and uniqueCount the number of distinct
                    // texts. After a Load with repeated shared strings, the two differ.
                    string uniqueCount = this.m_sharedString2Index.Count.ToString();
                    writer.WriteAttributeString("uniqueCount", uniqueCount);

                    // Strings are written in list order, so the position of each si element
                    // matches the indices held in the rows.
                    for (int i = 0; i < this.m_sharedStrings.Count; ++i)
                    {
                        writer.WriteStartElement("si");
                        {
                            string value = this.m_sharedStrings[i];
                            writer.WriteElementString("t", value);
                        }
                        writer.WriteEndElement();
                    }
                }
            }
            // Closes the sst element opened above.
            writer.WriteEndElement();
            writer.WriteEndDocument();

            writer.Close();
        }

        /// <summary>
        /// Reads the letters as a base-26 number with A = 1 through Z = 26, then subtracts one. "A"
        /// gives 0, "Z" gives 25 and "AB" gives 1*26 + 2 - 1 = 27. Only upper-case letters map this
        /// way.
        /// </summary>
        private static int ColAddr2Index(string addr)
        {
            int index = 0;
            for (int i = 1, j = addr.Length - 1; j >= 0; --j)
            {
                index += (addr[j] - 'A' + 1) * i;

                i *= 26;
            }

            return index - 1;
        }
        private static string Index2ColAddr(int index)
        {
            ++index;
            StringBuilder sb = new StringBuilder(32);
            int n;
            do
            {
                n = index / 26;
                sb.Append((char)((index - n * 26) + 'A' - 1));

                index = n;
            }
            while (index != 0);

            return sb.ToString();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                this.DisposeMethod();
            else
                this._Dispose();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
