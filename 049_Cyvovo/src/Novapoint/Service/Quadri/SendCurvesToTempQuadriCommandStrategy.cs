/*
 * Converts a polyline into nvdb curve geometry by grouping its segments into consecutive runs of
 * straight lines or arcs, judged by each vertex's bulge, and passing each run to a line-string or
 * arc-string builder that writes into the native curve set and curve-type set. Both disposal paths
 * end in finalizeNative, whose body is empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using log4net;
using nvdb;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Novapoint.Core.QuadriModel;

namespace Cyvovo.Novapoint.Service.Quadri
{

    public partial class SendCurvesToTempQuadriCommandStrategy : ServerCommandInvokerStrategy, IDisposable
    {

        protected ILog m_log;


        public SendCurvesToTempQuadriCommandStrategy()
        {
            m_log = LogManager.GetLogger(typeof(SendCurvesToTempQuadriCommandStrategy));
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing) 
            {
                this.destroy();
            }
            else
            {
                this.finalizeNative();
            }
        }

        private void destroy()
        {
            this.finalizeNative();
        }

        private void finalizeNative()
        {
        }

        public sealed override void Dispose()
        {
            // Dispose(true) goes through destroy; SuppressFinalize then keeps the runtime from
            // finalizing this object after explicit disposal.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private static bool isEqual(double value, double other, double tolerance)
        {
            // The comparison is inclusive, so with tolerance 1e-10 a bulge of 1e-11 counts as
            // zero, meaning a straight segment.
            return Math.Abs(value - other) <= tolerance;
        }

        private bool isArcString(Polyline curve)
        {
            // Becomes true at the first vertex with a nonzero bulge; an empty vertex list yields
            // false.
            bool isArc = false;
            foreach (var vertex in curve.Vertices)
            {
                if (isEqual(vertex.Bulge, 0, 1e-10))
                {
                    continue;
                }
                isArc = true;
                break;
            }
            return isArc;
        }

        private unsafe void createPolylineCurveSet(nvdb.CurveSet* nvdbCurveSet, nvdb.CurveTypeSet* nvdbCurveTypeSet, 
            Polyline curve)
        {
            List<double> currentElement = null;
            int vertexIndex;
            List<double> elementInfo;
            double elementType;
            List<List<double>> elementInfoLists = new List<List<double>>();

            // Repeating the first vertex adds the closing segment, but it appends to the caller's
            // own vertex list, so the curve keeps the extra vertex after the call.
            if (curve.Closed && curve.Vertices.Count > 0)
            {
                curve.Vertices.Add(curve.Vertices[0]);
            }

            // Each pass handles the segment from vertexIndex to vertexIndex+1, so fewer than two
            // vertices produce no elements.
            for (vertexIndex = 0; vertexIndex < curve.Vertices.Count - 1;	 vertexIndex++)
            {
                if (isEqual(curve.Vertices[vertexIndex].Bulge, 0, 1e-10))
                {
                    elementType = 1.0;
                }
                else
                {
                    elementType = -1.0;
                }
                // A run starts when the segment type differs from the current one; the Count check
                // avoids reading currentElement while it is still null.
                if (0 == elementInfoLists.Count || !isEqual(elementType, currentElement[0], 0.005))                 
                {
                    currentElement = new List<double>();
                    elementInfoLists.Add(currentElement);
                    if (isEqual(elementType, 1.0, 0.005))
                    {
                        currentElement.Add(1.0);
                    }
                    else
                    {
                        currentElement.Add(-1.0);
                    }
                    currentElement.Add(curve.Vertices[vertexIndex].X);
                    currentElement.Add(curve.Vertices[vertexIndex].Y);
                    currentElement.Add(curve.Vertices[vertexIndex].Z);
                }
                // Arc runs store each segment's bulge before its end point. For example, bulges
                // 0,0,0.5,0 over five vertices give [1,v0,v1,v2], [-1,v2,0.5,v3] and [1,v3,v4].
                if (isEqual(currentElement[0], -1.0,  0.005))
                {
                    currentElement.Add(curve.Vertices[vertexIndex].Bulge);
                }
                currentElement.Add(curve.Vertices[vertexIndex + 1].X);
                currentElement.Add(curve.Vertices[vertexIndex + 1].Y);
                currentElement.Add(curve.Vertices[vertexIndex + 1].Z);
            }

            foreach (var list in elementInfoLists)
            {
                elementInfo = list;
                // A flag of 1.0 marks a straight run; any other flag is built as an arc string.
                if (isEqual(elementInfo[0], 1.0, 0.005))
                {
                    this.createLineStringFromElementInfoList(nvdbCurveSet, nvdbCurveTypeSet, elementInfo);
                }
                else
                {
                    this.createArcStringFromElementInfoList(nvdbCurveSet, nvdbCurveTypeSet, elementInfo);
                }
            }
        }

    }
}
