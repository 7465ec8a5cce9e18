using nvdb;
using System.Collections.Generic;
using System.Xml;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Log;

namespace Cyvovo.Novapoint.ImportExport.GML
{
    /// <summary>
    ///Parses the XmlElements containing the horizontal alignment.
    /// </summary> 
    partial class CurveParser
    {
        CommonParser m_CommonParser;
        GMLSchemaProcessor m_SchemaProcessor;

        public List<CurveHolder> m_parserResults = new List<CurveHolder>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="schema">Schema</param>
        /// <param name="hreproj">Coordinate conversion for the horizontal dimension</param>
        /// <param name="vreproj">Coordinate conversion for the vertical dimension</param>
        /// <param name="hrefConnections">Connections between href references</param>
        public CurveParser(GMLSchemaProcessor schema,
                           CoordinateOperation hreproj,
                           CoordinateOperation vreproj, HrefConnections hrefConnections)
        {
            // The shared CommonParser keeps the reprojection settings, so all curves parsed here
            // use the same conversions.
            m_CommonParser = new CommonParser(schema, hreproj, vreproj, hrefConnections);
            m_SchemaProcessor = schema;
        }// Constructor

        /// <summary>
        /// Retrieves all Curves in the property from the provided elementNode
        /// </summary>
        /// <param name="elementNode">The curve property element</param>
        /// <param name="dimension">Current dimension of the GML file</param>
        /// <returns>True if any curve member was parsed</returns>
        public bool ParseCurveProperty(XmlElement elementNode, int dimension)
        {
            XmlElement xreNode = null;
            bool isHorizontalGeometry = false;

            foreach (XmlNode node in elementNode.ChildNodes)
            {
                // Casts without checking the node type, so whitespace text between members makes
                // this throw.
                xreNode = (XmlElement)node;
                // Update dimension, because it may have changed.
                dimension = CommonParser.GetDimension(xreNode);

                // Some member that we shall use  
                if (ParseCurveMember(xreNode, dimension))
                {
                    isHorizontalGeometry = true;
                }
            }
            return isHorizontalGeometry;
        }//parseCurveProperty

        /// <summary>
        /// Create Curve segments in PDM based on the parser result
        /// </summary>
        /// <param name="curves">Curve set</param>
        /// <param name="designCurveSegments">Design curve segment set</param>
        /// <param name="curveTypes">Curve type set</param>
        /// <param name="aligmentOrganizer">Alignment organizer</param>
        /// <returns>True if any curve segment was created</returns>
        public unsafe bool CreateCurveSegments(CurveSet* curves,
                                     DesignCurveSegmentSet* designCurveSegments,
                                     CurveTypeSet* curveTypes,
                                     AligmentOrganizer* aligmentOrganizer)
        {
            bool returnValue = false;
            CurveHolder result = null;
            // Results are turned into segments in the order they were parsed; one failure does not
            // stop the rest.
            using (List<CurveHolder>.Enumerator enumerator = this.m_parserResults.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    result = enumerator.Current;

                    if (CreateCurveSegment(curves, designCurveSegments, curveTypes,
                                    aligmentOrganizer, result))
                    {
                        returnValue = true;
                    }
                }
            }// using
            // True if at least one segment was created, even when others failed.
            return returnValue;
        }

        /// <summary>
        /// Create a (single) curve segment in PDM that correspond to the parse result holder
        /// </summary>
        /// <param name="curves">Curve set</param>
        /// <param name="designCurveSegments">Design curve segment set</param>
        /// <param name="curveTypes">Curve type set</param>
        /// <param name="aligmentOrganizer">Alignment organizer</param>
        /// <param name="parserResult">The parsed curve</param>
        /// <returns>True if the curve segment was created</returns>
        public unsafe bool CreateCurveSegment(CurveSet* curves, DesignCurveSegmentSet* designCurveSegments, CurveTypeSet* curveTypes,
                                 AligmentOrganizer* aligmentOrganizer,
                                 CurveHolder parserResult)
        {
            // Stays false; each case returns true directly, so reaching the end means the segment
            // was not created.
            bool isValid = false;      
            CurveId curveId = parserResult.GetParsedCurveId();
            // Actually, we don't need the Line as support because we may either use
            // the LineString or the ArcString. (Well... It might be smaller..?)
            switch (curveId)
            {
                case CurveId.ARC_BY_CENTER_POINT:
                    {
                        if (CreateArcByCenterPoint(curves, curveTypes, designCurveSegments, aligmentOrganizer, parserResult))
                            return true;
                        break;
                    }// case 1
                case CurveId.CLOTHOID:
                    {
                        if (CreateClothoid(curves, curveTypes, designCurveSegments, aligmentOrganizer, parserResult))
                            return true;
                        break;
                    }// case 2
                case CurveId.LINE_STRING:
                    {
                        if (CreateLineString(curves, curveTypes, designCurveSegments, aligmentOrganizer, parserResult))
                            return true;
                        break;
                    }// case 3
                case CurveId.CIRCLE:
                    {
                        if (CreateCircle(curves, curveTypes, designCurveSegments, aligmentOrganizer, parserResult))
                            return true;
                        break;
                    }// case 4
                case CurveId.ARC:
                    {
                        if (CreateArc(curves, curveTypes, designCurveSegments, aligmentOrganizer, parserResult))
                            return true;
                        break;
                    }// case 5
                case CurveId.ARC_STRING:
                    {
                        if (CreateArcString(curves, curveTypes, designCurveSegments, aligmentOrganizer, parserResult))
                            return true;
                        break;
                    }// case 6
                default:
                    m_CommonParser.m_log.Error(Cyvovo.Novapoint.ImportExport.GML.Resources.ParsedCurveIdIsNotYetImplemented);
                    break;
            }// switch  
            return isValid;
        }

