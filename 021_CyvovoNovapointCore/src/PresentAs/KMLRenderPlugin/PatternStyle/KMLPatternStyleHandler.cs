/*
 * Exports pattern-style objects to KML. BeginRenderObject filters the object, checks the
 * transformation, marks the object as rendered and opens a styled Placemark that is kept in a
 * field. Vertices are forwarded to the shared KMLRenderTarget, and endDrawPrimitive uses the
 * primitive type to decide how the collected coordinates become geometry. Labelled feature
 * primitives become one LineString, while world symbol primitives are split into two-point
 * segments grouped in a MultiGeometry. The target's vertex list is cleared at the end of every
 * primitive.
 */
using System;
using Cyvovo.Novapoint.Core.UI.CadStyles;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Beldalio.Core.UI;
using Cyvovo.Novapoint.Core.UI;
using System.Xml;
using System.Runtime;

namespace Cyvovo.Novapoint.Core.PresentAs.KMLRenderPlugin.PatternStyle
{
    class KMLPatternStyleHandler : PatternStyleRenderHandlerBase
    {
        /// <summary>
        /// Opened by BeginRenderObject; each later primitive of the object adds its geometry under
        /// it.
        /// </summary>
        private XmlElement placemark;
        private XmlElement coordinateElement;
        private KMLRenderTarget m_kmlRenderTarget;
        /// <summary>
        /// Primitive type from beginDrawPrimitive, used by endDrawPrimitive to choose the geometry
        /// layout.
        /// </summary>
        private DrawPrimitiveType m_primitiveDraw;

        #region "RenderHandler implementation"

        #region "Lifetime methods"

        public override void BeginRendering(IRenderTarget renderTarget)
        {
            // Null for any target that is not a KMLRenderTarget; all other methods use this field.
            m_kmlRenderTarget = renderTarget as KMLRenderTarget;
        }

        public override void EndRendering()
        {
            // renderer is ready, no need to do anything here
        }

        #endregion

        public override bool CanRender(IObjectItem objectItem)
        {
            // The coordinates are transformed from the coordinate system of the object's model.
            return objectItem is IModelBasedObject;
        }

        #region "Draw PrimitiveType handling"

        public override void beginDrawPrimitive(DrawPrimitiveType stylePrimitiveType)
        {
            m_primitiveDraw = stylePrimitiveType;
        }

        public override void endDrawPrimitive()
        {
            // The colour is computed and registered again on every primitive, in addition to the
            // registration in BeginRenderObject.
            String hexColor = String.Format("{0:X2}{1:X2}{2:X2}{3:X2}", m_PatternStyleAttrs.Color.A, m_PatternStyleAttrs.Color.B, m_PatternStyleAttrs.Color.G, m_PatternStyleAttrs.Color.R);
            m_kmlRenderTarget.SetColorsUsedCurve(hexColor);
            // The whole coordinate list is written as a single LineString.
            if (m_primitiveDraw == DrawPrimitiveType.FeatureWorldLabeled)
            {
                m_kmlRenderTarget.WriteAllCoordinatesToString();
                WriteCoordinates(placemark);
            }
            else if (m_primitiveDraw == DrawPrimitiveType.SymbolWorld)
            {
                int StartcoordinateFeatue = 0;
                // A new MultiGeometry is added for each SymbolWorld primitive.
                XmlElement folderToWriteCoordinateAt = m_kmlRenderTarget.CreateSon(placemark, "MultiGeometry");
                // Coordinates are taken in pairs (0,1), (2,3) and so on, and each pair becomes its
                // own LineString. With five coordinates, two segments are written and the fifth is
                // left out, because 4+1 is not less than 5.
                while (StartcoordinateFeatue + 1 < (m_kmlRenderTarget.m_coordianteHolder.Count))
                {
                    m_kmlRenderTarget.WriteCoordinatesToString(StartcoordinateFeatue);
                    m_kmlRenderTarget.WriteCoordinatesToString(StartcoordinateFeatue + 1);
                    WriteCoordinates(folderToWriteCoordinateAt);
                    StartcoordinateFeatue = StartcoordinateFeatue + 2;
                }
            }
            // The clear runs for every type, so vertices of a primitive type not handled above are
            // discarded.
            m_kmlRenderTarget.m_coordianteHolder.Clear();

        }

