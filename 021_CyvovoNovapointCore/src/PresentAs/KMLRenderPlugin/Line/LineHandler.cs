/*
 * Exports line-styled objects to KML as LineString placemarks. For feature items with an
 * alignment, it also adds a labelled point placemark every 50 stations. BeginRenderObject filters
 * the object, checks the transformation, marks the object as rendered and creates the styled
 * Placemark, keeping its coordinates element in a field. The vertex calls feed the shared
 * KMLRenderTarget, and endDrawPrimitive writes the collected coordinates into that element. The
 * station markers are written inside BeginRenderObject, before any vertices of the line itself
 * arrive.
 */
using System;
using Cyvovo.Novapoint.Core.UI.CadStyles;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.UI;
using System.Xml;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.PresentAs.KMLRenderPlugin.Line
{
    class LineHandler : LineRenderHandlerBase
    {
        /// <summary>
        /// Set in BeginRenderObject and filled by endDrawPrimitive, so a primitive can only end
        /// after an accepted BeginRenderObject.
        /// </summary>
        private XmlElement coordinateElement;
        private KMLRenderTarget m_kmlRenderTarget;

        #region "RenderHandler implementation"

        #region "Lifetime methods"

        /// <summary>
        /// The 'as' cast yields null for any target other than KMLRenderTarget, and every later
        /// call dereferences the field.
        /// </summary>
        public override void BeginRendering(IRenderTarget renderTarget)
        {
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
        /// The primitive type is ignored, and every primitive is written into the same LineString
        /// element.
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
        /// Asks the target to build the coordinate string from the vertices gathered so far, then
        /// puts it into the element and resets both target buffers. Assigning InnerXml replaces
        /// earlier content, so the last primitive of an object determines the line.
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
            // The direct cast relies on CanRender having accepted the object, and the model must
            // be a QuadriModel.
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
            // Once marked, any later call for the same RuntimeId returns false at the check above.
            m_kmlRenderTarget.MarkRendered(objectItem.RuntimeId);
            // Line colour in KML aabbggrr order. It is registered with the target and reused as
            // the styleUrl anchor below.
            String hexColor = String.Format("{0:X2}{1:X2}{2:X2}{3:X2}", m_LineAttributes.Color.A, m_LineAttributes.Color.B, m_LineAttributes.Color.G, m_LineAttributes.Color.R);
            m_kmlRenderTarget.SetColorsUsedCurve(hexColor);
            XmlElement placemark = m_kmlRenderTarget.CreateSon(m_kmlRenderTarget.XMLStartElement, "Placemark");
            // Post-increment: with Counter at 4, the id is F_-4 and Counter moves to 5.
            placemark.SetAttribute("id", "F_-" + m_kmlRenderTarget.Counter++);
            m_kmlRenderTarget.CreateSon(placemark, "name").InnerXml = objectItem.ToString();
            m_kmlRenderTarget.CreateSon(placemark, "styleUrl").InnerXml = "#" + hexColor;
            m_kmlRenderTarget.CreateSon(placemark, "description").InnerXml = "<![CDATA[<h4>" + objectItem.ToString() + "</h4>]]>";
            XmlElement linestring = m_kmlRenderTarget.CreateSon(placemark, "LineString");
            // Kept for endDrawPrimitive, which fills it with the line's coordinates.
            coordinateElement = m_kmlRenderTarget.CreateSon(linestring, "coordinates");
            // back tic pos.
            QuadriFeatureItem item = objectItem as QuadriFeatureItem;
            if (item != null)
            {
                // Markers need both an alignment and at least one connected net element. Only the
                // first element is used to map alignment positions to points.
                QuadriAlignment quadriAlignment = QuadriAlignment.Create(item);
                QuadriNetElementSet quadriNetElementSet = item.GetConnectedNetElements();
                if (quadriAlignment != null && quadriNetElementSet.Count > 0)
                {
                    QuadriRefLink quadriRefLink = quadriNetElementSet.GetItem(0) as QuadriRefLink;
                    double currentStation = quadriAlignment.StartStation;
                    bool isEnd = false;
                    // Example with StartStation 0 and EndStation 120: points are written at 0, 50
                    // and 100. Then 150 is clamped to 120, isEnd is set, the point at 120 is
                    // written and the loop stops, giving four markers in all.
                    while (true)
                    { // Loop all the pos along the alignment and plot back tic post 
                        //Render backPoint
                        double posAlongAlignment = quadriAlignment.ComputePosition(currentStation);
                        Point3D? back = quadriRefLink.GetPointAt(posAlongAlignment);
                        // A position the ref link cannot resolve ends the series at that point.
                        if (back == null)
                            break;
                        CreatePointPlacemark(currentStation, back.Value.X, back.Value.Y, back.Value.Z);
                        if (isEnd)
                            break;
                        currentStation += 50;
                        // Clamping puts the last marker exactly on EndStation instead of past it.
                        if (currentStation > quadriAlignment.EndStation)
                            currentStation = quadriAlignment.EndStation;
                        // The tolerance comparison absorbs floating-point drift built up by
                        // repeated additions of 50.
                        if (System.Math.Abs(currentStation - quadriAlignment.EndStation) < 0.00001)
                            isEnd = true;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Adds a point placemark with no id or style, named by its station. The format 00.###
        /// keeps at least two integer digits and up to three decimals, so 5 gives "05" and 123.4567
        /// gives "123.457". The coordinate text comes from the target's GetCoordinates.
        /// </summary>
        private void CreatePointPlacemark(double station, double x, double y, double z)
        {
            XmlElement placemark = m_kmlRenderTarget.CreateSon(m_kmlRenderTarget.XMLStartElement, "Placemark");
            m_kmlRenderTarget.CreateSon(placemark, "name").InnerXml = String.Format("{0:00.###}", station);
            XmlElement point_xml = m_kmlRenderTarget.CreateSon(placemark, "Point");
            m_kmlRenderTarget.CreateSon(point_xml, "coordinates").InnerXml = m_kmlRenderTarget.GetCoordinates(x, y, z);
        }
        #region "End rendering objects"

        public override void EndRenderObject(IObjectItem item, TraversalType traversalType)
        {
            m_kmlRenderTarget.CloseTransObject();
        }
        #endregion

        public override string Description
        {
            get
            {
                return "KML Line render handler";
            }
        }

        protected override SymbolRenderHandlerBase createNewInstanceOfSymbolRenderHandler()
        {
            // Symbols are not rendered in KML renderer    
            return null;
        }

        protected override TextRenderHandlerBase createNewInstanceOfTextRenderHandler()
        {
            // Texts are not rendered in KML renderer
            return null;
        }
        #endregion
    }

    class LineRenderHandlerFactory : IRenderHandlerFactory
    {
        public LineRenderHandlerFactory()
        {
            m_DefaultDrawingAttribute = null;
        }

        #region IRenderHandlerFactory Member

        public virtual IRenderHandler CreateRenderHandler()
        {
            return new LineHandler();
        }

        public virtual string RenderHandlerType
        {
            get
            {
                return "Line";
            }
        }

        public virtual string RenderHandlerDescription
        {
            get
            {
                return "Default Line Render Handler for KML";
            }
        }

        public virtual DrawingAttributes DefaultDrawingAttributes
        {
            get
            {
                // Default attributes are created on first access and reused afterwards.
                if (m_DefaultDrawingAttribute == null)
                {
                    m_DefaultDrawingAttribute = new LineDrawingAttrs();
                }

                return m_DefaultDrawingAttribute;
            }
        }

        private LineDrawingAttrs m_DefaultDrawingAttribute;

        #endregion

    }
}
