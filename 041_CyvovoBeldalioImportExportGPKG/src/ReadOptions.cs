using System.IO;
using System.Linq;
using System.Xml;
using Cyvovo.Beldalio.Core.IO.Geopackage;
using Cyvovo.Beldalio.Tools;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Beldalio.ImportExport.GPKG
{
    /// <summary>
    /// Options for the Geopackage reader
    /// </summary>
    public class ReadOptions : ReadOptionsBase
    {
        protected ReadOptionsWrapper m_gpkgOptions = new ReadOptionsWrapper();

        public ReadOptionsWrapper GpkgOptions => m_gpkgOptions;

        /// <summary>
        /// Write the options from currentr state to ReadOptionsWrapper (as used in reading of Geopackage)
        /// </summary>
        public void UpdateToGpkgOptions()
        {
            // Copies the current dialog state into the wrapper used by the GeoPackage reader.
            m_gpkgOptions.Phase = Phase;

            m_gpkgOptions.StartDate = StartDate;
            // Without a set end date the wrapper gets null, so no previous end date survives.
            if (IsEndDateSet)
                m_gpkgOptions.EndDate = EndDate;
            else
                m_gpkgOptions.EndDate = null;

            // Attribute values are passed only when they come from the interface; otherwise
            // IsDefined is false and the other attribute fields keep whatever they held.
            if (AttributeOrign == AttributeOrigns.Interface)
            {
                m_gpkgOptions.IsDefined = true;
                m_gpkgOptions.ElevationDelta = ElevationDelta;
                m_gpkgOptions.HeightReference = HeightReference;
                m_gpkgOptions.HorizontalAccuracy = HorizontalAccuracy;
                m_gpkgOptions.HorizontalMeasureMethod = HorizontalMeasureMethod;
                m_gpkgOptions.Visibility = Visibility;
                m_gpkgOptions.Medium = Medium;
                m_gpkgOptions.Tolerance = Tolerance;
                m_gpkgOptions.VerticalAccuracy = VerticalAccuracy;
                m_gpkgOptions.VerticalMeasureMethod = VerticalMeasureMethod;
            }
            else
                m_gpkgOptions.IsDefined = false;
        }

        //*********************** Serialize/ deserialize

        /// <summary>
        /// Serialize the options to a XML string
        /// </summary>
        /// <returns>An XML string</returns>
        public override string Serialize()
        {
            using (var sw = new StringWriter())
            {
                using (var xw = XmlWriter.Create(sw))
                {
                    xw.WriteStartDocument();
                    xw.WriteStartElement("GpkgSetting");  //Inner Format root element
                    xw.WriteStartElement("FeatureExistence");
                    xw.WriteAttributeString("startDateAttr", m_gpkgOptions.StartDateAttr);
                    xw.WriteAttributeString("endDateAttr", m_gpkgOptions.EndDateAttr);
                    xw.WriteEndElement();  //FeatureExistence
                    xw.WriteEndElement();  //GpkgSetting
                    xw.WriteEndDocument();
                    xw.Flush();
                    xw.Close();
                }
                sw.Flush();
                return sw.ToString();
            }
        }

        /// <summary>
        /// Read the options from an XMl string
        /// </summary>
        /// <param name="s">Options in XML format</param>
        /// <returns>Success</returns>
        public override bool Deserialize(string s)
        {
            // An empty string leaves the current options unchanged and reports false.
            if (string.IsNullOrWhiteSpace(s))
                return false;    // By default use no custom reader settings
            var xmlDoc = new XmlDocument();
            // Malformed XML throws here instead of returning false.
            xmlDoc.LoadXml(s);
            // Unknown child elements are ignored; a missing attribute yields an empty string, not
            // null.
            foreach (var element in xmlDoc.DocumentElement.ChildNodes.OfType<XmlElement>())  // Inner Format root element "GpkgSetting"
            {
                if ("FeatureExistence" == element.Name)
                {
                    m_gpkgOptions.StartDateAttr = element.GetAttribute("startDateAttr");
                    m_gpkgOptions.EndDateAttr = element.GetAttribute("endDateAttr");
                }
            }
            return true;
        }
    }
}
