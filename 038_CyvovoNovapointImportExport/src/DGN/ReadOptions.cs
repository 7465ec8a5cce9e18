/*
 * Stores DGN import settings and converts them to and from an XML string. The settings live in a
 * list of level records and in one options wrapper object. Deserialize walks the root's child
 * elements and fills LevelInfos and the wrapper, and Serialize writes the same element and
 * attribute names back, so a saved string reads back into the same values. UpdateToDgnOptions
 * copies base-class values (phase, dates, user-defined attributes) and the level list into that
 * wrapper, so it belongs after the options are edited and before the wrapper is used. Reset
 * empties the lists and resets the wrapper.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.ImportExport.DGN {
    internal class ReadOptions : ReadOptionsBase {
        /// <summary>
        /// Returns the same wrapper instance held in m_importOptions, so changes made through it
        /// are changes to this object's state.
        /// </summary>
        public DgnImportOptionsWrapper DngImportOptions => m_importOptions;

        /// <summary>
        /// Of the three lists, only LevelInfos is read and written by the XML methods; ViewInfos
        /// and ModelInfos are only cleared by Reset here.
        /// </summary>
        public List<LevelInfo> LevelInfos = new List<LevelInfo>();
        public List<ViewInfo> ViewInfos = new List<ViewInfo>();
        public List<ModelInfo> ModelInfos = new List<ModelInfo>();

        /// <summary>
        /// Created once per instance and never replaced; Reset, Deserialize and UpdateToDgnOptions
        /// all change it in place.
        /// </summary>
        private DgnImportOptionsWrapper m_importOptions = new DgnImportOptionsWrapper();

        /// <summary>
        /// Empty override, so disposing leaves the lists and the wrapper as they are.
        /// </summary>
        public override void Dispose() {
        }

        public void UpdateToDgnOptions() {
            // Date and shape state are reset before copying; EndDate is written only when
            // IsEndDateSet, so otherwise the wrapper keeps what ResetDate left.
            m_importOptions.ResetDate();
            m_importOptions.ResetShape();

            m_importOptions.Phase = Phase;
            m_importOptions.StartDate = StartDate;
            if (IsEndDateSet)
                m_importOptions.EndDate = EndDate;

            // The user attribute fields and IsDefined are copied only for AttrFromUsers; for any
            // other origin the wrapper keeps its earlier values for them.
            if (AttributeOrign == AttributeOrigns.AttrFromUsers) {
                m_importOptions.IsDefined = true;
                m_importOptions.ElevationDelta = ElevationDelta;
                m_importOptions.HeightReference = HeightReference;
                m_importOptions.HorizontalAccuracy = HorizontalAccuracy;
                m_importOptions.HorizontalMeasureMethod = HorizontalMeasureMethod;
                m_importOptions.Visibility = Visibility;
                m_importOptions.Medium = Medium;
                m_importOptions.Tolerance = Tolerance;
                m_importOptions.VerticalAccuracy = VerticalAccuracy;
                m_importOptions.VerticalMeasureMethod = VerticalMeasureMethod;
            }

            // Both level-derived settings are built from the same LevelInfos list, so levels must
            // be loaded first.
            m_importOptions.SetLevelInclude(LevelInfos);
            m_importOptions.SetLevelMergeTriangle(LevelInfos);

            // Conic import comes from the application's feature toggle on every call, never from
            // saved XML.
            m_importOptions.ImportConicElements = ApplicationBase.Instance.Environment.FeatureToggles.EnableConicCurves;
        }

        public override void Reset() {
            base.Reset();

            LevelInfos.Clear();
            ViewInfos.Clear();
            ModelInfos.Clear();
            // Goes through the property, so this resets the same object as m_importOptions.
            DngImportOptions.Reset();
        }

        public override bool Deserialize(String s) {
            // Blank input returns false with nothing changed; LevelInfos is cleared before
            // LoadXml, so malformed XML throws after the level list is already empty.
            if (String.IsNullOrWhiteSpace(s))
                return false;

            LevelInfos.Clear();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(s);
            var culture = CultureInfo.InvariantCulture;

            // Only element children of the root are visited and the root's name is not checked;
            // unknown names are skipped, and a section that is absent leaves its wrapper fields at
            // their previous values.
            foreach (XmlElement element in doc.DocumentElement.ChildNodes.OfType<XmlElement>()) {
                if (element.Name == "LevelSetting") {
                    // Every child node, including text or comment nodes, gets a LevelInfo, which
                    // is kept only when read returns true.
                    foreach (XmlNode node in element.ChildNodes) {
                        LevelInfo li = new LevelInfo();
                        if (li.read(node))
                            LevelInfos.Add(li);
                    }
                } else if (element.Name == "CellSetting") {
                    // Flags compare case-insensitively with "true": "TRUE" gives true, "yes" or
                    // "1" give false, and a missing attribute gives false.
                    if (element.HasAttribute("explodeCell"))
                        m_importOptions.ExplodeCell = String.Compare("true", element.GetAttribute("explodeCell"), true) == 0;
                    else
                        m_importOptions.ExplodeCell = false;

                    if (element.HasAttribute("explodeSharedCell"))
                        m_importOptions.ExplodeSharedCell = String.Compare("true", element.GetAttribute("explodeSharedCell"), true) == 0;
                    else
                        m_importOptions.ExplodeSharedCell = false;

                    if (element.HasAttribute("mergePoint"))
                        m_importOptions.MergePointOfTheSameCell = (String.Compare("true", element.GetAttribute("mergePoint"), true) == 0);
                    else
                        m_importOptions.MergePointOfTheSameCell = false;
                    if (element.HasAttribute("mergeCurve"))
                        m_importOptions.MergeCurveOfTheSameCell = (String.Compare("true", element.GetAttribute("mergeCurve"), true) == 0);
                    else
                        m_importOptions.MergeCurveOfTheSameCell = false;
                    if (element.HasAttribute("mergeSurface"))
                        m_importOptions.MergeSurfaceOfTheSameCell = (String.Compare("true", element.GetAttribute("mergeSurface"), true) == 0);
                    else
                        m_importOptions.MergeSurfaceOfTheSameCell = false;
                } else if (element.Name == "PointSetting") {
                    // Unlike the cell flags, a missing convert2PointCloud defaults to true.
                    if (element.HasAttribute("convert2PointCloud"))
                        m_importOptions.Convert2PointCloud = (String.Compare("true", element.GetAttribute("convert2PointCloud"), true) == 0);
                    else
                        m_importOptions.Convert2PointCloud = true;
                    double v;
                    // A missing attribute yields an empty string, so parsing fails and 0.5 is
                    // used; with invariant culture and thousands allowed, "1,250.5" reads as
                    // 1250.5.
                    if (double.TryParse(element.GetAttribute("maxDistanceBetweenNearestPoint"), NumberStyles.Float | NumberStyles.AllowThousands, culture, out v))
                        m_importOptions.MaximumDistanceBetweenTwoNearestPointInPointCloud = v;
                    else
                        m_importOptions.MaximumDistanceBetweenTwoNearestPointInPointCloud = 0.5;

                    int vv;
                    // Parsed with the current culture's default rules; missing or invalid text
                    // gives 100.
                    if (int.TryParse(element.GetAttribute("minNumberOfPointPerCloud"), out vv))
                        m_importOptions.MinimunNumberOfPointPerLayer = vv;
                    else
                        m_importOptions.MinimunNumberOfPointPerLayer = 100;
                } else if (element.Name == "MergeTriangleSetting") {
                    if (element.HasAttribute("convert2TriangleMesh"))
                        m_importOptions.Convert2TriangleMesh = (String.Compare("true", element.GetAttribute("convert2TriangleMesh"), true) == 0);
                    else
                        m_importOptions.Convert2TriangleMesh = true;
                } else if (element.Name == "SurfaceSetting") {
                    // Rule-only is set first and replaced only when the method text parses as the
                    // enum; Enum.TryParse here is case-sensitive and also accepts numeric strings.
                    m_importOptions.ReadSurfaceMethod = DgnImportOptionsWrapper.tagReadSurfaceMethod.eReadMethodRuleOnly;
                    DgnImportOptionsWrapper.tagReadSurfaceMethod eReadSurfaceMethod;
                    if (element.HasAttribute("method")) {
                        if (Enum.TryParse(element.GetAttribute("method"), out eReadSurfaceMethod))
                            m_importOptions.ReadSurfaceMethod = eReadSurfaceMethod;
                    }
                    if (element.HasAttribute("includeRule"))
                        m_importOptions.IncludeRuleElement = (String.Compare("true", element.GetAttribute("includeRule"), true) == 0);
                    else
                        m_importOptions.IncludeRuleElement = false;
                    if (element.HasAttribute("closeCurve2Surface"))
                        m_importOptions.ConvertClosedPolylineToSurface = (String.Compare("true", element.GetAttribute("closeCurve2Surface"), true) == 0);
                    else
                        m_importOptions.ConvertClosedPolylineToSurface = false;
                } else if (element.Name == "SelectedModel") {
                    // On a parse failure SelectedModel keeps its previous value.
                    ulong vInt = 0;
                    if (ulong.TryParse(element.InnerText, out vInt))
                        m_importOptions.SelectedModel = vInt;
                } else if (element.Name == "AttachmentLevel") {
                    var vInt = 1;
                    // On a parse failure AttachmentLevel keeps its previous value.
                    if (Int32.TryParse(element.InnerText, out vInt))
                        m_importOptions.AttachmentLevel = vInt;
                }
            }

            // Applied after the loop whatever the XML held, matching UpdateToDgnOptions.
            m_importOptions.ImportConicElements = ApplicationBase.Instance.Environment.FeatureToggles.EnableConicCurves;

            // True even when the root had no recognised elements.
            return true;
        }

        [SuppressMessage("Microsoft.Performance", "CA1806")]
        public override String Serialize() {
            StringWriter sw = new StringWriter();
            // The writer buffers into sw; it is closed before sw is read so that all output has
            // reached it.
            XmlWriter xw = XmlWriter.Create(sw);
            var culture = CultureInfo.InvariantCulture;

            xw.WriteStartDocument();
            xw.WriteStartElement("DgnSetting");

            // level info ///////////////////////////////////
            xw.WriteStartElement("LevelSetting");
            foreach (var item in LevelInfos) {
                // Each level gets its own LevelInfo wrapper element, and its contents come from
                // item.write; Deserialize passes each such child node to LevelInfo.read.
                xw.WriteStartElement("LevelInfo");
                item.write(xw);
                xw.WriteEndElement();
            }
            xw.WriteEndElement();


            xw.WriteStartElement("CellSetting");
            // Booleans are written in lowercase, which the case-insensitive comparison in
            // Deserialize reads back.
            xw.WriteAttributeString("explodeCell", m_importOptions.ExplodeCell ? "true" : "false");
            xw.WriteAttributeString("explodeSharedCell", m_importOptions.ExplodeSharedCell ? "true" : "false");
            xw.WriteAttributeString("mergePoint", m_importOptions.MergePointOfTheSameCell ? "true" : "false");
            xw.WriteAttributeString("mergeCurve", m_importOptions.MergeCurveOfTheSameCell ? "true" : "false");
            xw.WriteAttributeString("mergeSurface", m_importOptions.MergeSurfaceOfTheSameCell ? "true" : "false");
            xw.WriteEndElement();

            xw.WriteStartElement("PointSetting");
            xw.WriteAttributeString("convert2PointCloud", m_importOptions.Convert2PointCloud ? "true" : "false");
            // Invariant culture keeps "." as the decimal separator, matching the invariant parse
            // on reading.
            xw.WriteAttributeString("maxDistanceBetweenNearestPoint", m_importOptions.MaximumDistanceBetweenTwoNearestPointInPointCloud.ToString(culture));
            xw.WriteAttributeString("minNumberOfPointPerCloud", m_importOptions.MinimunNumberOfPointPerLayer.ToString(culture));
            xw.WriteEndElement();

            xw.WriteStartElement("MergeTriangleSetting");
            xw.WriteAttributeString("convert2TriangleMesh", m_importOptions.Convert2TriangleMesh ? "true" : "false");
            xw.WriteEndElement();

            xw.WriteStartElement("SurfaceSetting");
            // Written as the enum member name, for example eReadMethodRuleOnly, which
            // Enum.TryParse turns back into the value.
            xw.WriteAttributeString("method", m_importOptions.ReadSurfaceMethod.ToString());
            xw.WriteAttributeString("includeRule", m_importOptions.IncludeRuleElement ? "true" : "false");
            xw.WriteAttributeString("closeCurve2Surface", m_importOptions.ConvertClosedPolylineToSurface ? "true" : "false");
            xw.WriteEndElement();

            // Both are written as element text, which Deserialize reads from InnerText.
            xw.WriteElementString("SelectedModel", m_importOptions.SelectedModel.ToString());
            xw.WriteElementString("AttachmentLevel", m_importOptions.AttachmentLevel.ToString());

            xw.WriteEndElement();
            xw.WriteEndDocument();

            xw.Flush();
            // Close also completes any pending output before sw.ToString builds the result.
            xw.Close();
            sw.Flush();
            return sw.ToString();
        }
    }
}
