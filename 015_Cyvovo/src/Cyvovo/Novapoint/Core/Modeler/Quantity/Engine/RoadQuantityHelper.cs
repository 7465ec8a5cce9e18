using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    /// <summary>
    /// Station with the range it covers. from and to are the segment bounds and station is the
    /// point the segment belongs to.
    /// </summary>
    public class Segment
    {
        public double from = 0.0;
        public double to = 0.0;
        public double station = 0.0;
        public Segment(double station, double from, double to)
        {
            this.from = from;
            this.to = to;
            this.station = station;
        }

        public Segment()
        {
            this.from = 0.0;
            this.to = 0.0;
            this.station = 0.0;
        }
    }

    /// <summary>
    /// Quantity helper for road
    /// </summary>
    public partial class RoadQuantityHelper
    {
        /// <summary>
        /// Station kinds. The numbers are not consecutive, so convert to and from int only through
        /// these exact values.
        /// </summary>
        public enum StationType
        {
            INVERVAL = 0,
            INTERMEDIATE = 1,
            BREAK = 2,
            CURVEMIDPOINT = 11,
            STRAIGHTLINEDISCOUNT = 21,
            SPECIALROADBED = 31,
            // Files of other versions name some values by other names: those stand for the same value.
            Plan = INVERVAL,
            Absolute = INVERVAL
        }

        /// <summary>
        /// Query road and calculations basis report from specified task folder.
        /// </summary>
        /// <param name="taskGUID">GUID of task.</param>
        /// <param name="model">Model contains task</param>
        /// <returns>Return query results.</returns>
        public QuadriFeatureSet QueryRoadAndCalculationBasis(string taskGUID, QuadriModel model)
        {
            QuadriFeatureSet featureSet = null;
            QuadriProject project = null;
            List<QuadriFeatureItem> results = null;
            
            project = null;
            featureSet = null;

            // Collects every RESULT item of the task into a new feature set from the project. If
            // the query finds nothing, the set is empty, not null.
            results = TaskService.QueryFeatureItems(taskGUID,model, "RESULT");
            project = model.Project;
            featureSet = project.GetEmptyFeatureSet();
            foreach (QuadriFeatureItem result in results)
            {
                featureSet.AddItem(result); 
            }

            return featureSet;
        }
        /// <summary>
        /// Get road alignment feature in specified task.
        /// </summary>
        /// <param name="taskGUID">GUID of task.</param>
        /// <param name="model">Model contains task.</param>
        /// <returns>Return QuadriFeatureItem object.</returns>
        public QuadriFeatureItem GetReferenceAlignment(string taskGUID, QuadriModel model)
        {
            QuadriFeatureItem result = null;
            List<QuadriFeatureItem> results = null;
            String alignmentTaskGuid = null;

            // Alignment items are read from the task named as the reference alignment, not from
            // this task.
            alignmentTaskGuid = TaskService.GetStringProperty(taskGUID, "ReferenceAlignmentTaskGuid", model); // MUST BE THE ALIGNMENT AS THE TASK'S REFERENCE ALIGNMENT!!
            results = TaskService.QueryFeatureItems(alignmentTaskGuid, model, "RESULT");
            result = null;
            // There is no break, so if several centerline or alignment items exist, the last one
            // found wins. Returns null when none matches.
            foreach (QuadriFeatureItem item in results)
            {
                if (item.FeatureTypeId == (int)QuadriFeatureTypeEnum.ROADCENTERLINE || item.FeatureTypeId == (int)QuadriFeatureTypeEnum.ROADALIGNMENT)
                {
                    result = item;
                }
            }
            return result;
        }

        /// <summary>
        /// Generate segments according to values(station from to) from station file
        /// </summary>
        /// <param name="stations">Station values</param>
        /// <returns>List of segments</returns>
        protected List<Segment> GenerateSegments(List<Double> stations)
        {
            // Every station's segment reaches halfway to its neighbours, so the segments tile the
            // range with no gaps or overlaps. The first segment starts at its own station and the
            // last ends at its own station. For stations 0, 20, 40 the segments are 0-10, 10-30
            // and 30-40. A single station throws at index + 1, and an empty list returns no
            // segments.
            int index = 0;
            double from = 0;
            double to = 0;
            List<Segment> segments = null;
            segments = new List<Segment>();
            for (index = 0; index <= stations.Count - 1; index++)
            {
                if (index > 0 && index < (stations.Count - 1))
                {
                    from = (stations[index - 1] + stations[index]) / 2.0;
                    to = (stations[index] + stations[index + 1]) / 2.0;
                }
                else if (index == 0)
                {
                    from = stations[index];
                    to = (from + stations[index + 1]) / 2.0;
                }
                else
                {
                    from = ((stations[index - 1] + stations[index]) / 2.0);
                    to = stations[index];
                }
                segments.Add(new Segment(stations[index], from, to));
            }
            return segments;
        }

        /// <summary>
        /// Generates segments in while start is not equal to end.
        /// Segments generated will according to start and end
        /// </summary>
        /// <param name="fileName">Name of station file</param>
        /// <param name="start">Start chainage</param>
        /// <param name="end">End chainage</param>
        /// <param name="fixedInterval">Interval of segments</param>
        /// <returns>List of segments</returns>
        public List<Segment> GenerateSegments(string fileName, double start, double end, double fixedInterval)
        {
            Segment fromTo = null;
            List<Double> stations = null;

            // The file supplies the start and end limits here. The requested range is clipped to
            // lie inside them.
            fromTo = GetStationFromTo(fileName);
            if (start < fromTo.from)
            {
                start = fromTo.from;
            }
            if (end > fromTo.to)
            {
                end = fromTo.to;
            }
            stations = GetStations(start, end, fixedInterval);

            return GenerateSegments(stations);
        }

        /// <summary>
        /// Generates segments in while start is not equal to end.
        /// </summary>
        /// <param name="fileName">Name of station file</param>
        /// <param name="type">Type of station</param>
        /// <param name="start">Start chainage</param>
        /// <param name="end">End chainage</param>
        /// <returns></returns>
        public List<Segment> GenerateSegments(string fileName, StationType type, double start, double end)
        {
            List<double> stations = null;

            // Stations from the file cover the whole alignment. This loop walks backwards so
            // RemoveAt does not shift entries it has not checked yet. Stations within 0.0001 of
            // start or end are also removed, so that start and end can be put back exactly below.
            stations = GetStations(fileName, type);
            //This segments generated will use the whole aligment
            //We need to remove stations out of start and end which we want generates segments for.
            for (int index = stations.Count - 1;
                 index >= 0;
                 index--)
            {
                if (IsStationOutOfLength(stations[index], start, end))
                {
                    stations.RemoveAt(index);
                }
            }
            //for very short alignment section (PNPII-8424)
            int lSize = stations.Count - 1;
            // If every station was removed, the list stays empty, and start and end are not added
            // either.
            if (lSize >= 0)
            {
                //start and end will use to generate start and end segments
                if (stations[0] > start)
                {
                    stations.Insert(0, start);
                }
                // lSize is the last index before the Insert. After inserting at 0, stations[lSize]
                // is the element before the last one, not the last.
                if (stations[lSize] < end)
                {
                    stations.Add(end);
                }
            }
            return GenerateSegments(stations);
        }

        /// <summary>
        /// Generates segments in while start is not equal to end.
        /// </summary>
        /// <param name="fileName">Name of station file</param>
        /// <param name="type">Type of station</param>
        /// <returns>List of segments</returns>
        public List<Segment> GenerateSegments(string fileName, StationType type)
        {
            List<double> stations = null;

            stations = GetStations(fileName, type);

            return GenerateSegments(stations);
        }

        /// <summary>
        /// Generates segments in while start is not equal to end.
        /// Segments generated will according to start and end
        /// </summary>
        /// <param name="taskGUID">This task guid</param>
        /// <param name="model">The model of task in project</param>
        /// <param name="start">Start chainage</param>
        /// <param name="end">End chainage</param>
        /// <param name="fixedInterval">Interval of segments</param>
        /// <returns>List of segments</returns>
        public List<Segment> GenerateSegments(string taskGUID,QuadriModel model, double start, double end, double fixedInterval)
        {
            List<Segment> segments = null;
            string FileName = null;

            // The task attachment is the file handed on as the station file.
            FileName = TaskService.GetTaskAttachment(taskGUID, model);
            segments = GenerateSegments(FileName, start, end, fixedInterval);

            return segments;
        }

        /// <summary>
        /// Generates segments in while start is not equal to end.
        /// </summary>
        /// <param name="taskGUID">This task guid</param>
        /// <param name="model">The model of task in project</param>
        /// <param name="type">Type of station</param>
        /// <param name="start">Start chainage</param>
        /// <param name="end">End chainage</param>
        /// <returns>List of segments</returns>
        public List<Segment> GenerateSegments(string taskGUID,QuadriModel model, StationType type, double start, double end)
        {
            List<Segment> segments = null;
            string FileName = null;

            FileName = TaskService.GetTaskAttachment(taskGUID, model);
            segments = GenerateSegments(FileName, type, start, end);

            return segments;
        }

        /// <summary>
        /// Generates segments in while start is not equal to end.
        /// </summary>
        /// <param name="taskGUID">This task guid</param>
        /// <param name="model">The model of task in project</param>
        /// <param name="type">Type of station</param>
        /// <returns>List of segments</returns>
        public List<Segment> GenerateSegments(string taskGUID, QuadriModel model, StationType type)
        {
            List<Segment> segments = null;
            String FileName = null;

            FileName = TaskService.GetTaskAttachment(taskGUID, model);

            segments = GenerateSegments(FileName, type);

            return segments;
        }

        /// <summary>
        /// Get start chainage and end chainage from task properties
        /// </summary>
        /// <param name="taskGUID">This task guid</param>
        /// <param name="model">The model of task in project</param>
        /// <returns>Segment object</returns>
        public Segment GetStationFromTo(string taskGUID, QuadriModel model)
        {
            // Without the IsChainageLimited flag the full-range chainage properties are read. With
            // it, the limited ones are read.
            Segment segment = null;
            String keyStart = null;
            string keyEnd = null;

            keyStart = null;
            keyEnd = null;
            segment = new Segment(0.0, 0.0, 0.0);
            keyStart = "StartChainage";
            keyEnd = "EndChainage";
            if (TaskService.GetBooleanProperty(taskGUID, "IsChainageLimited", model) == true)
            {
                keyStart = "StartChainageLimited";
                keyEnd = "EndChainageLimited";
            }
            segment.from = TaskService.GetDoubleProperty(taskGUID, keyStart, model);
            segment.to = TaskService.GetDoubleProperty(taskGUID, keyEnd, model);

            return segment;
        }
        
        /// <summary>
        /// Get Station start from alignment
        /// </summary>
        /// <param name="taskGUID">This task guid</param>
        /// <param name="model">The model of task in project</param>
        /// <returns>Station start</returns>
        public double GetStationStartFromAlignment(string taskGUID, QuadriModel model)
        {
            QuadriDesignCurveSegmentSet segmentSet = null;
            QuadriFeatureItem alignment = null;
            double stationStart = 0;

            segmentSet = null;
            // Returns 0 when there is no reference alignment, no spatial attribute, or no
            // horizontal segment. Callers cannot tell that apart from a real start of 0.
            alignment = GetReferenceAlignment(taskGUID, model);
            if (alignment == null)
            {
                return 0;
            }

            if (alignment.SpatialAttributes.Count == 0)
            {
                return 0;
            }

            // Only the first spatial attribute is used, and it is cast to a design curve. Any
            // other type throws InvalidCastException.
            QuadriDesignCurve3DAttribute masterAttribute =
                (QuadriDesignCurve3DAttribute)alignment.SpatialAttributes.GetAttributeAt(0);

            segmentSet = masterAttribute.DesignCurve.HorizontalSegments;
            stationStart = 0;
            if (null != segmentSet && segmentSet.Count > 0)
            {
                stationStart = segmentSet.GetStartMeasureAt(0); 
            }
            return stationStart;
        }

        /// <summary>
        /// Get length of alignment of the task
        /// </summary>
        /// <param name="taskGUID">This task guid</param>
        /// <param name="model">The model of task in project</param>
        /// <returns>Length of alignment of the task</returns>
        public double GetAlignmentLength(string taskGUID, QuadriModel model)
        {
            double length = 0;
            QuadriDesignCurveSegmentSet segmentSet = null;
            QuadriFeatureItem alignment = null;
            int index = 0;

            segmentSet = null;
            length = 0;
            // Total 2D length of all horizontal segments, so changes in elevation do not count.
            // Returns 0 in the same missing-data cases as the start station.
            alignment = GetReferenceAlignment(taskGUID, model);
            if (alignment == null)
            {
                return length;
            }
            if (alignment.SpatialAttributes.Count == 0)
            {
                return length;
            }

            QuadriDesignCurve3DAttribute masterAttribute =
                (QuadriDesignCurve3DAttribute)alignment.SpatialAttributes.GetAttributeAt(0);

            segmentSet = masterAttribute.DesignCurve.HorizontalSegments;
            if (null != segmentSet && segmentSet.Count > 0)
            {
                for (index = 0; index < segmentSet.Count; index++)
                {
                    length = length + segmentSet.GetCurveSetAt(index).Get2DLength();
                }
            }
            return length;
        }

        #region Protected
        /// <summary>
        /// Gets stations from start and end according to fixed interval
        /// </summary>
        /// <param name="start">Chainage start</param>
        /// <param name="end">Chainage end</param>
        /// <param name="fixedInterval">Fixed interval</param>
        /// <returns>List of stations</returns>
        protected List<Double> GetStations(double start, double end, double fixedInterval)
        {
            // The first station is start. The next ones fall on whole multiples of fixedInterval,
            // and end is added last. For start 5, end 50 and interval 20 the result is 5, 20, 40,
            // 50.
            List<Double> stations = null;
            Double lFrom = 0;
            int index = 0;

            stations = new List<double>();
            stations.Add(start);
            //This calculate minimal interval to make rounding values convenient
            lFrom = start % fixedInterval;
            if (lFrom < 0)
            {
                lFrom = System.Math.Abs(lFrom);
            }
            else
            {
                lFrom = fixedInterval - lFrom;
            }
            //Generates intermediate stations
            double station = 0;
            station = start + lFrom;
            for (;
                 station < end; station = station + fixedInterval)
            {
                stations.Add(station);
            }
            //This is needed for construction 3D processing.
            index = stations.Count - 1;
            // Adds end only when the last station falls short of it, so end is never listed twice.
            if (stations[index] < end)
            {
                stations.Add(end);
            }
            return stations;
        }

        protected List<double> GetStations(string taskGUID,QuadriModel model, StationType type)
        {
            List<double> stations = GetStations(TaskService.GetTaskAttachment(taskGUID, model), type);
            return stations;
        }

        /// <summary>
        /// Checks whether station is out of length or not
        /// </summary>
        /// <param name="station">Station value should be checking</param>
        /// <param name="from">Start chainage</param>
        /// <param name="to">End chainage</param>
        /// <returns>Returns true if station is out of length else returns false</returns>
        protected bool IsStationOutOfLength(double station, double from, double to)
        {
            // Bounds count as out of range when within 0.0001, so stations that sit on start or
            // end are dropped.
            return ((IsLessThanOrEqual(station, from, 0.0001) == true)
                    || (IsMoreThanOrEqual(station, to, 0.0001) == true));
        }

        /// <summary>
        /// Checks two values (double) are equal or not
        /// </summary>
        /// <param name="value1">First value</param>
        /// <param name="value2">Second value</param>
        /// <param name="delta">Tolerance</param>
        /// <returns>
        /// Returns true if two values are equal
        /// Returns false if two values are not equal
        /// </returns>
        protected bool IsEqual(double value1, double value2, double delta)
        {
            // Strict comparison, so a difference of exactly delta is not equal.
            return System.Math.Abs(value1 - value2) < delta ? true : false;
        }

        /// <summary>
        /// Checks whether fist double value is less than second double value
        /// </summary>
        /// <param name="value1">First value</param>
        /// <param name="value2">Second value</param>
        /// <param name="delta">Tolerance</param>
        /// <returns>
        /// Returns true if first value is less than second
        /// Returns false if first value is NOT less than second
        /// </returns>
        protected bool IsLessThan(double value1, double value2, double delta)
        {
            // True when value1 is below value2 + delta. Values slightly above value2 still count
            // as less.
            return (value1 - value2 < delta ? true : false);
        }

        /// <summary>
        /// Checks whether fist double value is less than second double value or they are equal
        /// </summary>
        /// <param name="value1">First value</param>
        /// <param name="value2">Second value</param>
        /// <param name="delta">Tolerance</param>
        /// <returns>
        /// Returns true if first value is less than second or they are equal
        /// Returns false if first value is not less than second
        /// </returns>
        protected bool IsLessThanOrEqual(double value1, double value2, double delta)
        {
            return (IsLessThan(value1, value2, delta) || IsEqual(value1, value2, delta) == true ? true : false);
        }

        /// <summary>
        /// Checks whether fist double value is more than second double value
        /// </summary>
        /// <param name="value1">First value</param>
        /// <param name="value2">Second value</param>
        /// <param name="delta">Tolerance</param>
        /// <returns>
        /// Returns true if first value is more than second
        /// Returns false if first value is NOT more than second
        /// </returns>
        protected bool IsMoreThan(double value1, double value2, double delta)
        {
            // The arguments are swapped, so this is true when value1 is above value2 - delta.
            return IsLessThan(value2, value1, delta);
        }

        /// <summary>
        /// Checks whether fist double value is more than second double value or they are equal
        /// </summary>
        /// <param name="value1">First value</param>
        /// <param name="value2">Second value</param>
        /// <param name="delta">Tolerance</param>
        /// <returns>
        /// Returns true if first value is more than second or they are equal
        /// Returns false if first value is not more than second
        /// </returns>
        protected bool IsMoreThanOrEqual(double value1, double value2, double delta)
        {
            return IsMoreThan(value1, value2, delta) || IsEqual(value1, value2, delta) == true ? 
                true : false;
        }
        #endregion //Protected
    }
}
