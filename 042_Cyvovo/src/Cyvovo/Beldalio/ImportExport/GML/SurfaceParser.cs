/*
 * Collects the patches of a GML surface as SurfaceHolder entries and later turns them into a
 * single surface or a multi-surface, depending on how many were gathered. Polygon parsing adds one
 * holder for each exterior or interior boundary. Each new holder is appended to the end of the
 * list, so GetActiveSurfaceHolder, which returns the last entry, addresses the patch currently
 * being filled. The exterior and interior boundaries share one CurveParser, and ClearParser resets
 * it together with the holder list between surfaces.
 */
using log4net;
using log4net.Repository.Hierarchy;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Math;
using Cyvovo.Core.Application;
using Cyvovo.Core.Exceptions;
using Quadri.Math;
using System.Runtime.CompilerServices;

namespace Cyvovo.Beldalio.ImportExport.GML
{
    partial class SurfaceParser
    {
        private CurveParser m_CurveParser;  // exterior, interior use same instance
        private CommonParser m_CommonParser;
        GMLSchemaProcessor m_SchemaProcessor;

        /// <summary>
        /// Holds the triangulated-surface namespace passed to the constructor.
        /// </summary>
        string m_tinNameSpace;

        /// <summary>
        /// Entries are only appended or cleared, so an index stays valid until ClearParser is
        /// called.
        /// </summary>
        List<SurfaceHolder> m_parserResults = new List<SurfaceHolder>();

        public SurfaceParser(string tinNameSpace, GMLSchemaProcessor schema, CoordinateOperation hreproj, CoordinateOperation vreproj, HrefConnections hrefConnections)
        {
            m_CurveParser = new CurveParser(schema, hreproj, vreproj, hrefConnections);
            m_CommonParser = new CommonParser(schema, hreproj, vreproj, hrefConnections);

            m_tinNameSpace = tinNameSpace;

            m_SchemaProcessor = schema;
        }
        /// <summary>
        /// More than one holder produces a multi-surface and exactly one produces a single surface;
        /// an empty list returns false without creating anything.
        /// </summary>
        unsafe public bool CreateSurfaces(nvdb.SpatialAttributeSet* spatials, nvdb.SpatialAttributeTypeSet* spatialTypes)
        {
            if (m_parserResults.Count > 1)
            {
                return CreateMultiSurface(spatials, spatialTypes);
            }
            else if (m_parserResults.Count == 1)
            {
                return CreateSurface(spatials, spatialTypes);
            }
            else
            {
                return false;
            }
            
        }

        /// <summary>
        /// A triangulated patch counts as a single triangle when it has three points, or four
        /// points whose last point equals the first (a closed ring). Any other point count, or a
        /// non-triangulated patch, returns false.
        /// </summary>
        public bool IsPolygonActuallyATin(int index)
        {
            if (GetSurfaceHolder(index).GetParsedSurfaceId() != SurfaceId.TRIANGULATED_SURFACE)
            {
                return false;
            }
            if (GetSurfaceHolder(index).m_polygonPoint.Count == 3)
            {
                return true;
            }
            if (GetSurfaceHolder(index).m_polygonPoint.Count == 4)
            {
                var lastIndex = GetSurfaceHolder(index).m_polygonPoint.Count - 1;

                Point3D start = GetSurfaceHolder(index).m_polygonPoint[lastIndex];

                Point3D end = GetSurfaceHolder(index).m_polygonPoint[0];
                return start.Equals(end);
            }

            return false;
        }


        /// <summary>
        /// Reads from the last holder, so calling it on an empty parser first appends a fresh
        /// holder and returns that holder's triangle set.
        /// </summary>
        public unsafe IndexedTriangleSet3D* GetIndexedTriangleSetResult()
        {
            IndexedTriangleSet3D* triangleSet = GetActiveSurfaceHolder().m_indexedTriangleSet;
            return triangleSet;
        }

        /// <summary>
        /// Relabels the patch so it is stored as a triangulated spatial element;
        /// IsPolygonActuallyATin checks for the TRIANGULATED_SURFACE id, so it no longer matches
        /// after this.
        /// </summary>
        public void StoreAsTin(int index)
        {
            GetSurfaceHolder(index).SetParsedSurfaceId(SurfaceId.TRIANGULATED_SPATIAL_ELEMENT);
        }

        public int NumberOfSurfaces()
        {
            int count = m_parserResults.Count;
            return count;
        }

        public void ClearParser()
        {
            m_parserResults.Clear();
            m_CurveParser.ClearParser();
        }

        /// <summary>
        /// With an empty list a new holder is appended first, so the result is never taken from an
        /// empty list.
        /// </summary>
        public SurfaceHolder GetActiveSurfaceHolder()
        {
            SurfaceHolder holder = null;
            if (m_parserResults.Count == 0)
            {
                holder = new SurfaceHolder();
                m_parserResults.Add(holder);
            }
            
            SurfaceHolder res = m_parserResults[m_parserResults.Count - 1];
            return res;
        }

