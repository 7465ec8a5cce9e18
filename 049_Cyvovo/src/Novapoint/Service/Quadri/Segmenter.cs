/*
 * Builds a segmentation of a distance axis from the object sections of a Section. Each spatial
 * section contributes the span between its first and last point distance, and overlapping spans
 * are split so that every segment lists the objects covering it. Insert(Section) fills m_segments
 * and sorts them; IsResultContinuous, GetResultingSection and GetResultingSections then read that
 * list. The last two reduce each segment to one object: the one whose geometry, trimmed to the
 * segment, has the highest mean height. The static Merge overloads combine intervals so that a
 * priority1 interval keeps its own objects, while priority2 objects survive only outside its span.
 */
using System;
using System.Collections.Generic;
using System.Linq;

#warning Dependency on Cyvovo.Novapoint.Core.QuadriModel
using nvdb;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Service.Quadri
{
	internal class Segmenter
	{
		#region Tolerances

		/// <summary>
		/// The largest gap between one segment's end and the next segment's start that
		/// GetResultingSections still treats as joined. IsResultContinuous uses exact equality
		/// instead.
		/// </summary>
		public static double SERVICE_QUADRI_INTERVAL_TOLERANCE = 0.00001;

		#endregion

		#region Members

		/// <summary>
		/// Sorted only at the end of Insert(Section). While insertion runs, SplitIntervals appends
		/// pieces in any order, which FindIntervalsOverlaping tolerates because it scans the whole
		/// list.
		/// </summary>
		private readonly List<Interval> m_segments = new List<Interval>();

		#endregion

		#region Constructor

		public Segmenter()
		{
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Spatial sections with fewer than two points are ignored. The span runs from the first
		/// point's distance to the last point's. When no segment overlaps it, the span becomes a
		/// new segment; otherwise SplitIntervals distributes it.
		/// </summary>
		private void Insert(SpatialSection spatialSection, ObjectSection objectSection)
		{
			int pointsCount = spatialSection.Points.Count;

			if (1 < pointsCount)
			{
				SectionPoint startPoint = spatialSection.Points[0];
				SectionPoint endPoint = spatialSection.Points[pointsCount - 1];

				double end = endPoint.Distance;
				double start = startPoint.Distance;

				List<Interval> overlapingIntervals = FindIntervalsOverlaping(start, end);

				if (0 == overlapingIntervals.Count)
				{
					Interval interval = new Interval(start, end);
					interval.AddObjectSection(objectSection);
					m_segments.Add(interval);
				}
				else
				{
					SplitIntervals(start, end, overlapingIntervals, objectSection);
				}
			}
		}

		/// <summary>
		/// Culvert objects never enter the segmentation. Every other object inserts each of its
		/// spatial sections separately, with the whole object attached.
		/// </summary>
		private void Insert(ObjectSection objectSections)
		{
			if (ObjectSection.ObjectTypeType.Culvert != objectSections.ObjectType) {
				foreach (SpatialSection spatialSection in objectSections.SpatialSections) {
					Insert(spatialSection, objectSections);
				}
			}
		}

		public void Insert(Section section)
		{
			foreach (ObjectSection objectSections in section.ObjectSections.Values) {
				Insert(objectSections);
			}

			// Sorting uses Interval's own ordering, and every reader below depends on this order.
			m_segments.Sort();
		}

		/// <summary>
		/// True for zero or one segment. Otherwise each End must equal the next Start exactly, so
		/// any gap or overlap, however small, gives false.
		/// </summary>
		public Boolean IsResultContinuous()
		{
			for (int i = 1; i < m_segments.Count; i++) {
				var firstSegment = m_segments[i - 1];
				var secondSegment = m_segments[i];

				if (firstSegment.End != secondSegment.Start) {
					return false;
				}
			}

			return true;
		}

		public Interval GetResultingSection()
		{
			return ComputeResultingSection(m_segments);
		}

		/// <summary>
		/// Walks the sorted segments and joins runs whose gaps are within the tolerance into one
		/// Interval; each segment contributes one object via AddResultToSectionInterval. For
		/// segments [0,5], [5,10] and [12,14], the result is [0,10] and [12,14]. Returns null, not
		/// an empty list, when there are no segments.
		/// </summary>
		public List<Interval> GetResultingSections()
		{
			if (0 == m_segments.Count) {
				return null;
			}

			List<Interval> result = new List<Interval>();

			Interval resultingSection = null;
			for (int i = 0; i < m_segments.Count;i++) {
				var currentInterval = m_segments[i];

				if (null != resultingSection) {
					// A gap larger than the tolerance closes the current run and opens a new one
					// at this segment.
					if (Math.Abs(resultingSection.End - currentInterval.Start) > SERVICE_QUADRI_INTERVAL_TOLERANCE) {
						result.Add(resultingSection);
						resultingSection = new Interval(currentInterval.Start, currentInterval.End);
					}
				}
				else {
					resultingSection = new Interval(currentInterval.Start, currentInterval.End);
				}

				AddResultToSectionInterval(currentInterval, resultingSection);
				resultingSection.End = currentInterval.End;
			}

			result.Add(resultingSection);

			return result;
		}

		/// <summary>
		/// Folds each priority1 interval, in list order, onto priority2, so later list entries take
		/// precedence over earlier ones where they overlap. With priority2 null, the list is
		/// collapsed by ComputeResultingSection; with both null, the result is null.
		/// </summary>
		public static Interval Merge(List<Interval> priority1, Interval priority2)
		{
			if (null == priority2) {
				return ComputeResultingSection(priority1);
			}

			if (null == priority1) {
				return priority2;
			}

			Interval result = priority2;

			foreach (Interval interval in priority1) {
				result = Merge(interval, result);
			}

			return result;
		}

		/// <summary>
		/// The result spans both inputs. priority1's objects are added whole, while priority2's
		/// objects are trimmed to the parts outside priority1. For priority1 [3,7] and priority2
		/// [0,10], the result [0,10] holds priority1's objects plus priority2's geometry over [0,3]
		/// and [7,10]. If priority2 lies inside priority1, both trims are empty and only
		/// priority1's objects remain.
		/// </summary>
		public static Interval Merge(Interval priority1, Interval priority2)
		{
			if (null == priority2) {
				return priority1;
			}

			if (null == priority1) {
				return priority2;
			}

			double commonStart = Math.Min(priority1.Start, priority2.Start);
			double commonStartMax = Math.Max(priority1.Start, priority2.Start);
			double commonEndMin = Math.Min(priority1.End, priority2.End);
			double commonEnd = Math.Max(priority1.End, priority2.End);

			Interval currentMergedInterval = new Interval(commonStart, commonEnd);
			
			TrimInterval(priority2, commonStart, priority1.Start, currentMergedInterval);

			currentMergedInterval.Objects.AddRange(priority1.Objects);

			TrimInterval(priority2, priority1.End, commonEnd, currentMergedInterval);

			return currentMergedInterval;
		}

		/// <summary>
		/// Spans from the first segment's Start to the last segment's End, so it expects a sorted
		/// list; null or empty input gives null.
		/// </summary>
		private static Interval ComputeResultingSection(List<Interval> segments)
		{
			if (null == segments) {
				return null;
			}

			if (0 == segments.Count) {
				return null;
			}

			Interval resultingSection = new Interval(segments[0].Start, segments[segments.Count - 1].End);

			foreach (Interval interval in segments) {
				AddResultToSectionInterval(interval, resultingSection);
			}

			return resultingSection;
		}

		/// <summary>
		/// Trims every object of the interval to the interval's bounds and keeps the trimmed
		/// geometry with the highest mean height. That object's ids, type and material are copied
		/// into a fresh ObjectSection. Nothing is added to resultingSection when no object has
		/// points inside the interval.
		/// </summary>
		private static void AddResultToSectionInterval(Interval interval, Interval resultingSection)
		{
			ObjectSection newObjectSection = new ObjectSection();
			SpatialSection resultingSpatialSection = null;

			foreach (ObjectSection objectSection in interval.Objects) {
				if (TrimGeometry(objectSection, interval, ref resultingSpatialSection)) {
					newObjectSection.ObjectId = objectSection.ObjectId;
					newObjectSection.ObjectVersionId = objectSection.ObjectVersionId;
					newObjectSection.ObjectType = objectSection.ObjectType;
					newObjectSection.ObjectTypeId = objectSection.ObjectTypeId;
					newObjectSection.MaterialType = objectSection.MaterialType;
					newObjectSection.MaterialName = objectSection.MaterialName;
					newObjectSection.Is2D = objectSection.Is2D;
				}
			}

			if (null != resultingSpatialSection) {
				newObjectSection.SpatialSections.Add(resultingSpatialSection);
				resultingSection.AddObjectSection(newObjectSection);
			}
		}

		/// <summary>
		/// Overlap is strict on both sides, so a segment that only touches the span at an endpoint
		/// is not returned.
		/// </summary>
		private List<Interval> FindIntervalsOverlaping(double start, double end)
		{
			List<Interval> result = new List<Interval>();

			foreach (Interval segment in m_segments)
			{
				if ((segment.Start < end) && (segment.End > start))
				{
					result.Add(segment);
				}
			}

			return result;
		}

		/// <summary>
		/// Cuts the new span and each overlapping segment into pieces that carry the right objects.
		/// Take existing [0,3] with A and [6,9] with C, and insert B over [2,8]. [0,2] keeps A,
		/// [0,3] shrinks to [2,3] with A and B, and the gap [3,6] gets B alone. [6,9] shrinks to
		/// [6,8] with C and B, and [8,9] keeps C.
		/// </summary>
		private void SplitIntervals(double start, double end, List<Interval> overlapingIntervals, ObjectSection objectSection)
		{
			overlapingIntervals.Sort();

			double currentEnd = 0;

			foreach (Interval overlapingInterval in overlapingIntervals) {
				double newStart = Math.Min(start, overlapingInterval.Start);
				double commonStart = Math.Max(start, overlapingInterval.Start);

				currentEnd = Math.Min(end, overlapingInterval.End);
				double newEnd = Math.Max(end, overlapingInterval.End);

				// This leading piece is covered by only one side. It takes the old segment's
				// objects if that segment started first, otherwise the new object.
				if (newStart != commonStart) {
					Interval newInterval = new Interval(newStart, commonStart);
					if (start > overlapingInterval.Start) {
						newInterval.Objects.AddRange(overlapingInterval.Objects);
					}
					else {
						newInterval.Objects.Add(objectSection);
					}
					m_segments.Add(newInterval);
				}

				// When the old segment reaches past the new span, its tail keeps the old objects.
				// Otherwise the new span continues from here, so a gap before the next overlap is
				// filled with the new object.
				if (currentEnd != newEnd) {
					if (end <= overlapingInterval.End) {
						Interval newInterval = new Interval(currentEnd, newEnd);
						newInterval.Objects.AddRange(overlapingInterval.Objects);
						m_segments.Add(newInterval);
					}
					else {
						start = currentEnd;
					}
				}

				overlapingInterval.Start = commonStart;
				overlapingInterval.End = currentEnd;

				overlapingInterval.AddObjectSection(objectSection);

				// Stopping here leaves currentEnd equal to end, so no trailing piece is added
				// below.
				if (end <= overlapingInterval.End) {
					break;
				}
			}

			// Whatever of the new span lies beyond the last overlapping segment becomes a segment
			// carrying only the new object.
			if (currentEnd < end) {
				Interval newInterval = new Interval(currentEnd, end);
				newInterval.Objects.Add(objectSection);
				m_segments.Add(newInterval);
			}
		}

		/// <summary>
		/// Collects the points within [start, end], across all of the object's spatial sections,
		/// into one SpatialSection, adding interpolated points where a pair straddles a bound. For
		/// points (0, height 10) and (4, height 18) and the range [1,3], the result is (1,12) and
		/// (3,16). Only the first spatial section that reaches start gets a start point, because
		/// AddFirstPointsToTrimedGeometry acts only on an empty result.
		/// </summary>
		private static SpatialSection TrimGeometry(ObjectSection objectSection, double start, double end)
		{
			SpatialSection resultingSpatialSection = new SpatialSection();

			foreach (SpatialSection spatialSection in objectSection.SpatialSections)
			{
				bool first = true;

				int count = spatialSection.Points.Count;

				// Insert points between start and end
				for (int i = 1; i < count; ++i)
				{
					SectionPoint previousSpatialPoint = spatialSection.Points[i - 1];
					SectionPoint currentSpatialPoint = spatialSection.Points[i];

					// Once a pair begins beyond end, the remaining pairs of this spatial section
					// are skipped.
					if (previousSpatialPoint.Distance > end) {
						break;
					}

					if (currentSpatialPoint.Distance >= start) {
						if (first) {
							AddFirstPointsToTrimedGeometry(previousSpatialPoint, currentSpatialPoint, start, resultingSpatialSection);
							first = false;
						}

						if (currentSpatialPoint.Distance < end) {
							resultingSpatialSection.Points.Add(currentSpatialPoint);
						}

						if (currentSpatialPoint.Distance >= end) {
							if (previousSpatialPoint.Distance <= end) {
								AddLastPointsToTrimedGeometry(previousSpatialPoint, currentSpatialPoint, end, resultingSpatialSection);
							}

							break;
						}
					}
				}
			}

			return resultingSpatialSection;
		}

		/// <summary>
		/// Returns false and leaves currentResultingSection unchanged when the trim is empty or not
		/// better; otherwise the trim replaces the current best.
		/// </summary>
		private static Boolean TrimGeometry(ObjectSection objectSection, Interval interval, ref SpatialSection currentResultingSection)
		{
			SpatialSection spatialSection = TrimGeometry(objectSection, interval.Start, interval.End);

			if (0 == spatialSection.Points.Count) {
				return false;
			}

			if (!IsResultingSectionBetterThanCurrentSection(spatialSection, currentResultingSection)) {
				return false;
			}

			currentResultingSection = spatialSection;

			return true;
		}

		/// <summary>
		/// Returns null when no part of the object lies in the range. Otherwise it returns a copy
		/// of the object's ids, type and material, carrying the single trimmed spatial section.
		/// </summary>
		private static ObjectSection TrimObjectSectionGeometry(ObjectSection objectSection, double start, double end)
		{
			SpatialSection spatialSection = TrimGeometry(objectSection, start, end);
			ObjectSection objectSectionResult;

			if (0 == spatialSection.Points.Count) {
				return null;
			}

			objectSectionResult = new ObjectSection();
			objectSectionResult.ObjectId = objectSection.ObjectId;
			objectSectionResult.ObjectVersionId = objectSection.ObjectVersionId;
			objectSectionResult.ObjectType = objectSection.ObjectType;
			objectSectionResult.ObjectTypeId = objectSection.ObjectTypeId;
			objectSectionResult.MaterialType = objectSection.MaterialType;
			objectSectionResult.MaterialName = objectSection.MaterialName;
			objectSectionResult.Is2D = objectSection.Is2D;

			objectSectionResult.SpatialSections.Add(spatialSection);

			return objectSectionResult;

		}

		/// <summary>
		/// Does nothing for an empty or reversed range; this is how Merge skips a side where
		/// priority2 does not extend beyond priority1.
		/// </summary>
		private static void TrimInterval(Interval intervalToTrim, double start, double end, Interval mergedInterval)
		{
			if (end > start) {

				foreach (ObjectSection objectSection in intervalToTrim.Objects) {
					ObjectSection trimedObjectSection = TrimObjectSectionGeometry(objectSection, start, end);

					if (null != trimedObjectSection) {
						mergedInterval.AddObjectSection(trimedObjectSection);
					}
				}
			}
		}

		/// <summary>
		/// Compares mean heights. The new geometry wins when its mean is at least the current one,
		/// so on a tie the later object replaces the earlier. With no current geometry, the new one
		/// always wins. Both sections hold points here, so neither division is by zero.
		/// </summary>
		private static Boolean IsResultingSectionBetterThanCurrentSection(SpatialSection resultingSpatialSection, SpatialSection currentResultingSection)
		{
			if (null != currentResultingSection) {
				double alt1 = 0;
				foreach (SectionPoint s in resultingSpatialSection.Points) {
					alt1 += s.Height;
				}

				alt1 /= resultingSpatialSection.Points.Count;

				double alt2 = 0;
				foreach (SectionPoint s in currentResultingSection.Points) {
					alt2 += s.Height;
				}

				if (alt1 < (alt2 / currentResultingSection.Points.Count)) {
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// If both points share a distance, the pair is kept as a vertical step; otherwise one
		/// point interpolated at end closes the geometry.
		/// </summary>
		private static void AddLastPointsToTrimedGeometry(SectionPoint previousSpatialPoint, SectionPoint currentSpatialPoint, double end, SpatialSection resultingSpatialSection)
		{
			if (currentSpatialPoint.Distance == previousSpatialPoint.Distance) {
				resultingSpatialSection.Points.Add(previousSpatialPoint);
				resultingSpatialSection.Points.Add(currentSpatialPoint);
			}
			else {
				SectionPoint interpolatedSectionPoint = CreateSectionPointByInterpolation(currentSpatialPoint, previousSpatialPoint, end);

				resultingSpatialSection.Points.Add(interpolatedSectionPoint);
			}

		}

		/// <summary>
		/// Adds the opening point only to an empty result. It is an interpolated point at start
		/// when the pair straddles start; otherwise it is the previous point itself, which covers
		/// equal distances and a previous point already beyond start.
		/// </summary>
		private static void AddFirstPointsToTrimedGeometry(SectionPoint previousSpatialPoint, SectionPoint currentSpatialPoint, double start, SpatialSection resultingSpatialSection)
		{
			if (0 == resultingSpatialSection.Points.Count) {
				if (currentSpatialPoint.Distance != previousSpatialPoint.Distance && previousSpatialPoint.Distance <= start) {
					SectionPoint interpolatedSectionPoint = CreateSectionPointByInterpolation(currentSpatialPoint, previousSpatialPoint, start);

					resultingSpatialSection.Points.Add(interpolatedSectionPoint);
				}
				else {
					resultingSpatialSection.Points.Add(previousSpatialPoint);
				}
			}
		}

		/// <summary>
		/// Interpolates Height linearly along Distance; callers make sure the two distances differ.
		/// Only Distance and Height are set on the new point.
		/// </summary>
		private static SectionPoint CreateSectionPointByInterpolation(SectionPoint currentSpatialPoint, SectionPoint previousSpatialPoint, double interpolationDistance)
		{
			double remainingPartDistance = interpolationDistance - previousSpatialPoint.Distance;
			double wholeDistance = currentSpatialPoint.Distance - previousSpatialPoint.Distance;
			double wholeDifference = currentSpatialPoint.Height - previousSpatialPoint.Height;

			SectionPoint interpolatedSectionPoint = new SectionPoint();
			interpolatedSectionPoint.Distance = interpolationDistance;
			interpolatedSectionPoint.Height = previousSpatialPoint.Height + ((wholeDifference * remainingPartDistance) / wholeDistance);
			return interpolatedSectionPoint;
		}

		private void DumpSegmentsToFile()
		{
			using (System.IO.StreamWriter writer = new System.IO.StreamWriter("c:\\temp\\segments.txt")) {
				foreach (Interval segment in m_segments) {
					writer.Write("[" + segment.Start + "; " + segment.End + "] => ");

					foreach (ObjectSection objectSection in segment.Objects) {
						Int64 id = objectSection.ObjectId;
						writer.Write(id.ToString());
					}

					writer.WriteLine("");
				}
			}
		}

		#endregion
	}
}
