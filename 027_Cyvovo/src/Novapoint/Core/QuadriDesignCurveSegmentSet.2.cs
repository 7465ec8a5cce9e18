#nullable disable annotations

using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriDesignCurveSegmentSet: the segments of a design curve on the engine's segment set, and the
    /// measures each starts and ends at.
    /// </summary>
    public partial class QuadriDesignCurveSegmentSet
    {
        /// <summary>
        /// A set of the segments <paramref name="segments"/>, with a pool of its own.
        /// </summary>
        internal static unsafe QuadriDesignCurveSegmentSet Create(QuadriModel quadriModel, QuadriProjectBase project, List<nvdb.DesignCurveSegmentData> segments)
        {
            nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
            return new QuadriDesignCurveSegmentSet(quadriModel, project, objectPool, nvdb.ObjectPool.Allocate<nvdb.DesignCurveSegmentSet>(objectPool, segments));
        }

        /// <summary>
        /// The measure (chainage) the segment at <paramref name="index"/> starts at.
        /// </summary>
        public double GetStartMeasureAt(int index)
        {
            return GetSegment(index).StartMeasure;
        }

        /// <summary>
        /// The measure (chainage) the segment at <paramref name="index"/> ends at.
        /// </summary>
        public double GetEndMeasureAt(int index)
        {
            return GetSegment(index).EndMeasure;
        }

        internal unsafe nvdb.DesignCurveSegmentData GetSegment(int index)
        {
            List<nvdb.DesignCurveSegmentData> segments = nvdb.NativeStore.Get<List<nvdb.DesignCurveSegmentData>>(NativeCurveSet);
            if (index < 0 || index >= segments.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            return segments[index];
        }

        /// <summary>
        /// The segment at <paramref name="index"/>, as a curve set of one curve from its start to its end.
        /// </summary>
        public unsafe QuadriCurveSet GetCurveSetAt(int index)
        {
            nvdb.DesignCurveSegmentData segment = GetSegment(index);
            nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
            return new QuadriCurveSet(Model, Project, objectPool, nvdb.ObjectPool.Allocate<nvdb.CurveSet>(objectPool, new[] { new[] { segment.Start, segment.End } }));
        }
    }
}
