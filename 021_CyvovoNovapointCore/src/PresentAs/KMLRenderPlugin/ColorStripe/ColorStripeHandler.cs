/*
 * Exports colour-stripe styled objects to KML. BeginRenderObject filters the object, checks that a
 * coordinate transformation exists and marks the object as rendered. It then converts each stripe
 * colour to a KML aabbggrr hex string and registers it with the target. Vertices from the render
 * system go straight to the shared KMLRenderTarget. When a PolyLines primitive ends, a Placemark
 * holding a Polygon is built from the collected coordinates and styled with the next stripe colour
 * in turn, after which the target's coordinate buffers are reset for the next primitive.
 */
using System;
using Cyvovo.Novapoint.Core.UI.CadStyles;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Beldalio.Core.UI;
using Cyvovo.Novapoint.Core.UI;
using System.Xml;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.PresentAs.KMLRenderPlugin.ColorStripe
{
    /// <summary>
    /// Per-object state (name, colour list, stripe position, primitive type) is kept in fields
    /// between BeginRenderObject and the endDrawPrimitive calls that follow it.
    /// </summary>
    class KMLColorStripeHandler : ColorStripeRenderHandlerBase
    {
        private XmlElement placemark;
        private XmlElement coordinateElement;
        private KMLRenderTarget m_kmlRenderTarget;
        private DrawPrimitiveType m_primitiveDraw;
        /// <summary>
        /// Index into m_ColorHolder of the colour for the next PolyLines primitive. It wraps to 0
        /// at StripeCount, so with three stripes successive primitives take colours 0, 1, 2, 0, 1
        /// and so on.
        /// </summary>
        private int ColorCounter;

        #region "RenderHandler implementation"
        private string m_objectName = "";
        /// <summary>
        /// Hex colours, appended in stripe order by BeginRenderObject and read by index in
        /// endDrawPrimitive.
        /// </summary>
        private List<String> m_ColorHolder = new List<string>();
        #region "Lifetime methods"

        public override void BeginRendering(IRenderTarget renderTarget)
        {
            // The 'as' cast leaves the field null for any other target type, and every other
            // method dereferences it. This must therefore run first, and with a KMLRenderTarget.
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

        public override void beginDrawPrimitive(DrawPrimitiveType primitiveType)
        {
            // Remembered so that endDrawPrimitive builds geometry only for PolyLines.
            m_primitiveDraw = primitiveType;
        }

        public override void endDrawPrimitive()
        {

            // Other primitive types write nothing and leave the target's coordinate buffers as
            // they are.
            if (m_primitiveDraw == DrawPrimitiveType.PolyLines)
            {
                placemark = m_kmlRenderTarget.CreateSon(m_kmlRenderTarget.XMLStartElement, "Placemark");
                // Counter was already increased in BeginRenderObject, so all primitives of one
                // object share the same id.
                placemark.SetAttribute("id", "F_-" + m_kmlRenderTarget.Counter);
                m_kmlRenderTarget.CreateSon(placemark, "name").InnerXml = m_objectName;
                // CDATA keeps the h4 markup as text inside the KML description rather than parsing
                // it into XML nodes.
                m_kmlRenderTarget.CreateSon(placemark, "description").InnerXml = "<![CDATA[<h4>" + m_objectName + "</h4>]]>";
                String hexColor = m_ColorHolder[ColorCounter];
                m_kmlRenderTarget.CreateSon(placemark, "styleUrl").InnerXml = "#" + hexColor;
                ColorCounter++;
                if (ColorCounter == m_ColorStripeAttributes.ColorStripePattern.StripeCount)
                {
                    ColorCounter = 0;
                }
                // The target must turn its collected vertices into the CoordinateHolder string
                // before WriteCoordinates reads it. Clearing the vertex list afterwards keeps
                // these vertices out of the next primitive.
                m_kmlRenderTarget.WriteAllCoordinatesToString();
                WriteCoordinates(placemark);
                m_kmlRenderTarget.m_coordianteHolder.Clear();
            }

        }

        /// <summary>
        /// Builds Polygon/outerBoundaryIs/LinearRing/coordinates under the given element, so each
        /// stripe is exported as a filled ring rather than a line. CoordinateHolder is emptied once
        /// its text has been used.
        /// </summary>
        private void WriteCoordinates(XmlElement folderToWriteCoordinateAt)
        {
            XmlElement polygon = m_kmlRenderTarget.CreateSon(folderToWriteCoordinateAt, "Polygon");
            XmlElement outerBoundaryIs = m_kmlRenderTarget.CreateSon(polygon, "outerBoundaryIs");
            XmlElement LinearRing = m_kmlRenderTarget.CreateSon(outerBoundaryIs, "LinearRing");
            coordinateElement = m_kmlRenderTarget.CreateSon(LinearRing, "coordinates");
            
            coordinateElement.InnerXml = m_kmlRenderTarget.CoordinateHolder;
            m_kmlRenderTarget.CoordinateHolder = "";
        }

        /// <summary>
        /// The vertex calls only forward to the target, which accumulates coordinates until
        /// endDrawPrimitive writes them.
        /// </summary>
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

        /// <summary>
        /// The w component is dropped; only x, y and z reach the KML output.
        /// </summary>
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
            // The direct cast assumes CanRender accepted the object, and the model must be a
            // QuadriModel for Project to be reached.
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
            // Marking happens before the colours are added, so a second call for the same
            // RuntimeId returns false at the check above.
            m_kmlRenderTarget.MarkRendered(objectItem.RuntimeId);
            for (int index = 0; index < m_ColorStripeAttributes.ColorStripePattern.StripeCount; index++)
            {
                // Bytes are written in alpha, blue, green, red order to match KML's aabbggrr
                // colour notation; opaque red (A=255, R=255, G=B=0) becomes FF0000FF. The same
                // string is used as the style id that styleUrl refers to.
                String hexColor = String.Format("{0:X2}{1:X2}{2:X2}{3:X2}", m_ColorStripeAttributes.ColorStripePattern.GetStripeColorAlphaAt(index), m_ColorStripeAttributes.ColorStripePattern.GetStripeColorBlueAt(index), m_ColorStripeAttributes.ColorStripePattern.GetStripeColorGreenAt(index), m_ColorStripeAttributes.ColorStripePattern.GetStripeColorRedAt(index));
                m_ColorHolder.Add(hexColor);
                m_kmlRenderTarget.SetColorsUsedPoly(hexColor);
            }
            // Stored for the placemarks that endDrawPrimitive creates later.
            m_objectName = objectItem.ToString();
                     
            m_kmlRenderTarget.Counter++;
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
            get { return "KML Color stripe render handler"; }
        }
        #endregion

    }

    /// <summary>
    /// Supplies the colour-stripe handler under the type key "ColorStripe".
    /// </summary>
    class ColorStripeHandlerFactory : IRenderHandlerFactory
    {
        public ColorStripeHandlerFactory()
        {
            m_DefaultDrawingAttribute = null;
        }

        #region IRenderHandlerFactory Member

        public virtual IRenderHandler CreateRenderHandler()
        {
            return new KMLColorStripeHandler();
        }

        public virtual string RenderHandlerType
        {
            get
            {
                return "ColorStripe";
            }
        }

        public virtual string RenderHandlerDescription
        {
            get
            {
                return "Default ColorStripe Render Handler for KML";
            }
        }

        public virtual DrawingAttributes DefaultDrawingAttributes
        {
            get
            {
                // Default attributes are created on first access, and the same instance is
                // returned afterwards.
                if (m_DefaultDrawingAttribute == null)
                {
                    m_DefaultDrawingAttribute = new ColorStripeDrawingAttrs();
                }

                return m_DefaultDrawingAttribute;
            }
        }

        private ColorStripeDrawingAttrs m_DefaultDrawingAttribute;

        #endregion

    }
}
