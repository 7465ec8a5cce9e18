/*
 * Reads a GML alignment element and walks its horizontal and vertical children down to individual
 * curve segments, using the schema processor to recognise each element. Horizontal geometry is
 * parsed into the shared CurveParser, passed to CreateAlignmentHor together with an
 * AligmentOrganizer, and the parser is cleared after each geometry element. ParseVerAlignment
 * builds a CurveHolder for a vertical segment, shifts its start distance by the organizer's
 * profile start distance, checks it with HasRequiredCurveSegments and appends it to that same
 * CurveParser result list. Most problems are logged and reported through boolean return values
 * instead of being thrown.
 */
using log4net;
using System;
using System.Xml;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Application;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.Log;
using Cyvovo.Core.Math;
using System.Reflection;

namespace Cyvovo.Beldalio.ImportExport.GML
{
    partial class AligmentParser
    {
        private GMLSchemaProcessor m_SchemaProcessor;
        /// <summary>
        /// Both horizontal curves and vertical CurveHolders end up in this parser's
        /// m_parserResults, so its results must be cleared between geometries to keep segments from
        /// mixing.
        /// </summary>
        CurveParser m_CurveParser;  // tangential segments share same parser instance

        /// <summary>
        /// Used here only for its m_log when reporting missing vertical values.
        /// </summary>
        CommonParser m_CommonParser;

        /// <summary>
        /// Both helper parsers get the same schema, horizontal and vertical reprojection and href
        /// table, so curves and common values are read under identical coordinate settings.
        /// </summary>
        public AligmentParser(GMLSchemaProcessor schema, CoordinateOperation hreproj, CoordinateOperation vreproj, HrefConnections hrefConnections)
        {
            m_CurveParser = new CurveParser(schema, hreproj, vreproj, hrefConnections);
            m_CommonParser = new CommonParser(schema, hreproj, vreproj, hrefConnections);

            m_SchemaProcessor = schema;
        }

        unsafe public bool ParseAligmentStructure(XmlElement elementNode, nvdb.SpatialAttributeSet* spatials, 
            nvdb.SpatialAttributeTypeSet* spatialTypes, nvdb.FeatureSet* currentFeature)
        {
            XmlElement member = null;

            // The start distance is read once from the feature's linear reference and handed
            // unchanged to every horizontal and vertical child.
            double startdistance = GetStartDistanceFromLinearReferenceAttribute(currentFeature);

            bool hasHorizontalAlignment = false;
            bool hasVerticalAlignment = false;

            // Non-element nodes such as whitespace or comments are skipped; any unrecognised
            // element is logged and the loop continues.
            foreach (XmlNode item in elementNode.ChildNodes)
            {
                if (item.NodeType == XmlNodeType.Element)
                {
                    member = (XmlElement)item;
                    if (m_SchemaProcessor.IsInfraGmlHorizontal(member))
                    {
                        // The flag is reassigned on each horizontal child, so with several
                        // horizontal children it reflects only the last one.
                        hasHorizontalAlignment = ParseAligmentHorizontal(member, spatials, spatialTypes, startdistance);
                    } 
                    
                    else if (m_SchemaProcessor.IsInfraGmlVertical(member))
                    {
                        hasVerticalAlignment = ParseAligmentVertical(member, spatials, spatialTypes, startdistance);
                    }

                    else
                    {
                        IUserLog log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                        log.Error(Resources.NotYetImplementedShellSurfaceType + member.Name);
                    }
                }
            }

            // The result reports only the horizontal outcome; the vertical flag does not affect
            // what the caller sees.
            return hasHorizontalAlignment;
        }

        /// <summary>
        /// Clears only the shared curve parser, dropping horizontal and vertical segments collected
        /// so far.
        /// </summary>
        public void ClearParser()
        {
            m_CurveParser.ClearParser();
        }

