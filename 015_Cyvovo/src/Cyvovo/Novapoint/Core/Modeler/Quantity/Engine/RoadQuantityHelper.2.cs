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
