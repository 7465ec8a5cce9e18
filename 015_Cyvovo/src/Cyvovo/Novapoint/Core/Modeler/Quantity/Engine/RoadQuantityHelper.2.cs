using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    /// <summary>
    /// The rest of RoadQuantityHelper: the stations of a road task's station file. The file holds a
    /// station a line, its chainage and its kind (a StationType number) apart by blanks, a tab or a
    /// semicolon; empty lines and lines starting with # are skipped.
    /// </summary>
    public partial class RoadQuantityHelper
    {
        /// <summary>
        /// Logs as a warning each station of the task's station file that lies off its reference
        /// alignment (before its start or past its end).
        /// </summary>
        public void ValidateStation(string taskGUID, QuadriModel model)
        {
            string fileName = TaskService.GetTaskAttachment(taskGUID, model);
            if (fileName == null || !File.Exists(fileName))
                return;
            double start = GetStationStartFromAlignment(taskGUID, model);
            double end = start + GetAlignmentLength(taskGUID, model);
            foreach (KeyValuePair<double, StationType> station in ReadStations(fileName))
            {
                if (IsLessThan(station.Key, start, -0.0001) || IsMoreThan(station.Key, end, -0.0001))
                    QuantityUserLogger.Logger.WarnFormat("Station {0:F3} lies off the alignment ({1:F3} - {2:F3})", station.Key, start, end);
            }
        }

        /// <summary>The chainages of the stations of the kind, in rising order.</summary>
        protected List<double> GetStations(string fileName, StationType type)
        {
            return ReadStations(fileName).Where(s => s.Value == type).Select(s => s.Key).OrderBy(s => s).ToList();
        }

        /// <summary>The first and the last chainage of the file (as from and to; station is the first).</summary>
        protected Segment GetStationFromTo(string fileName)
        {
            List<double> stations = ReadStations(fileName).Select(s => s.Key).ToList();
            if (stations.Count == 0)
                return new Segment(0.0, 0.0, 0.0);
            return new Segment(stations.Min(), stations.Min(), stations.Max());
        }

        static IEnumerable<KeyValuePair<double, StationType>> ReadStations(string fileName)
        {
            foreach (string line in File.ReadAllLines(fileName))
            {
                string text = line.Trim();
                if (text.Length == 0 || text.StartsWith("#"))
                    continue;
                string[] parts = text.Split(new[] { ' ', '\t', ';' }, StringSplitOptions.RemoveEmptyEntries);
                yield return new KeyValuePair<double, StationType>(Double.Parse(parts[0], CultureInfo.InvariantCulture),
                    (StationType)Int32.Parse(parts[1], CultureInfo.InvariantCulture));
            }
        }
    }
}
