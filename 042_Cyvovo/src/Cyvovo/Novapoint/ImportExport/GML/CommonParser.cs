using log4net;
using nvdb;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.IO.Quadri.ModelWrapper;
using Cyvovo.Core.Log;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.IO.ImExToolkit;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Cyvovo.Novapoint.ImportExport.GML
{
    partial class CommonParser
    {
        /// <summary>
        /// Connections between href references and their targets.
        /// </summary>
        public HrefConnections m_hrefConnections;

        /// <summary>
        /// Coordinate conversion for the horizontal dimension.
        /// </summary>
        public CoordinateOperation m_Hreproj;

        /// <summary>
        /// Coordinate conversion for the vertical dimension.
        /// </summary>
        public CoordinateOperation m_Vreproj;

        /// <summary>
        /// Handler to messages handling.
        /// </summary>
        public IUserLog m_log = Cyvovo.Core.Application.ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Main schema processor
        /// </summary>
        GMLSchemaProcessor m_SchemaProcessor = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="schema">Schema</param>
        /// <param name="hreproj">Coordinate conversion for the horizontal dimension</param>
        /// <param name="vreproj">Coordinate conversion for the vertical dimension</param>
        /// <param name="hrefConnections">Connections between href references</param>
        public CommonParser(GMLSchemaProcessor schema,
                            CoordinateOperation hreproj,
                            CoordinateOperation vreproj, HrefConnections hrefConnections)
        {
            // Stores the conversions by reference; every point read through ParsePosList is
            // reprojected with these, so they must be set before any points are parsed.
            m_SchemaProcessor = schema;
            m_Hreproj = hreproj;
            m_Vreproj = vreproj;
            m_hrefConnections = hrefConnections;
        }// CommonParser Constructor

		#region public functions
		/// <summary>
		/// Converts a string to a double number
		/// </summary>
		/// <param name="returnValue">The double number</param>
		/// <param name="storedValue">The string</param>
		/// <returns>True if it's a complete conversion, false otherwise</returns>
		public static bool GetDoubleFromValue(ref double returnValue, string storedValue)
		{
			// Trimming first lets values written with surrounding whitespace or line breaks inside
			// an element still parse; a null storedValue throws here instead of returning false.
			String workValue = storedValue.Trim();
			// Invariant culture makes "12.5" parse the same on every machine; NumberStyles.Number
			// allows thousands separators and a sign, but not an exponent such as "1e3", which
			// yields false.
			return (Double.TryParse(workValue, NumberStyles.Number,
				CultureInfo.InvariantCulture.NumberFormat, out returnValue));
		} // getDoubleFromValue

        /// <summary>
        /// Retrieve all points in the XmlElement and put them in the pointList.
        /// </summary>
        /// <param name="elementNode">The XmlElement containing the desired data.</param>
        /// <param name="pointList">A vector where the points will be added</param>
        /// <param name="dimension">Current dimension of the GML file</param>
        /// <returns>True if it manages to read the points otherwise false</returns>
        public bool ReadPoints(XmlElement elementNode, List<Point3D> pointList, int dimension)
        {
            // Holds the element being handled; text and comment nodes are skipped so the cast to
            // XmlElement cannot fail.
            XmlElement fChild = null;
            foreach (XmlNode node in elementNode.ChildNodes)
            {
                if (node.NodeType != XmlNodeType.Element)
                    continue;
                fChild = (XmlElement)node;

                // Update the dimension because every point array may have an own dimension stored.
                dimension = GetDimension(fChild);

                if (m_SchemaProcessor.IsPosList(fChild) || m_SchemaProcessor.IsPos(fChild))
                {
                    // Points from every child accumulate in the same list, so several "pos"
                    // children give one point each in document order.
                    ParsePosList(fChild, ref dimension, pointList);
                }
                else if (m_SchemaProcessor.IsCoordinates(fChild))
                {
                    ParseCoordinates(fChild, dimension, pointList);
                }
                else
                {
                    // An unknown child is logged and skipped, not treated as a failure; the result
                    // depends only on whether any point was gathered.
                    m_log.Error(Cyvovo.Novapoint.ImportExport.GML.Resources.UnknownTagForPointsOccuredTheTagWas + fChild.Name);
                }
            }
            // Returns false when no points were added, including when the list was already empty
            // and every child failed to parse.
            return pointList.Count > 0;
        }//readPoints

        /// <summary>
        /// Retrieve Points from a "posList" element.
        /// </summary>
        /// <param name="elementNode">The parent</param>
        /// <param name="dimension">Dimension of every position that is read in.</param>
        /// <param name="pointList">Storage vector.</param>
        /// <returns>True if it manages to read the points otherwise false</returns>
        public bool ParsePosList(XmlElement elementNode, ref int dimension, List<Point3D> pointList)
        {
            String strCordlist = null;   // Points as strings.
            List<string> strDelim = null; // The Gml delimiters.
            int cntr = 0;
            string[] strCordNumbers = null;  // contains the points as doubles in string form (may contain ".")
            double number = 0; // A double coordinate value of the string formated number.
            try
            {
                // Splitting on space, newline and tab with empty entries removed means runs of
                // mixed whitespace between numbers give no empty tokens.
                strCordlist = elementNode.InnerText.Trim();
                strDelim = new List<string>();
                strDelim.Add(" ");
                strDelim.Add("\n");
                strDelim.Add("\t");
                strCordNumbers = strCordlist.Split(strDelim.ToArray(), StringSplitOptions.RemoveEmptyEntries);
                // A direct position holds one point, so its dimension is raised to the number of
                // values, e.g. "10 20 30" read with dimension 2 becomes one 3D point rather than a
                // point plus a dangling value.
                if (m_SchemaProcessor.IsDirectPosition(elementNode))
                {
                    // Ensure that dimension is at least of strCordNumbers.Length; 
                    dimension = dimension < strCordNumbers.Length ? strCordNumbers.Length : dimension;
                }
                cntr = 0;
                // A single Point3D is reused for every tuple; this relies on Point3D being a value
                // type so each Add stores a copy, otherwise all list entries would share the last
                // coordinates.
                Point3D Coord = new Point3D();

                foreach (String strCoord in strCordNumbers)
                {
                    String tmpStr = strCoord.Trim();
                    // Unlike GetDoubleFromValue this accepts exponents, e.g. "6.5E+06"; a bad
                    // token throws FormatException, which aborts the whole list.
                    number = Double.Parse(tmpStr, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite |
                        NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowDecimalPoint |
                        NumberStyles.AllowThousands | NumberStyles.AllowExponent, CultureInfo.InvariantCulture.NumberFormat);
                    ++cntr;

                    if (cntr == 1)
                        Coord.X = number;
                    else if (cntr == 2)
                    {
                        Coord.Y = number;
                        // With two values per tuple the height is set to the sentinel -999999.0 to
                        // mark it undefined; the same sentinel is also used in ParseCoordinates.
                        if (dimension == 2)
                            Coord.Z = -999999.0; // Undefined height
                    }
                    else if (cntr == 3)
                        Coord.Z = number;

                    // A point is emitted only after exactly dimension values, so trailing values
                    // that do not fill a tuple are silently dropped, e.g. five values at dimension
                    // 2 give two points.
                    if (cntr == dimension)
                    {
                        // Compute coordinates with dimensions. 
                        Adapter.ReprojectPoint(m_Hreproj, m_Vreproj, ref Coord);
                        pointList.Add(Coord);
                        cntr = 0;
                    }
                }
            }
            catch (ArgumentNullException nullExc)
            {
                m_log.Error(Cyvovo.Novapoint.ImportExport.GML.Resources.DidNotManageToReadTheCoordinates, nullExc);
                // On any parse error the method returns false, but points already added earlier in
                // this call stay in the list.
                return false;
            }
            catch (FormatException formatExc)
            {
                m_log.Error(Cyvovo.Novapoint.ImportExport.GML.Resources.DidNotManageToReadTheCoordinates, formatExc);
                return false;
            }
            catch (ArgumentException argExc)
            {
                m_log.Error(Cyvovo.Novapoint.ImportExport.GML.Resources.DidNotManageToReadTheCoordinates, argExc);
                return false;
            }
            catch (OverflowException overflowExc)
            {
                m_log.Error(Cyvovo.Novapoint.ImportExport.GML.Resources.DidNotManageToReadTheCoordinates, overflowExc);
                return false;
            }
            // Reports whether the list holds any point at all, so it can be true even if this
            // element added none.
            return pointList.Count > 0;
        }

        /// <summary>
        /// Iterates all the coordinates separated by spaces, newlines or a given tuple seperator, and
        /// appends the coordinates to the pointList until there are no points left to be processed.
        /// The coordinates are converted from doubles.
        /// </summary>
        /// <param name="elementNode">The element containing the coordinates</param>
        /// <param name="dimension">The dimensionality</param>
        /// <param name="pointList">The point list</param>
        /// <returns>True if it manages to read the coordinates, otherwise false</returns>
        public bool ParseCoordinates(XmlElement elementNode, int dimension, List<Point3D> pointList)
        {
            string elementString = null;       // Coordinates as strings.
            string coordinateSeparator = null; // The GML coordinates delimiter.
            string tupleSeparator = null;      // the GML tuple delimiter.
            int cntr = 0;
            List<string> strDelimList = null;  // A list of all the possible delimiters that might split the tuples.
            string[] strCordNumbers = null;    // A tuple containing the coordinates.
            double number = 0;                 // A double coordinate value of the string.
            try
            {
                elementString = elementNode.InnerText;
                elementString = elementString.Trim();

                // The "cs" and "ts" attributes give the coordinate and tuple separators;
                // GetAttribute returns an empty string when an attribute is missing.
                coordinateSeparator = elementNode.GetAttribute("cs");
                tupleSeparator = elementNode.GetAttribute("ts");

                strDelimList = new List<string>();
                strDelimList.Add(coordinateSeparator);
                strDelimList.Add(tupleSeparator);

                // Both separators split alike, so tuples are rebuilt only by counting values
                // against dimension, not from the tuple separator.
                strCordNumbers = elementString.Split(strDelimList.ToArray(), StringSplitOptions.RemoveEmptyEntries);

                cntr = 0;

                Point3D newPoint = new Point3D();

                foreach (String str in strCordNumbers)
                {
                    String tmpStr = str.Trim();
                    number = Double.Parse(tmpStr, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite |
                        NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowDecimalPoint |
                        NumberStyles.AllowThousands | NumberStyles.AllowExponent, CultureInfo.InvariantCulture.NumberFormat);
                    ++cntr;

                    if (cntr == 1)
                        newPoint.X = number;
                    else if (cntr == 2)
                    {
                        newPoint.Y = number;
                        if (dimension == 2)
                            newPoint.Z = -999999.0;
                    }
                    else if (cntr == 3)
                        newPoint.Z = number;

                    // Unlike ParsePosList these points are not reprojected, so "coordinates"
                    // content stays in the source coordinate system.
                    if (cntr == dimension)
                    {
                        pointList.Add(newPoint);
                        cntr = 0;
                    }
                }
            }
            catch (ArgumentNullException nullExc)
            {
                m_log.Error(Cyvovo.Novapoint.ImportExport.GML.Resources.DidNotManageToReadTheCoordinates, nullExc);
                return false;
            }
            catch (FormatException formatExc)
            {
                m_log.Error(Cyvovo.Novapoint.ImportExport.GML.Resources.DidNotManageToReadTheCoordinates, formatExc);
                return false;
            }
            catch (ArgumentException argExc)
            {
                m_log.Error(Cyvovo.Novapoint.ImportExport.GML.Resources.DidNotManageToReadTheCoordinates, argExc);
                return false;
            }
            catch (OverflowException overflowExc)
            {
                m_log.Error(Cyvovo.Novapoint.ImportExport.GML.Resources.DidNotManageToReadTheCoordinates, overflowExc);
                return false;
            }
            // Returns true even if no point was produced, as long as nothing threw.
            return true;
        }

        /// <summary>
        /// Extracts the contents of the "location" and "refDirection" elements.
        /// </summary>
        /// <param name="elementNode">The element holding the placement</param>
        /// <param name="directPoint">Receives the location point</param>
        /// <param name="refPoints">Receives the reference direction points</param>
        /// <returns>True if a valid location was read, otherwise false</returns>
        public bool ParseAffinePlacement(XmlElement elementNode, List<Point3D> directPoint, List<Point3D> refPoints)
        {
            //  Den horisontala koordinaten i posList ska stå först och den vertikala ska stå sist
            XmlElement fChild = null;
            // Only a location makes the placement valid; a missing or malformed refDirection falls
            // back to defaults.
            bool hasLocation = false;
            bool hasRefDirection = false;
            foreach (XmlNode node in elementNode.ChildNodes)
            {
                // This cast assumes every child is an element; a text or comment child makes it
                // throw InvalidCastException.
                fChild = (XmlElement)node;

                if (m_SchemaProcessor.IsLocation(fChild))
                {
                    // Starts at 2, and ParsePosList raises it to the number of values for a direct
                    // position, so a 3D location is still read as one point.
                    int dim = 2;
                    ParsePosList(fChild, ref dim, directPoint);
                    // Exactly one location point is required; the list is shared with the caller,
                    // so any existing entries also make this fail.
                    if (directPoint.Count != 1)
                    {
                        IUserLog logger = Cyvovo.Core.Application.ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                        logger.Error(Cyvovo.Novapoint.ImportExport.GML.Resources.ErrorClothoidRefPosIsOneCoordinateOnly);
                        return false;
                    }
                    hasLocation = true;
                }
                else if (m_SchemaProcessor.IsRefDirection(fChild))
                {
                    int dim = 2;
                    ParsePosList(fChild, ref dim, refPoints);
                    // Two points are required; with fewer or more the warning is logged and the
                    // defaults below are appended after whatever was read.
                    if (refPoints.Count != 2)
                    {
                        IUserLog logger = Cyvovo.Core.Application.ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                        logger.Warn(Cyvovo.Novapoint.ImportExport.GML.Resources.ErrorRefDirectionHasTWoCoordinatesOnly);
                    }
                    else
                    {
                        hasRefDirection = true;
                    }
                }
            }
            // refDirection has 2 p2d that determination the orientation of the non standard coordinate
            // system. It is however not explained within the standard.
            // If the 2 refHorisontalCoordinates are missing in the ref direction, we give them default values.
            if (!hasRefDirection)
            {
                // Default axes: the unit X direction (1,0) followed by the unit Y direction (0,1),
                // i.e. an unrotated local system.
                Point3D refDirectionZeroXY = new Point3D(1.0, 0.0, 0.0);
                refPoints.Add(refDirectionZeroXY);
                Point3D refDirectionNinetyY = new Point3D(0.0, 1.0, 0.0);
                refPoints.Add(refDirectionNinetyY);
            }

            // The result is independent of refDirection; refPoints always ends up with at least
            // two entries.
            return hasLocation;
        }
        #endregion //public functions
    }//CommonParser    
}//namespace Cyvovo.Novapoint.ImportExport.GML