        public SurfaceHolder GetSurfaceHolder(int index)
        {
            SurfaceHolder res = m_parserResults[index];
            return res;
        }

        /// <summary>
        /// Returns the count, which is the index the next appended holder will get; it is useful as
        /// the start of a range for SetOrientationUponResults.
        /// </summary>
        private int GetSurfaceHolderIndex()
        {
            int lastSurfaceHolder = m_parserResults.Count;
            return lastSurfaceHolder;
        }

        /// <summary>
        /// The range is half-open: holders fromIndex through toIndex - 1 are changed, so from 2 to
        /// 5 touches indexes 2, 3 and 4.
        /// </summary>
        private void SetOrientationUponResults(int fromIndex, int toIndex, Boolean orientation)
        {
            // for all sementsholders from given index, set orientation
            for (int i = fromIndex; i < toIndex; i++)
            {
                GetSurfaceHolder(i).RevertOrientation(orientation);
            }
        }

        /// <summary>
        /// The dimension argument is replaced by each child's own dimension before that child is
        /// parsed. Only a successful exterior makes the result true; the outcome of an interior
        /// boundary is ignored.
        /// </summary>
        private bool ParsePolygonSurface(XmlElement elementNode, int dimension, Boolean isIndexedTriangleSet)
        {
            XmlElement member = null;
            SurfaceHolder exteriorPatch = null;
            SurfaceHolder interiorpatch = null;
            Boolean hasParsedASurface = false;

            foreach (XmlNode item in elementNode.ChildNodes)
            {
                if (item.NodeType == XmlNodeType.Element)
                {
                    member = (XmlElement)item;
                    dimension = CommonParser.GetDimension(member);
                    if (m_SchemaProcessor.IsExterior(member))
                    {
                        exteriorPatch = new SurfaceHolder();
                        m_parserResults.Add(exteriorPatch);
                        // The holder was just appended, so the active holder is exteriorPatch
                        // itself.
                        GetActiveSurfaceHolder().SetSurfaceType(nvdb.SurfaceType.SURFACE_EXTERIOR_SINGLE);
                        if (ParsePolygon(member, dimension, isIndexedTriangleSet))
                        {
                            hasParsedASurface = true;
                        }
                    }
                    // exterior must always be parsed prior to interior
                    else if (m_SchemaProcessor.IsInterior(member))
                    {
                        interiorpatch = new SurfaceHolder();
                        m_parserResults.Add(interiorpatch);
                        GetActiveSurfaceHolder().SetSurfaceType(nvdb.SurfaceType.SURFACE_INTERIOR);
                        ParsePolygon(member, dimension, isIndexedTriangleSet);
                    }
                    
                    else
                    {
                        m_CommonParser.m_log.Error((Resources.MissingPolygonType + member.Name));
                    }
                }
            }

            return hasParsedASurface;
        }

        private bool ParseTriangle(XmlElement elementNode, int dimension)
        {
            XmlElement member = null;
            Boolean hasParsedASurface = false;

            foreach (XmlNode item in elementNode.ChildNodes)
            {
                if (item.NodeType == XmlNodeType.Element)
                {
                    member = (XmlElement)item;
                    // As with polygons, each child's own dimension overrides the value passed in.
                    dimension = CommonParser.GetDimension(member);
                    if (m_SchemaProcessor.IsExterior(member))
                    {
                        if (ParseTriangleExterior(member, dimension))
                        {
                            hasParsedASurface = true;
                        }
                    }

                    else
                    {
                        // Every child other than an exterior boundary is logged and skipped, so a
                        // triangle's result depends only on its exterior.
                        m_CommonParser.m_log.Error((Resources.MissingTriangulatedPaches + member.Name));
                    }
                }
            }

            return hasParsedASurface;
        }

        /// <summary>
        /// Returns true if any child that SpatialParser recognises as a surface parses
        /// successfully; other children are skipped without logging here.
        /// </summary>
        private bool ParseSurfaceProperty(XmlElement elementNode, int dimension)
        {
            XmlElement member = null;
            bool parsedSurfaceProperty = false;

            foreach (XmlNode item in elementNode.ChildNodes)
            {
                if (item.NodeType == XmlNodeType.Element)
                {
                    member = (XmlElement)item;
                    dimension = CommonParser.GetDimension(member);
                    if (SpatialParser.IsSurface(member, m_SchemaProcessor, m_CommonParser.m_log))
                    {
                        if (ParseSurfaceMember(member, dimension))
                        {
                            parsedSurfaceProperty = true;
                        }
                    }
                }
            }
            return parsedSurfaceProperty;
        }
 
    }
}