        /// <summary>
        /// Appends LineString/coordinates under the given element using CoordinateHolder, then
        /// empties it. Each call therefore writes only the text produced since the previous one.
        /// </summary>
        private void WriteCoordinates(XmlElement folderToWriteCoordinateAt)
        {
            XmlElement linestring = m_kmlRenderTarget.CreateSon(folderToWriteCoordinateAt, "LineString");
            coordinateElement = m_kmlRenderTarget.CreateSon(linestring, "coordinates");
            coordinateElement.InnerXml = m_kmlRenderTarget.CoordinateHolder;
            m_kmlRenderTarget.CoordinateHolder = "";
        }

        public override void vertex2D(double x, double y)
        {
            m_kmlRenderTarget.Handle2DCoordinatesToKmlLine(x, y);
        }

        public override void vertex3D(double x, double y, double z)
        {
            m_kmlRenderTarget.Handle3DCoordinatesToKmlLine(x, y, z);
        }

        public override void vertex3DWithUndefinedZ(double x, double y, double z)
        {
            m_kmlRenderTarget.Handle3DCoordinatesToKmlLine(x, y, z);
        }

        public override void vertex4D(double x, double y, double z, double w)
        {
            m_kmlRenderTarget.Handle3DCoordinatesToKmlLine(x, y, z);
        }

        public override void index(uint index)
        {
        }
        #endregion

        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
        {

            // Only render alignments and patternStyles if it is pattern style or alignment
            if (traversalType != TraversalType.Alignment && traversalType != TraversalType.PatternStyle)
            {
                return false;
            }
            // The cast assumes CanRender accepted the object, and the model must be a QuadriModel.
            CoordinateSystemID crsID = (((IModelBasedObject)objectItem).Model as QuadriModel).Project.CRS;
            if (!m_kmlRenderTarget.EnsureTransformationAvailable(objectItem, crsID.ProjectedCrsId, crsID.VerticalCrsId))
            {
                return false;
            }
            // check if this object is rendred..
            if (m_kmlRenderTarget.IsRendered(objectItem.RuntimeId))
            {
                return false;
            }
            // Marking makes any later call for the same RuntimeId return false above.
            m_kmlRenderTarget.MarkRendered(objectItem.RuntimeId);

            // KML aabbggrr colour; the same string is the style id referenced by styleUrl.
            String hexColor = String.Format("{0:X2}{1:X2}{2:X2}{3:X2}", m_PatternStyleAttrs.Color.A, m_PatternStyleAttrs.Color.B, m_PatternStyleAttrs.Color.G, m_PatternStyleAttrs.Color.R);
            m_kmlRenderTarget.SetColorsUsedCurve(hexColor);
            placemark = m_kmlRenderTarget.CreateSon(m_kmlRenderTarget.XMLStartElement, "Placemark");
            // Post-increment: with Counter at 4, the id is F_-4 and Counter becomes 5.
            placemark.SetAttribute("id", "F_-" + m_kmlRenderTarget.Counter++);
            m_kmlRenderTarget.CreateSon(placemark, "name").InnerXml = objectItem.ToString();
            m_kmlRenderTarget.CreateSon(placemark, "styleUrl").InnerXml = "#" + hexColor;
            m_kmlRenderTarget.CreateSon(placemark, "description").InnerXml = "<![CDATA[<h4>" + objectItem.ToString() + "</h4>]]>";
            // No geometry is written yet; it is added by endDrawPrimitive once the vertices have
            // arrived.
            return true; 
        }

        #region "End rendering objects"

        public override void EndRenderObject(IObjectItem item, TraversalType traversalType)
        {
            m_kmlRenderTarget.CloseTransObject();
        }
        #endregion

        public override string Description
        {
            get { return "KML pattern style render handler"; }
        }
        #endregion
    }

    class PatternStyleRenderHandlerFactory : IRenderHandlerFactory
    {
        public PatternStyleRenderHandlerFactory()
        {
            m_DefaultDrawingAttribute = null;
        }

        #region IRenderHandlerFactory Member

        public virtual IRenderHandler CreateRenderHandler()
        {
            return new KMLPatternStyleHandler();
        }

        public virtual string RenderHandlerType
        {
            get
            {
                return "PatternStyle";
            }
        }

        public virtual string RenderHandlerDescription
        {
            get
            {
                return "Default PatternStyle Render Handler for KML";
            }
        }

        public virtual DrawingAttributes DefaultDrawingAttributes
        {
            get
            {
                // Created on first access and returned unchanged afterwards.
                if (m_DefaultDrawingAttribute == null)
                {
                    m_DefaultDrawingAttribute = new PatternStyleDrawingAttrs();
                }

                return m_DefaultDrawingAttribute;
            }
        }

        private PatternStyleDrawingAttrs m_DefaultDrawingAttribute;

        #endregion

    }
}
