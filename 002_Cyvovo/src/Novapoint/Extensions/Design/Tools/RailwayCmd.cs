using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using Cyvovo.Novapoint.Core;
using log4net;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    /// <summary>
    /// What the railway tool hands to its report dialog: the task and its attached files, and the
    /// conversion between continuous and km stationing by the km table of the reference alignment
    /// (the attached file "&lt;reference alignment task&gt;_KmData.xml").
    /// </summary>
    public class RailwayCmd
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public bool IsKm { get; set; }

        public QuadriTaskDefinition TaskDefinition { get; set; }

        public bool IsFromTemplate { get; set; }

        public string ToolId { get; set; }

        public string[] MiscProjectFiles { get; set; }

        public Guid ReferenceAlignmentTaskGuid { get; set; }

        /// <summary>
        /// The km stationing ("KM 1+250.000") of a continuous value: the km table row whose
        /// begin &lt;= value &lt; end. Empty when no km table or row is found.
        /// </summary>
        public string StationContinous2Km(double station)
        {
            XmlDocument kmData = LoadKmData();
            if (kmData == null)
                return "";

            foreach (XmlNode row in kmData.DocumentElement.ChildNodes)
            {
                if (row.Name != "KmTable")
                    continue;
                int km = Convert.ToInt32(row["KmStation"].InnerText, CultureInfo.InvariantCulture);
                double begin = ToDouble(row["BegStation"].InnerText);
                double end = ToDouble(row["EndStation"].InnerText);
                if (station >= begin && station < end)
                    return String.Format(CultureInfo.InvariantCulture, "KM {0}+{1:000.000}", km, station - begin);
            }
            return "";
        }

        /// <summary>
        /// The continuous value of a km stationing ("KM 1+250.000", "1+250.5"): the begin of the
        /// km table row of that km plus the metres. NaN when it cannot be read or no row has that km.
        /// </summary>
        public double StationKM2Continous(string kmStation)
        {
            XmlDocument kmData = LoadKmData();
            if (kmData == null || kmStation == null)
                return Double.NaN;

            string text = kmStation.Trim();
            if (text.StartsWith("KM", StringComparison.OrdinalIgnoreCase))
                text = text.Substring(2).Trim();
            string[] parts = text.Split('+');
            int km;
            if (parts.Length != 2 || !Int32.TryParse(parts[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out km))
                return Double.NaN;
            double metres = ToDouble(parts[1].Trim());
            if (Double.IsNaN(metres))
                return Double.NaN;

            foreach (XmlNode row in kmData.DocumentElement.ChildNodes)
            {
                if (row.Name == "KmTable" && Convert.ToInt32(row["KmStation"].InnerText, CultureInfo.InvariantCulture) == km)
                    return ToDouble(row["BegStation"].InnerText) + metres;
            }
            return Double.NaN;
        }

        private XmlDocument LoadKmData()
        {
            if (MiscProjectFiles == null)
                return null;
            string name = ReferenceAlignmentTaskGuid.ToString() + "_KmData.xml";
            foreach (string file in MiscProjectFiles)
            {
                if (file == null || !file.EndsWith(name, StringComparison.OrdinalIgnoreCase) || !File.Exists(file))
                    continue;
                var document = new XmlDocument();
                document.XmlResolver = null;
                document.Load(file);
                return document;
            }
            m_Log.Error("Could not read KM stationing from task - KmData XML file could not be found");
            return null;
        }

        private static double ToDouble(string text)
        {
            double value;
            if (Double.TryParse(text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                return value;
            return Double.NaN;
        }
    }
}