        /// <summary>
        /// Cleans up the list of parse results so they are available again for new parsing
        /// </summary>
        public void ClearParser()
        {
            // Must be called between alignments, otherwise CreateCurveSegments creates the earlier
            // results again.
            this.m_parserResults.Clear();
        } // ClearParser

        /// <summary>
        /// Extracts all curve members of the element node, 
        /// typically the curves in a single alignment
        /// </summary>
        /// <param name="elementNode">The curve segment array element</param>
        /// <param name="dimension">Current dimension of the GML file</param>
        /// <returns>True if any curve was found</returns>
        bool ParseCurveSegmentArrayPropertyType(XmlElement elementNode, int dimension)
        {
            IUserLog logger = Cyvovo.Core.Application.ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            bool curveFound = false;

            foreach (XmlNode curv in elementNode.ChildNodes)
            {
                if (curv.NodeType == XmlNodeType.Element) // Line Text is not relevant for us.
                {
                    if (ParseCurve(curv, dimension))
                    {
                        curveFound = true;
                    }
                    else
                    {
                        // A non-element child is ignored, but an element that is not a known curve
                        // is logged with its tag name.
                        m_CommonParser.m_log.Error(Cyvovo.Novapoint.ImportExport.GML.Resources.MissingCurveSegmentType + curv.Name);
                    }
                }
            }
            return curveFound;
        } // parseCurveSegmentArrayPropertyType
		//**********************************************************************************************
		//   Clothoid 
		//**********************************************************************************************
		bool ParseClothoid(XmlElement elementNode, int dimension)
        {
            XmlElement fChild = null;
            CurveHolder pResult = new CurveHolder();
            bool hasScaleFactor = false;
            bool hasStartParameter = false;
            bool hasEndParameter = false;
            bool refLocationWasSet = false;

            foreach (XmlNode node in elementNode.ChildNodes)
            {
                // Check if it's an element.
                if (node.NodeType != XmlNodeType.Element)
                    continue;
                // Get the sub element
                fChild = (XmlElement)node;
                // Dimension is updated per child so each one is read with its own declared
                // dimension.
                dimension = CommonParser.GetDimension(fChild);

                if (m_SchemaProcessor.IsRefLocation(fChild))
                {
                    // The reference location fills the holder's direct and reference point lists.
                    refLocationWasSet = m_CommonParser.ParseRefLocation(fChild, pResult.m_directPoint, pResult.m_refPoints);
                }
                else if (m_SchemaProcessor.IsScaleFactor(fChild))
                {
                    hasScaleFactor = CommonParser.GetDoubleFromValue(ref pResult.m_scaleFactor, fChild.InnerText);
                }
                else if (m_SchemaProcessor.IsStartParameter(fChild))
                {
                    hasStartParameter = CommonParser.GetDoubleFromValue(ref pResult.m_startParameter, fChild.InnerText);
                }
                else if (m_SchemaProcessor.IsEndParameter(fChild))
                {
                    hasEndParameter = CommonParser.GetDoubleFromValue(ref pResult.m_endParameter, fChild.InnerText);
                }
            } // foreach

            // We need to have them all
            if (refLocationWasSet && hasScaleFactor && hasEndParameter && hasStartParameter)
            {
                pResult.SetParsedCurveId(CurveId.CLOTHOID);
                m_parserResults.Add(pResult);
                return true;
            }
            // Log errors.
            if (!refLocationWasSet)
                m_CommonParser.m_log.Error(Cyvovo.Novapoint.ImportExport.GML.Resources.ErrorMissingRefLocation);
            if (!hasScaleFactor)
                m_CommonParser.m_log.Error(Cyvovo.Novapoint.ImportExport.GML.Resources.ErrorMissingScaleFactor);
            if (!hasStartParameter)
                m_CommonParser.m_log.Error(Cyvovo.Novapoint.ImportExport.GML.Resources.ErrorMissingStartParameter);
            if (!hasEndParameter)
                m_CommonParser.m_log.Error(Cyvovo.Novapoint.ImportExport.GML.Resources.ErrorMissingEndParameter);
            return false;
        }
	} //Class CurveParser
}// namespace Cyvovo.Novapoint.ImportExport.GML
