/*
 * Builds a KML document in memory while objects are rendered, converts coordinates from a
 * projected source system to geographic output, and saves the file at the end. BeginRendering
 * creates the kml/Document/Folder skeleton and clears the rendered-object list. Callers then call
 * EnsureTransformationAvailable for an object's model before using Transform, GetCoordinates or
 * the Handle*CoordinatesToKmlLine methods, all of which read the shared operation fields it sets.
 * Colours gathered through SetColorsUsedPoly/Curve become Style elements in EndRendering, which
 * also adds a screen overlay and writes XMLDoc to FilePath.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.PresentAs.RibbonUI;


namespace Cyvovo.Novapoint.Core.UI 
{
    /// <summary/>
    public class KMLRenderTarget : IRenderTarget
    {
        /// <summary>
        /// The two lists hold distinct colour strings in first-use order. CreateStyles later uses
        /// each string as both a Style id and its colour value.
        /// </summary>
        List<string> m_ColorCodesUsedPolyLine = new List<string>();
        List<string> m_ColorCodesUsedCurve = new List<string>();
        /// <summary>
        /// Set once a direct operation to 4326 is found. After that, Transform skips the second
        /// conversion step. It is not reset per model.
        /// </summary>
        private bool m_hasDirectTransformation;
        private int m_FromEpsgProjected;
        private CoordinateOperation m_CoordinateOperationProjected;
        private CoordinateOperation m_CoordinateOperationVertical;
        public string FilePath;
        /// <summary>
        /// Captured in BeginRendering so that number formatting can swap this separator for "." in
        /// coordinate text.
        /// </summary>
        string m_systemDesimalSeperator;
        /// <summary>
        /// The intermediate EPSG code chosen by FindMiddleCRSGivenConfig. Transform derives the
        /// UtmToGeo3D argument from it.
        /// </summary>
        private int m_toEpsgProjected;
        /// <summary>
        /// Handle2DCoordinatesToKmlLine passes this as the z value, so 2D points are stored with z
        /// = -999999.
        /// </summary>
        private const double OriinalValue = -999999;
        /// <summary/>
        public Dictionary<IModel, KeyValuePair<CoordinateOperation, CoordinateOperation>> m_transformationHolder = new Dictionary<IModel, KeyValuePair<CoordinateOperation, CoordinateOperation>>();
        /// <summary/>
        public List<Point3D> m_coordianteHolder = new List<Point3D>();



        /// <summary></summary>
        public void BeginRendering()
        {



            // Only the rendered-object list is reset here. The colour lists, the buffered
            // coordinates and the cached transformations carry over if the instance is reused.
            m_RenderedObjects.Clear();
            m_systemDesimalSeperator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;


            // Each run starts a fresh document. Any earlier document that was not saved with
            // EndRendering is dropped.
            XMLDoc = new XmlDocument();

            XmlDeclaration xDecl = XMLDoc.CreateXmlDeclaration("1.0", "utf-8", null);
            xDecl.Standalone = "yes";

            XmlElement kmlElement = XMLDoc.CreateElement("kml");
            kmlElement.SetAttribute("xmlns", "http://www.opengis.net/kml/2.2");
            kmlElement.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            kmlElement.SetAttribute("xsi:schemaLocation", "http://www.opengis.net/kml/2.2 http://schemas.opengis.net/kml/2.2.0/ogckml22.xsd");

            // DocumentElement is still null at this point, so InsertBefore appends the
            // declaration, and the kml root is then appended after it.
            XMLDoc.InsertBefore(xDecl, XMLDoc.DocumentElement);
            XMLDoc.AppendChild(kmlElement);

            // DocElement is kept because EndRendering later appends styles and the overlay to it,
            // after the Folder.
            DocElement = CreateSon(kmlElement, "Document");

            SetNameValuesToDocument(DocElement, "Name", "Quadri");
            SetNameValuesToDocument(DocElement, "open", "1");
            SetNameValuesToDocument(DocElement, "description", "Exported by Quadri");

            // XMLStartElement is the Folder that callers are expected to fill with placemarks, and
            // it is exposed publicly for that.
            XMLStartElement = CreateSon(DocElement, "Folder");
            CreateSon(XMLStartElement, "name").InnerXml = "KlmPlacemark";
            CreateSon(XMLStartElement, "description");
        }
        /// <summary></summary>
        public void EndRendering()
        {
            // Styles are written only at the end because colours are collected as objects render.
            // They land after the Folder inside Document.
            CreateStyles(XMLDoc, DocElement);
            WriteTheLengend();
            // FilePath must be set before this call. The save uses the document built since the
            // last BeginRendering.
            XMLDoc.Save(FilePath);
        }


        /// <summary></summary>
        public void CreateStyles(XmlDocument xDoc, XmlElement docNode)
        {
            // For example, with the polygon colours ["ff0000ff"] the loop emits Style
            // id="ff0000ff" holding PolyStyle/color "ff0000ff".
            for (int i = 0; i < m_ColorCodesUsedPolyLine.Count; i++)
            {
                XmlElement polyElement = CreateSon(docNode, "Style");
                string currentString = m_ColorCodesUsedPolyLine[i];
                polyElement.SetAttribute("id", currentString);
                XmlElement subPolyElement = CreateSon(polyElement, "PolyStyle");
                CreateSon(subPolyElement, "color").InnerXml = currentString;
            }

            // Curve colours get a LineStyle instead of a PolyStyle, with otherwise the same
            // layout.
            for (int i = 0; i < m_ColorCodesUsedCurve.Count; i++)
            {
                XmlElement curveElement = CreateSon(docNode, "Style");
                string currentString = m_ColorCodesUsedCurve[i];
                curveElement.SetAttribute("id", currentString);
                XmlElement subCurveElement = CreateSon(curveElement, "LineStyle");
                CreateSon(subCurveElement, "color").InnerXml = currentString;
            }
        }

        /// <summary></summary>
        /// <param name="owner"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public void CreateAttributeOnElement(XmlElement owner, string name, string value)
        {
            // The second argument of XmlDocument.CreateAttribute is a namespace URI, so "value"
            // becomes the attribute's namespace and the attribute value stays empty.
            XmlAttribute newAttribute = XMLDoc.CreateAttribute(name, value);
            owner.Attributes.Append(newAttribute);
        }

        /// <summary></summary>
        /// <param name="father"></param>
        /// <param name="son"></param>
        /// <returns></returns>
        public XmlElement CreateSon(XmlElement father, string son)
        {
            // Creates the element through XMLDoc, so the father passed in must belong to the same
            // document, or AppendChild throws.
            XmlElement newNode = XMLDoc.CreateElement(son);
            father.AppendChild(newNode);
            return newNode;
        }

        /// <summary></summary>
        /// <param name="father"></param>
        /// <param name="sonName"></param>
        /// <param name="sonValue"></param>
        /// <returns></returns>
        public XmlElement CreateSon(XmlElement father, string sonName, string sonValue)
        {
            // sonValue goes to XmlDocument.CreateElement as the namespace URI. No text content is
            // added to the element.
            XmlElement sonElement = XMLDoc.CreateElement(sonName, sonValue);
            father.AppendChild(sonElement);
            return sonElement;
        }

        /// <summary></summary>
        /// <param name="docNode"></param>
        /// <param name="nameString"></param>
        /// <param name="valueString"></param>
        public void SetNameValuesToDocument(XmlElement docNode, string nameString, string valueString)
        {
            // Unlike CreateSon with a value, this method adds a real text node, so the value
            // appears as element content.
            XmlElement nameElement = XMLDoc.CreateElement(nameString);
            XmlText nameText = XMLDoc.CreateTextNode(valueString);
            docNode.AppendChild(nameElement);
            nameElement.AppendChild(nameText);
        }

        /// <summary></summary>
        /// <param name="inputColor"></param>
        public void SetColorsUsedPoly(string inputColor)
        {
            // List.Contains is a linear scan, so each call costs time in proportion to the number
            // of distinct colours seen so far.
            if (!m_ColorCodesUsedPolyLine.Contains(inputColor))
            {
                m_ColorCodesUsedPolyLine.Add(inputColor);
            }
        }

        /// <summary></summary>
        /// <param name="inputColor"></param>
        public void SetColorsUsedCurve(string inputColor)
        {
            if (!m_ColorCodesUsedCurve.Contains(inputColor))
            {
                m_ColorCodesUsedCurve.Add(inputColor);
            }
        }

        /// <summary>
        /// Appends a ScreenOverlay to Document with fixed placement values and no link to the
        /// collected colours.
        /// </summary>
        private void WriteTheLengend()
        {
            XmlElement ScreenOverlayE = CreateSon(DocElement, "ScreenOverlay");
            ScreenOverlayE.SetAttribute("id", "Brimeto Legend");
            CreateSon(ScreenOverlayE, "name").InnerXml = "Legend";
            CreateSon(ScreenOverlayE, "visibility").InnerXml = "1";

            // Here href is written as an attribute of Icon, not as a child element.
            CreateSon(ScreenOverlayE, "Icon").SetAttribute("href", "http://www.opengis.net/kml/2.2");

            // The fraction units (0,1) pick the overlay image's anchor point, and screenXY below
            // places that point 10 pixels in from the screen's left edge and 10 inset pixels from
            // its top.
            XmlElement overlayXYElement = CreateSon(ScreenOverlayE, "overlayXY");
            overlayXYElement.SetAttribute("x", "0");
            overlayXYElement.SetAttribute("y", "1");
            overlayXYElement.SetAttribute("xunits", "fraction");
            overlayXYElement.SetAttribute("yunits", "fraction");

            XmlElement screenXYElement = CreateSon(ScreenOverlayE, "screenXY");
            screenXYElement.SetAttribute("x", "10");
            screenXYElement.SetAttribute("y", "10");
            screenXYElement.SetAttribute("xunits", "pixels");
            screenXYElement.SetAttribute("yunits", "insetPixels");

            XmlElement sizeXElement = CreateSon(ScreenOverlayE, "sizeX");
            sizeXElement.SetAttribute("x", "-1");
            sizeXElement.SetAttribute("y", "-1");
            sizeXElement.SetAttribute("xunits", "fraction");
            sizeXElement.SetAttribute("yunits", "fraction");
        }

        /// <summary></summary>
        /// <param name="objectItem"></param>
        /// <param name="fromEpsgProjected"></param>
        /// <param name="fromEpsgVertical"></param>
        /// <returns></returns>
        public bool EnsureTransformationAvailable(IObjectItem objectItem, int fromEpsgProjected, int fromEpsgVertical)
        {
            // On a cache hit, both operations are restored into the current fields, which is what
            // Transform reads.
            if (m_transformationHolder.ContainsKey(objectItem.Model))
            {
                var kvp = m_transformationHolder[objectItem.Model];
                m_CoordinateOperationProjected = kvp.Key;
                m_CoordinateOperationVertical = kvp.Value;
                return true;
            }

            // With no manager available, rendering is cancelled through CancelRendering and false
            // is returned.
            var copManager = CoordinateOperationsManager.Instance();
            if (copManager == null)
            {
                MessageBox.Show(KMLResources.NonValidTransform);
                CancelRendering.IsCanceled = true;
                return false;
            }

            // Only the first operation the manager returns for each source/target pair is used.
            int toEpsgProjected = 4326;
            foreach (var copProjected in copManager.GetOperationsProjected(fromEpsgProjected, toEpsgProjected))
            {
                m_CoordinateOperationProjected = copProjected;
                m_hasDirectTransformation = true;
                break;
            }

            // If there is no direct route, the projection goes to an intermediate system chosen by
            // country, and Transform finishes the conversion.
            if (m_hasDirectTransformation == false)
            {
                m_toEpsgProjected = FindMiddleCRSGivenConfig();
                foreach (var copProjected in copManager.GetOperationsProjected(fromEpsgProjected, m_toEpsgProjected))
                {
                    m_CoordinateOperationProjected = copProjected;
                    break;
                }
            }

            // The check is on the shared field, so it only fails when no operation has been found
            // yet on this instance.
            if (m_CoordinateOperationProjected == null)
            {
                MessageBox.Show(KMLResources.NonValidTransform);
                CancelRendering.IsCanceled = true;
                return false;
            }

            // Kept for Transform, which passes it to the adapter as the source code.
            m_FromEpsgProjected = fromEpsgProjected;


            // m_CoordinateOperationVertical is not looked up in this method, so the cached pair
            // holds whatever that field currently holds.
            var kvp1 = new KeyValuePair<CoordinateOperation, CoordinateOperation>(m_CoordinateOperationProjected, m_CoordinateOperationVertical);
            if (!m_transformationHolder.ContainsKey(objectItem.Model))
            {
                m_transformationHolder.Add(objectItem.Model, kvp1);
            }

            return true;
        }


        /// <summary>
        /// Returns 3047 when the application's country code is exactly "Finland", and 3045
        /// otherwise.
        /// </summary>
        private int FindMiddleCRSGivenConfig()
        {
            if (Cyvovo.Core.Application.ApplicationBase.Instance.Environment.CountryCode == "Finland")
            {
                return 3047;
            }
            else
            {
                return 3045;
            }
        }

        /// <summary></summary>
        public void Transform(double x, double y, double z, out double xOut, out double yOut, out double zOut)
        {
            double zInput = z;
            // For example, 3045 - 3012 = 33 and 3047 - 3012 = 35. This value is the last argument
            // to UtmToGeo3D.
            int middleCsIdUtm = m_toEpsgProjected - 3012;

            // The operation always receives z = 0. Its z result goes into zInput, and the input z
            // is not transformed.
            m_CoordinateOperationProjected.Adapter.PerformCoordinateOperation(m_FromEpsgProjected, x, y, 0, m_CoordinateOperationProjected, out xOut, out yOut, out zInput);

            // Without a direct operation, the intermediate result is converted further. Note that
            // y and x are passed and received in swapped order.
            if (!m_hasDirectTransformation)
            {
                UTMTransformationWrapper.UtmToGeo3D(out yOut, out xOut, out zInput, yOut, xOut, zInput, middleCsIdUtm);
            }

            // The output height is always the caller's z, unchanged.
            zOut = z;
        }


        /// <summary></summary>
        public void CloseTransObject()
        {
            // Disposes only the projected operation's adapter. The field keeps its reference and
            // the per-model cache still holds the same operation.
            if (m_CoordinateOperationProjected != null)
            {
                m_CoordinateOperationProjected.Adapter.Dispose(); //Dispose when not used. 
            }
        }


        /// <summary></summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void Handle2DCoordinatesToKmlLine(double x, double y)
        {
            double xOut, yOut, zOut;
            // Uses the sentinel so that the stored point's z marks it as having no height.
            double zInput = OriinalValue;
            Transform(x, y, zInput, out xOut, out yOut, out zOut);
            SaveCoordinates(xOut, yOut, zOut);
        }

        private void SaveCoordinates(double x, double y, double z)
        {
            Point3D p = new Point3D(x, y, z);
            m_coordianteHolder.Add(p);
        }

        /// <summary></summary>
        public void WriteAllCoordinatesToString()
        {
            // Rebuilds the text from scratch each call, from every buffered point. The buffer
            // itself is not cleared.
            CoordinateHolder = "";
            for (int i = 0; i < m_coordianteHolder.Count; i++)
            {
                WriteCoordinatesToString(i);
            }
        }

        /// <summary></summary>
        /// <param name="index"></param>
        public void WriteCoordinatesToString(int index)
        {
            // Uses current-culture ToString and then swaps the separator. For example, 12.5 in a
            // culture that uses "," formats as "12,5" and is stored as "12.5".
            string x = m_coordianteHolder[index].X.ToString().Replace(m_systemDesimalSeperator, ".");
            string y = m_coordianteHolder[index].Y.ToString().Replace(m_systemDesimalSeperator, ".");
            string z = m_coordianteHolder[index].Z.ToString().Replace(m_systemDesimalSeperator, ".");
            string Point = x + "," + y + "," + z;
            // Each point is written as "\nx,y,z", so the text starts with a newline. Repeated +=
            // gives quadratic string building for large point counts.
            CoordinateHolder += "\n" + Point;
        }

        /// <summary></summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        /// <returns></returns>
        public string GetCoordinates(double x, double y, double z)
        {
            double xOut, yOut, zOut;
            Transform(x, y, z, out xOut, out yOut, out zOut);

            // GetCoordinates does the same transform as the Handle* methods but returns the text
            // directly instead of buffering the point.
            string xOutString = xOut.ToString().Replace(m_systemDesimalSeperator, ".");
            string yOutString = yOut.ToString().Replace(m_systemDesimalSeperator, ".");
            string zOutString = zOut.ToString().Replace(m_systemDesimalSeperator, ".");

            return xOutString + "," + yOutString + "," + zOutString;
        }

        /// <summary></summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        public void Handle3DCoordinatesToKmlLine(double x, double y, double z)
        {
            double xOut, yOut, zOut;
            Transform(x, y, z, out xOut, out yOut, out zOut);
            SaveCoordinates(xOut, yOut, zOut);
        }

        /// <summary></summary>
        public DrawingArea DrawingArea { get; set; }
        /// <summary></summary>
        public ViewportBase Viewport { get; set; }
        /// <summary></summary>
        public IDrawingCache DrawingCacheRegister { get; private set; }
        /// <summary></summary>
        public XmlDocument XMLDoc { get; set; }
        /// <summary></summary>
        public XmlElement XMLStartElement { get; set; }
        private XmlElement DocElement { get; set; }
        /// <summary></summary>
        public int Counter { get; set; }
        /// <summary></summary>
        public string CoordinateHolder { get; set; }

        /// <summary>
        /// Created lazily on first access, so CancelRendering is never null.
        /// EnsureTransformationAvailable sets IsCanceled on it when it fails.
        /// </summary>
        private CancelRendering m_CancelRendering;
        /// <summary></summary>
        public CancelRendering CancelRendering
        {
            get
            {
                if (m_CancelRendering == null)
                {
                    m_CancelRendering = new DefaultCancelRenderingImpl();
                }
                return m_CancelRendering;
            }
        }

        /// <summary>
        /// Plain list, so IsRendered is a linear search, and MarkRendered does not prevent
        /// duplicate ids.
        /// </summary>
        private List<ulong> m_RenderedObjects = new List<ulong>();
        /// <summary></summary>
        public bool IsRendered(ulong objectId)
        {
            return m_RenderedObjects.Contains(objectId);
        }
        /// <summary></summary>
        public void MarkRendered(ulong objectId)
        {
            m_RenderedObjects.Add(objectId);
        }
    }
}
