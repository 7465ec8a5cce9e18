using System;
using System.IO.Packaging;
using System.Xml;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    partial class Xlsx
    {
        /// <summary>
        /// Writes the rows as the package's first sheet (xl/worksheets/sheet1.xml), as Load reads it: a row element a
        /// row (r, from 1), a cell a value stored (r, its column letters and row, and t="s": the value is the index of its
        /// shared string).
        /// </summary>
        private void SaveSheet(Package package)
        {
            string worksheetContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml";
            Uri partUri = PackUriHelper.CreatePartUri(new Uri("xl/worksheets/sheet1.xml", UriKind.Relative));
            PackagePart packagePart = package.PartExists(partUri) ? package.GetPart(partUri) : package.CreatePart(partUri, worksheetContentType);

            XmlWriter writer = XmlWriter.Create(packagePart.GetStream(System.IO.FileMode.Create));
            writer.WriteStartDocument(true);
            writer.WriteStartElement("worksheet", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
            writer.WriteStartElement("sheetData");
            for (int row = 0; row < this.m_sheetData.Count; ++row)
            {
                string rowName = (row + 1).ToString();
                writer.WriteStartElement("row");
                writer.WriteAttributeString("r", rowName);
                for (int col = 0; col <= this.m_maxColIndex; ++col)
                {
                    int index;
                    if (!this.m_sheetData[row].ColName2StringIndex.TryGetValue(col, out index))
                        continue;
                    writer.WriteStartElement("c");
                    writer.WriteAttributeString("r", Index2ColAddr(col) + rowName);
                    writer.WriteAttributeString("t", "s");
                    writer.WriteElementString("v", index.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Close();
        }
    }
}
