/*
 * Exports point-styled objects to KML as Point placemarks. BeginRenderObject filters by traversal
 * type and marks the object as rendered. It then creates the styled Placemark with an empty
 * coordinates element, kept in a field, and returns whether a coordinate transformation is
 * available. Vertices go to the shared KMLRenderTarget, and endDrawPrimitive writes whatever was
 * collected into that element.
 */
using System;
using Cyvovo.Novapoint.Core.UI.CadStyles;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.UI;
using System.Xml;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.PresentAs.KMLRenderPlugin.Point
{
    class PointHandler : PointRenderHandlerBase
    {
        /// <summary>
        /// Created in BeginRenderObject and filled in endDrawPrimitive.
        /// </summary>
        private XmlElement coordinateElement;
        private KMLRenderTarget m_kmlRenderTarget;

        #region "RenderHandler implementation"

        #region "Lifetime methods"

        public override void BeginRendering(IRenderTarget renderTarget)
        {
            // The field stays null unless the target is a KMLRenderTarget, and all other methods
            // dereference it.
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

        /// <summary>
        /// The primitive type is ignored; all primitives write into the same coordinates element.
        /// </summary>
        public override void beginDrawPrimitive(DrawPrimitiveType primitiveType)
        {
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

        /// <summary>
        /// The coordinates are written as one string. Assigning InnerXml replaces earlier content,
        /// so a later primitive of the same object overwrites the previous one.
        /// </summary>
        public override void endDrawPrimitive()
        {
            m_kmlRenderTarget.WriteAllCoordinatesToString();
            coordinateElement.InnerXml = m_kmlRenderTarget.CoordinateHolder;
            m_kmlRenderTarget.CoordinateHolder = "";
            m_kmlRenderTarget.m_coordianteHolder.Clear();
        }

        #endregion

        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
        {
            // Only render alignments and patternStyles if it is pattern style or alignment
            if (traversalType != TraversalType.Alignment && traversalType != TraversalType.PatternStyle)
            {
                return false;
            }
            // Here the rendered check comes before the transformation check, and no CRS lookup
            // happens until the end.
            if (m_kmlRenderTarget.IsRendered(objectItem.RuntimeId))
            {
                return false;
            }
            m_kmlRenderTarget.MarkRendered(objectItem.RuntimeId);
            String hexColor = String.Format("{0:X2}{1:X2}{2:X2}{3:X2}", m_PointAttributes.Color.A, m_PointAttributes.Color.B, m_PointAttributes.Color.G, m_PointAttributes.Color.R);
            m_kmlRenderTarget.SetColorsUsedCurve(hexColor);
            XmlElement placemark = m_kmlRenderTarget.CreateSon(m_kmlRenderTarget.XMLStartElement, "Placemark");
            // Pre-increment: with Counter at 4, the id is F_-5 and Counter is left at 5, whereas
            // the line handler would write F_-4.
            placemark.SetAttribute("id", "F_-" + (++m_kmlRenderTarget.Counter));
            m_kmlRenderTarget.CreateSon(placemark, "name").InnerXml = objectItem.ToString();
            m_kmlRenderTarget.CreateSon(placemark, "styleUrl").InnerXml = "#" + hexColor;
            m_kmlRenderTarget.CreateSon(placemark, "description").InnerXml = "<![CDATA[<h4>" + objectItem.ToString() + "</h4>]]>";
            XmlElement point_xml = m_kmlRenderTarget.CreateSon(placemark, "Point");
            coordinateElement = m_kmlRenderTarget.CreateSon(point_xml, "coordinates");
            // The transformation is checked only after the Placemark exists. A false result
            // therefore still leaves the placemark in the document and the object marked as
            // rendered.
            CoordinateSystemID crsID = (((IModelBasedObject)objectItem).Model as QuadriModel).Project.CRS;
            return m_kmlRenderTarget.EnsureTransformationAvailable(objectItem, crsID.ProjectedCrsId, crsID.VerticalCrsId);
        }
        #region "End rendering objects"

        public override void EndRenderObject(IObjectItem item, TraversalType traversalType)
        {
            m_kmlRenderTarget.CloseTransObject();
        }
        #endregion

        public override string Description
        {
            get { return "Point KML render handler"; }
        }
        #endregion
    }

    class PointRenderHandlerFactory : IRenderHandlerFactory
    {
        public PointRenderHandlerFactory()
        {
            m_DefaultDrawingAttribute = null;
        }

        #region IRenderHandlerFactory Member

        public virtual IRenderHandler CreateRenderHandler()
        {
            return new PointHandler();
        }

        public virtual string RenderHandlerType
        {
            get
            {
                return "Point";
            }
        }

        public virtual string RenderHandlerDescription
        {
            get
            {
                return "Default Point Render Handler for KML";
            }
        }

        public virtual DrawingAttributes DefaultDrawingAttributes
        {
            get
            {
                // The default attributes are created once on first access and then reused.
                if (m_DefaultDrawingAttribute == null)
                {
                    m_DefaultDrawingAttribute = new PointDrawingAttrs();
                }

                return m_DefaultDrawingAttribute;
            }
        }

        private PointDrawingAttrs m_DefaultDrawingAttribute;

        #endregion

    }
}