        /// <summary>
        /// Only the first element child is examined: whichever branch matches returns at once, and
        /// any later siblings are never read. With no element child the result is false.
        /// </summary>
        private bool ParseHorAlignment(XmlNode node)
        {
            int dimension_ = 2;

            XmlElement member = null;
            foreach (XmlNode item in node.ChildNodes)
            {
                if (item.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                member = (XmlElement)item;
                if (m_SchemaProcessor.IsInfraGmlCircluarArcSegment(member))
                {
                    return ParseCircluarArcSegment(member);
                }
                else if (m_SchemaProcessor.IsInfraGmlTransitionSegment(member))
                {
                    return ParseTransitionSegment(member, dimension_);
                }
                else
                {
                    // Anything that is neither a circular arc nor a transition is handed to the
                    // generic curve parser as two-dimensional.
                    return m_CurveParser.ParseCurve(member, dimension_);
                }
            }
            return false;
        }

        /// <summary>
        /// Every recognised child fills one field of a new CurveHolder. An unknown child is logged
        /// but does not stop parsing. A convexity value that is not a boolean aborts with false
        /// before anything is added to the results.
        /// </summary>
        private unsafe bool ParseVerAlignment(XmlElement elementNode, AligmentOrganizer* aligmentOrganizer)
        {
            XmlElement member = null;

            int dimension = 2;

            var currentSegmentHolder = new CurveHolder();

            Boolean optionalHasConstant = false;
            Boolean optionalRadiusSet = false;

            Boolean requiredHasStartDistAlong = false;
            Boolean requiredHasStartHeight = false;
            Boolean requiredStartGradientIsSet = false;
            Boolean requiredHorizontalLengthIsSet = false;


            foreach (XmlNode item in elementNode.ChildNodes)
            {
                if (item.NodeType == XmlNodeType.Element)
                {
                    member = (XmlElement)item;
                    if (m_SchemaProcessor.IsInfraGmlRadius(member))
                    {
                        optionalRadiusSet = CommonParser.GetDoubleFromValue(ref currentSegmentHolder.m_radius, member.InnerText);
                    }
                    else if (m_SchemaProcessor.IsInfraGmlConstant(member))
                    {
                        optionalHasConstant = CommonParser.GetDoubleFromValue(ref currentSegmentHolder.m_constant, member.InnerText);
                    }
                    else if (m_SchemaProcessor.IsInfraGmlIsConvex(member))
                    {
                        if (!CommonParser.GetBoolFromValue(ref currentSegmentHolder.m_isConvex, member.InnerText))
                        {
                            IUserLog logIsConvex = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                            logIsConvex.Error(Resources.ErrorFileContainedANonRecognizedValueForConvex + member.InnerText);
                            return false;
                        }
                    }

                    else if (m_SchemaProcessor.IsInfraGmlTangentialContinuity(member))
                    {
                        // The optional flag records whether the text parsed as a boolean, so a
                        // missing or malformed value leaves it false and the stored continuity
                        // value should not be relied on.
                        currentSegmentHolder.m_optionalIsTangentContinuity = CommonParser.GetBoolFromValue(ref currentSegmentHolder.m_IsTangentContinuity, member.InnerText);
                    }

                    else if (m_SchemaProcessor.IsInfraGmlStartDistAlong(member))
                    {
                        // The distance is read from the element's first child, not its own text,
                        // so an element whose value is nested one level down is expected here.
                        requiredHasStartDistAlong = CommonParser.GetDoubleFromValue(ref currentSegmentHolder.m_startDistAlong, member.FirstChild.InnerText);
                        // Shifts the segment onto the profile's distance scale; for example, a
                        // file value of 10 with a profile start of 100 is stored as 110. This
                        // happens even if the parse above failed.
                        currentSegmentHolder.m_startDistAlong += (double)(aligmentOrganizer->GetProfileStartdistance());

                    }
                    else if (m_SchemaProcessor.IsInfraGmlStartHeight(member))
                    {
                        requiredHasStartHeight = CommonParser.GetDoubleFromValue(ref currentSegmentHolder.m_startHeight, member.InnerText);
                    }
                    else if (m_SchemaProcessor.IsInfraGmlStartGradient(member))
                    {
                        requiredStartGradientIsSet = CommonParser.GetDoubleFromValue(ref currentSegmentHolder.m_startGradient, member.InnerText);
                    }
                    else if (m_SchemaProcessor.IsInfraGmlHorizontalLength(member))
                    {
                        requiredHorizontalLengthIsSet = CommonParser.GetDoubleFromValue(ref currentSegmentHolder.m_horizontalLength, member.InnerText);
                    }
                    else
                    { 
                        IUserLog log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                        log.Error(Resources.MissingVertAligmentType + member.Name);
                    }
                }
            }

            // check valad values
            if (!HasRequiredCurveSegments(requiredHasStartDistAlong, requiredHasStartHeight, requiredStartGradientIsSet,
                requiredHorizontalLengthIsSet, currentSegmentHolder.m_startGradient))
            {
                return false;
            }


            // The curve type is chosen by priority. A radius makes it a vertical arch even when a
            // constant is also present. A constant alone makes it parabolic. Neither gives a
            // straight linear segment.
            if (optionalRadiusSet)
            {
                currentSegmentHolder.SetParsedCurveId(CurveId.VERTICAL_ARCH_CURVE);
                m_CurveParser.m_parserResults.Add(currentSegmentHolder);
            }

            else if (optionalHasConstant)
            {
                currentSegmentHolder.SetParsedCurveId(CurveId.PARABOLIC_CURVE);
                m_CurveParser.m_parserResults.Add(currentSegmentHolder);
            }
            else
            {
                currentSegmentHolder.SetParsedCurveId(CurveId.LINEAR_DESCRIPTION);
                m_CurveParser.m_parserResults.Add(currentSegmentHolder);
            }
            return true;
        }

        /// <summary>
        /// Returns true if at least one horizontal segment child produced a curve. Children that
        /// are not horizontal segments are ignored silently, and failed segments are logged by
        /// name.
        /// </summary>
        private unsafe bool ParseAlignment2DHorSegment(XmlElement elementNode, nvdb.SpatialAttributeSet* spatial, 
            nvdb.SpatialAttributeTypeSet* spatialTypes, int dimension, AligmentOrganizer* aligmentOrganizer)
        {
            XmlElement member = null;
            bool hasParsedAHorizontalCurve = false;

            foreach (XmlNode item in elementNode.ChildNodes)
            {
                if (item.NodeType == XmlNodeType.Element)
                {
                    member = (XmlElement)item;
                    if (m_SchemaProcessor.IsInfraGmlAlignment2DHorSegment(member))
                    {
                        if (ParseHorAlignmentCurve(member, spatial, spatialTypes, dimension, aligmentOrganizer))
                        {
                            hasParsedAHorizontalCurve = true;
                        }
                        else
                        {
                            IUserLog log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                            log.Error(Resources.MissingAlignment2DHorSegment + member.Name);
                        }
                    }
                }
            }
            return hasParsedAHorizontalCurve;
        }

        /// <summary>
        /// Each geometry child is parsed and then turned into a horizontal alignment right away.
        /// ClearParser runs after every geometry, whether it succeeded or not, so leftover curves
        /// never reach the next CreateAlignmentHor call.
        /// </summary>
        private unsafe bool ParseHorAlignmentCurve(XmlElement elementNode, nvdb.SpatialAttributeSet* spatial, 
            nvdb.SpatialAttributeTypeSet* spatialTypes, int dimension, AligmentOrganizer* aligmentOrganizer)
        {
            XmlElement member = null;
            bool parsedSegmentRepresentedWithHorizontalCurve = false;

            foreach (XmlNode item in elementNode.ChildNodes)
            {
                if (item.NodeType == XmlNodeType.Element)
                {
                    member = (XmlElement)item;
                    if (m_SchemaProcessor.IsInfraGmlgeometry(member))
                    {

                        if (ParseHorAlignment(member))
                        {
                            if (CreateAlignmentHor(spatial, spatialTypes, aligmentOrganizer))
                            {
                                parsedSegmentRepresentedWithHorizontalCurve = true;
                            }
                        }
                        else
                        {
                            IUserLog log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                            log.Error(Resources.MissingHorAlignmentCurve + member.Name);
                        }

                        ClearParser();
                    }
                }
            }


            return parsedSegmentRepresentedWithHorizontalCurve;
        }

        /// <summary>
        /// Returns true if any vertical alignment child yields segments; other child elements are
        /// skipped without logging.
        /// </summary>
        unsafe private bool ParseAligmentVertical(XmlElement elementNode, nvdb.SpatialAttributeSet* spatial, nvdb.SpatialAttributeTypeSet* spatialTypes, double startdistance)
        {
            XmlElement member = null;
            bool parsedAVerticalCurve = false;

            foreach (XmlNode item in elementNode.ChildNodes)
            {
                if (item.NodeType == XmlNodeType.Element)
                {
                    member = (XmlElement)item;
                    if (m_SchemaProcessor.IsInfraGmlAlignment2DVertical(member))
                    {
                        if (ParseAligmentSegments(member, spatial, spatialTypes, startdistance))
                        {
                            parsedAVerticalCurve = true;
                        }
                    }
                }
            }

            return parsedAVerticalCurve;
        }
        /// <summary>
        /// Segment children are parsed into the organizer, and the optional tangential continuity
        /// value is used afterwards to check direction. Location, description and state are
        /// accepted but ignored. Any other element is logged.
        /// </summary>
        unsafe private bool ParseAlignment2DHorizontal(XmlElement elementNode, nvdb.SpatialAttributeSet* spatial, 
            nvdb.SpatialAttributeTypeSet* spatialTypes, int dimension, AligmentOrganizer* aligmentOrganizer)
        {
            XmlElement member = null;
            bool optionalhasSetsameDirection = false;
            bool hasDirection = false;
            bool hasPassedSegment = false;

            foreach (XmlNode item in elementNode.ChildNodes)
            {
                if (item.NodeType == XmlNodeType.Element)
                {
                    member = (XmlElement)item;
                    
                    if (m_SchemaProcessor.IsInfraGmlSegment(member))
                    {
                        // Reassigned on each segment child, so the returned value comes from the
                        // last segment element.
                        hasPassedSegment = ParseAlignment2DHorSegment(member, spatial, spatialTypes, dimension, aligmentOrganizer);
                    }

                    else if (m_SchemaProcessor.IsInfraGmlTangentialContinuity(member))
                    {
                        // hasDirection receives the parsed value, and the optional flag remembers
                        // whether the value was valid so the check below runs only when it was
                        // supplied.
                        optionalhasSetsameDirection = CommonParser.GetBoolFromValue(ref hasDirection, member.InnerText);
                    }

                    else if (m_SchemaProcessor.IsInfraGmlLocation(member))
                    {
                        // not used...
                        continue;
                    }
                    else if (m_SchemaProcessor.IsInfraGmlDescription(member))
                    {
                        // not used...
                        continue;
                    }
                    else if (m_SchemaProcessor.IsInfraGmlState(member))
                    {
                        // not used...
                        continue;
                    }
                    else
                    {
                        IUserLog log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                        log.Error(Resources.MissingAlignment2DHorizontal + member.Name);
                    }
            }
        }

            // The direction check needs a parsed flag and a direction the organizer already
            // considers valid. A mismatch only logs a warning and does not change the result.
            if (optionalhasSetsameDirection && aligmentOrganizer->IsValidDirection() && !aligmentOrganizer->IsComplientAgainstDirection(hasDirection))
            {
                IUserLog logTangentValidation = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                logTangentValidation.Warn(Resources.TangentValidationFailed);
            }
            return hasPassedSegment;
        }

        /// <summary>
        /// Searches the children for the first arc segment instance and parses it; other element
        /// children are passed over, and false means no instance was found.
        /// </summary>
        private bool ParseCircluarArcSegment(XmlNode elementNode)
        {
            XmlElement member = null;
            int dimension_ = 2;

            foreach (XmlNode item in elementNode.ChildNodes)
            {
                if (item.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                member = (XmlElement)item;
                if (m_SchemaProcessor.IsInfraGmlCircluarArcSegmentInstance(member))
                {
                    return ParseCircluarArcSegmentInstance(member);
                }
            }
            return false;
        }

        /// <summary>
        /// Only the first element child is parsed as a two-dimensional curve; with no element child
        /// the result is false.
        /// </summary>
        private bool ParseCircluarArcSegmentInstance(XmlNode elementNode)
        {
            XmlElement member = null;
            int dimension_ = 2;

            foreach (XmlNode item in elementNode.ChildNodes)
            {
                if (item.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                member = (XmlElement)item;
                return m_CurveParser.ParseCurve(member, dimension_);
            }
            return false;
        }

        /// <summary>
        /// Returns true only when all four required values were parsed and the start gradient lies
        /// within -100 to 100 inclusive. A missing value logs a general error plus one error per
        /// missing item. The gradient is checked only when nothing is missing, so a start gradient
        /// of 120 fails while 100 passes.
        /// </summary>
        private bool HasRequiredCurveSegments(bool requiredHasStartDistAlong, bool requiredHasStartHeight, bool requiredHasStartGradient, 
            bool requiredHasHorizontalLength, double startGradient)
        {
            bool hasAlignemtDidntComputeDueToMissingData = true;

            if (requiredHasStartDistAlong == false || requiredHasStartHeight == false || requiredHasStartGradient == false || requiredHasHorizontalLength == false)
            {
                m_CommonParser.m_log.Error(Resources.ErrorMissingRequiredCurveSegmentsValues);
                
                if (requiredHasStartDistAlong == false)
                {
                    m_CommonParser.m_log.Error(Resources.VerticalAligmentDidNotComputeDueToMissingRequiredValueStartDistAlong);
                }
                if (requiredHasStartHeight == false)
                {
                    m_CommonParser.m_log.Error(Resources.VerticalAligmentDidNotComputeDueToMissingRequiredValueStartHeight);
                }
                if (requiredHasStartGradient == false)
                {
                    m_CommonParser.m_log.Error(Resources.VerticalAligmentDidNotComputeDueToMissingRequiredValueStartGradient);
                }
                if (requiredHasHorizontalLength == false)
                {
                    m_CommonParser.m_log.Error(Resources.VerticalAligmentDidNotComputeDueToMissingRequiredValueHorizontalLength);
                }

                hasAlignemtDidntComputeDueToMissingData = false;
            }

            else if (startGradient > 100 || startGradient < (-100))
            {
                m_CommonParser.m_log.Error(Resources.ErrorSlopeIsOutsideValidScale);
                hasAlignemtDidntComputeDueToMissingData = false;
            }

            return hasAlignemtDidntComputeDueToMissingData;
        } 

    } // end class
} // end namespace
