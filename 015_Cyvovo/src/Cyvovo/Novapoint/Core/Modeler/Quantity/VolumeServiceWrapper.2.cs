/*
 * Works out, for each volume definition, the volume where its top surfaces lie above its bottom
 * ones, either over the whole area or in stretches along an alignment. It can also create volume
 * features and write a CSV report. ComputeVolumes checks each definition against the type registry
 * with Check and triangulates its surfaces through Of. It overlays each definition's top and
 * bottom once, and per segment clips that overlay with InSegment (using At) and filters points by
 * Station before LibExport.Volumes sums them. CreateVolumeFeatures, WriteReport and
 * ComputeMinimumGridSizeCm take those same triangles or results; Alignment and Length supply the
 * polyline and its plan length.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core.IO.VolumeDefinitionHandler.Entity;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity
{
    /// <summary>
    /// The rest of VolumeServiceWrapper: the volumes of volume definitions over the features of interest,
    /// by segment of an alignment, worked out by the volume library (LibExport), and the smallest grid
    /// the grid method can take.
    /// </summary>
    public partial class VolumeServiceWrapper
    {
        /// <summary>Spatial types (bit positions) of a curve and a surface attribute, 2D and 3D.</summary>
        static readonly int[] CurveTypes = { 3, 2 }, SurfaceTypes = { 5, 4 };

        /// <summary>
        /// For each segment (the whole area when segmentation is off) and each definition, the volume
        /// where its top surfaces lie above its bottom ones; with CreateFeature one volume feature per
        /// region of it (the region as its geometry with CreateGeometry). The volumes are written to the
        /// report file (CSV). Definitions whose types the catalogue lacks are logged and skipped; a
        /// cancelled progress stops after the segment it is on.
        /// </summary>
        public static List<SegmentVolumes> ComputeVolumes(List<VolumeDefinition> definitions, ComputeVolumeOptions options, IProgressItem progress, Action<LogInformationWrapper> log)
        {
            var result = new List<SegmentVolumes>();
            nvdb.FeatureSetData features = Native(options.InterestFeatures);
            nvdb.TypeRegistryData registry = features.Project.TypeRegistry;
            // Definitions that fail Check are dropped here, so surfaces, overlays and k below are
            // indexed by position in valid, not in definitions.
            var valid = definitions.Where(d => Check(registry, d, options, log)).ToList();
            // Element 0 holds the top triangles and element 1 the bottom ones; the same order is
            // kept wherever surfaces[k] is passed on.
            var surfaces = valid.Select(d => new[] { LibExport.Triangles(Of(features, d.TopSurfaces)), LibExport.Triangles(Of(features, d.BottomSurfaces)) }).ToList();
            // The overlay is built once per definition and reused for every segment, which only
            // clips it.
            var overlays = surfaces.Select(s => LibExport.Overlay(s[0], s[1])).ToList();
            // A grid size of 0 stands for no grid; CreateVolumeFeatures tests gridSize <= 0.0 to
            // skip its per-cell region test.
            double gridSize = options.UseGridMethod ? options.GridSize : 0.0;

            // Null when segmentation is off or when Alignment finds no curve of at least two
            // points on the feature.
            List<Point3D> alignment = options.UseSegmentation ? Alignment(options.SegmentationAlignmentFeature) : null;
            var segments = new List<AlignmentSegment>();
            // Segments given explicitly take precedence; fixed-length segments are made only when
            // none are given.
            if (alignment != null && options.AlignmentSegments != null && options.AlignmentSegments.Count > 0)
                segments.AddRange(options.AlignmentSegments);
            else if (alignment != null && options.SegmentLength > 0)
            {
                double length = Length(alignment);
                // Example: alignment length 250, SegmentLength 100, StartStationOfAlign 1000 gives
                // 1000–1100, 1100–1200 and 1200–1250, the last capped by Math.Min.
                for (double from = 0.0; from < length; from += options.SegmentLength)
                    segments.Add(new AlignmentSegment(options.StartStationOfAlign + from, options.StartStationOfAlign + Math.Min(from + options.SegmentLength, length)));
            }
            // With no segments the run falls back to one pass over the whole area, even when
            // segmentation was asked for.
            if (segments.Count == 0)
                alignment = null;

            int count = alignment == null ? 1 : segments.Count;
            // Cancellation is checked before each segment, so result keeps only the segments
            // already finished, and the report below is still written from them.
            for (int index = 0; index < count && !progress.CancellationPending; index++)
            {
                var segmentVolumes = new SegmentVolumes(index);
                Func<Point3D, bool> inSegment = p => true;
                if (alignment != null)
                {
                    AlignmentSegment segment = segments[index];
                    segmentVolumes.Start = segment.From;
                    segmentVolumes.End = segment.To;
                    inSegment = p =>
                    {
                        double station = options.StartStationOfAlign + Station(alignment, p);
                        // Intervals are half-open so a point on a shared boundary counts once.
                        // With 1000–1100 and 1100–1200, station 1100 goes to the second segment;
                        // only the last segment also keeps a point exactly at its end.
                        return station >= segment.From && (station < segment.To || (index == count - 1 && station <= segment.To));
                    };
                }
                progress.SetMessage(string.Format("Computing volumes of segment {0} of {1}", index + 1, count));
                for (int k = 0; k < valid.Count; k++)
                {
                    VolumeDefinition definition = valid[k];
                    // Stations are turned back into lengths from the polyline start by subtracting
                    // StartStationOfAlign, since At measures from the first vertex.
                    List<LibExport.Piece> pieces = alignment == null ? overlays[k] : InSegment(overlays[k], alignment, segments[index].From - options.StartStationOfAlign, segments[index].To - options.StartStationOfAlign, inSegment);
                    double above, below;
                    LibExport.Volumes(pieces, surfaces[k][0], surfaces[k][1], gridSize, inSegment, out above, out below);
                    // VolumeType is the position in valid, which is also the column order
                    // WriteReport uses.
                    segmentVolumes.Volumes.Add(new Volume { VolumeType = k, MaterialType = definition.VolumeFeature.MaterialAttributeValue, Value = above });
                    segmentVolumes.TotalVolume += above;
                    // Features are created only for a positive volume, so a segment with no fill
                    // adds no ids.
                    if (options.CreateFeature && above > 0.0)
                        segmentVolumes.VolumeFeatureIds.AddRange(CreateVolumeFeatures(features.Project, definition.VolumeFeature, pieces, surfaces[k], gridSize, inSegment, options.CreateGeometry));
                }
                result.Add(segmentVolumes);
            }

            if (!String.IsNullOrEmpty(options.ReportFilename))
                WriteReport(options.ReportFilename, valid, result);
            return result;
        }

        /// <summary>
        /// The smallest grid size (cm, at least 1) whose cells over the surfaces of the definitions
        /// (their extent in the plane) are not more than maxNumberOfRays.
        /// </summary>
        public static int ComputeMinimumGridSizeCm(QuadriFeatureSet features, List<VolumeDefinition> volumeDefinitions, uint maxNumberOfRays)
        {
            nvdb.FeatureSetData all = Native(features);
            var triangles = new List<Point3D[]>();
            foreach (VolumeDefinition definition in volumeDefinitions)
                triangles.AddRange(LibExport.Triangles(Of(all, definition.TopSurfaces.Concat(definition.BottomSurfaces))));
            // No surface triangles, or a limit of zero rays, gives the floor value 1 rather than
            // dividing by zero.
            if (triangles.Count == 0 || maxNumberOfRays == 0)
                return 1;
            double width = triangles.Max(t => t.Max(p => p.X)) - triangles.Min(t => t.Min(p => p.X));
            double height = triangles.Max(t => t.Max(p => p.Y)) - triangles.Min(t => t.Min(p => p.Y));
            // The plan extent is divided among maxNumberOfRays square cells and the side is scaled
            // by 100. Example: a 10 by 10 extent with 3 rays gives sqrt(33.33) = 5.7735, times 100
            // = 577.35, rounded up to 578.
            return Math.Max(1, (int)Math.Ceiling(Math.Sqrt(width * height / maxNumberOfRays) * 100.0));
        }

        internal static unsafe nvdb.FeatureSetData Native(QuadriFeatureSet features)
        {
            return nvdb.NativeStore.Get<nvdb.FeatureSetData>(LibExport.PointerToFeatureSet(features.FeatureSetPtr));
        }

        /// <summary>The features of the surfaces' feature types.</summary>
        static nvdb.FeatureSetData Of(nvdb.FeatureSetData features, IEnumerable<SurfaceDefinition> surfaces)
        {
            // Selection is by feature type only, so every feature of a listed type is taken; the
            // set drops repeated type ids.
            var typeIds = new HashSet<int>(surfaces.Select(s => s.Feature.FeatureTypeID));
            return new nvdb.FeatureSetData(features.Project, features.Where(f => typeIds.Contains(f.FeatureTypeId)));
        }

        /// <summary>Whether the catalogue holds the definition's types (what it lacks is logged).</summary>
        static bool Check(nvdb.TypeRegistryData registry, VolumeDefinition definition, ComputeVolumeOptions options, Action<LogInformationWrapper> log)
        {
            var error = LogInformationWrapper.Level.LOG_LEVEL_ERROR;
            // The first surface whose feature type is missing logs one error and rejects the
            // definition.
            foreach (SurfaceDefinition surface in definition.TopSurfaces.Concat(definition.BottomSurfaces))
            {
                if (!registry.FeatureTypes.ContainsKey(surface.Feature.FeatureTypeID))
                {
                    log(new LogInformationWrapper(LogInformationWrapper.LogType.MESHSTATUS_FEATURETYPE_ERR, error, surface.Feature.FeatureTypeID));
                    return false;
                }
            }
            // The volume feature type and its attributes matter only when features are to be
            // created.
            if (!options.CreateFeature)
                return true;
            VolumeFeatureTypeRegInfo volume = definition.VolumeFeature;
            nvdb.FeatureTypeData type;
            if (!registry.FeatureTypes.TryGetValue(volume.FeatureTypeID, out type))
            {
                log(new LogInformationWrapper(LogInformationWrapper.LogType.MESHSTATUS_FEATURETYPE_ERR, error, volume.FeatureTypeID));
                return false;
            }
            // The spatial attribute is required only when geometry is to be written.
            if (options.CreateGeometry && !type.AttributeTypes.ContainsKey(volume.SpatialAttributeTypeID))
            {
                log(new LogInformationWrapper(LogInformationWrapper.LogType.MESHSTATUS_SPTYPE_ERR, error, volume.SpatialAttributeTypeID));
                return false;
            }
            foreach (int attributeTypeId in new[] { volume.ValueAttributeTypeID, volume.MaterialAttributeTypeID })
            {
                // An attribute type id of 0 means that attribute is not written, matching the zero
                // tests in CreateVolumeFeatures.
                if (attributeTypeId != 0 && !type.AttributeTypes.ContainsKey(attributeTypeId))
                {
                    log(new LogInformationWrapper(LogInformationWrapper.LogType.MESHSTATUS_ATTYPE_ERR, error, attributeTypeId));
                    return false;
                }
            }
            return true;
        }

        /// <summary>One volume feature per region of the pieces: its volume, its material and (asked for) its region.</summary>
        static List<int> CreateVolumeFeatures(nvdb.ProjectData project, VolumeFeatureTypeRegInfo volume, List<LibExport.Piece> pieces, List<Point3D[]>[] surfaces, double gridSize, Func<Point3D, bool> inSegment, bool createGeometry)
        {
            var ids = new List<int>();
            foreach (List<List<Point3D>> region in LibExport.Regions(pieces))
            {
                // A piece belongs to the region its part above lies in; a grid cell to the region its centre lies in.
                List<LibExport.Piece> inRegion = pieces.Where(piece =>
                {
                    List<Point3D> part = piece.Above();
                    // A piece's place is the plan average of the points of its part above; a piece
                    // with no such part belongs to no region.
                    return part.Count > 0 && LibExport.Inside(region, new Point3D(part.Average(p => p.X), part.Average(p => p.Y), 0.0));
                }).ToList();
                double above, below;
                // Without a grid the piece list already confines the sum to the region. With a
                // grid, each sample point must also lie inside the region and within the segment.
                LibExport.Volumes(inRegion, surfaces[0], surfaces[1], gridSize, p => inSegment(p) && (gridSize <= 0.0 || LibExport.Inside(region, p)), out above, out below);
                nvdb.FeatureData feature = project.CreateFeature(volume.FeatureTypeID);
                if (volume.ValueAttributeTypeID != 0)
                    feature.Attributes[volume.ValueAttributeTypeID] = above;
                if (volume.MaterialAttributeTypeID != 0)
                    feature.Attributes[volume.MaterialAttributeTypeID] = volume.MaterialAttributeValue;
                // Geometry is written only when the spatial attribute is a surface type
                // (SurfaceTypes); a curve attribute gets none.
                if (createGeometry && SurfaceTypes.Contains(project.TypeRegistry.FeatureTypes[volume.FeatureTypeID].AttributeTypes[volume.SpatialAttributeTypeID].SpatialType))
                    feature.Attributes[volume.SpatialAttributeTypeID] = region.Select(ring => ring.Concat(new[] { ring[0] }).Select(p => new[] { p.X, p.Y, p.Z }).ToArray()).ToArray();
                ids.Add(feature.Id);
            }
            return ids;
        }

        /// <summary>
        /// The pieces cut at the lines square to the alignment at the segment's ends (from and to
        /// along it), the parts the segment holds.
        /// </summary>
        internal static List<LibExport.Piece> InSegment(List<LibExport.Piece> pieces, List<Point3D> alignment, double from, double to, Func<Point3D, bool> inSegment)
        {
            Point3D start, startDirection, end, endDirection;
            At(alignment, from, out start, out startDirection);
            // Both cut lines take the alignment direction at their position; the end cut below
            // uses it reversed, so the two cuts face opposite ways.
            At(alignment, to, out end, out endDirection);
            var result = new List<LibExport.Piece>();
            foreach (LibExport.Piece piece in pieces)
            {
                LibExport.Piece part = piece.Clip(start, startDirection);
                part = part == null ? null : part.Clip(end, new Point3D(-endDirection.X, -endDirection.Y, 0.0));
                // A null from either cut drops the piece; the station test on the surviving part's
                // centre is a further check besides the two cuts.
                if (part != null && inSegment(part.Centre))
                    result.Add(part);
            }
            return result;
        }

        /// <summary>The point at the length along the line and the line's direction there.</summary>
        static void At(List<Point3D> line, double along, out Point3D point, out Point3D direction)
        {
            // These defaults are returned as they are when the line has no segment of nonzero
            // length.
            point = line[0];
            direction = new Point3D(1.0, 0.0, 0.0);
            for (int i = 1; i < line.Count; i++)
            {
                double dx = line[i].X - line[i - 1].X, dy = line[i].Y - line[i - 1].Y, length = Math.Sqrt(dx * dx + dy * dy);
                if (length == 0.0)
                    continue;
                direction = new Point3D(dx / length, dy / length, 0.0);
                // Math.Min keeps the point on the segment. Example: for (0,0),(10,0),(10,10) and
                // along 15, the first segment gives (10,0) with 5 left, then (10,5) with direction
                // (0,1); along 25 stops at (10,10).
                point = new Point3D(line[i - 1].X + dx * Math.Min(along, length) / length, line[i - 1].Y + dy * Math.Min(along, length) / length, 0.0);
                if (along <= length)
                    return;
                along -= length;
            }
        }

        /// <summary>The points of the alignment's first curve, or null.</summary>
        internal static List<Point3D> Alignment(QuadriFeatureItem alignment)
        {
            if (alignment == null)
                return null;
            nvdb.FeatureSetData features = Native(alignment.Model.Project.GetFeatures(QuadriFeatureQuery.CreateInstanceQuery(new List<QuadriFeatureItem> { alignment }), true));
            foreach (nvdb.FeatureData feature in features)
            {
                SortedDictionary<int, nvdb.AttributeTypeData> types = features.Project.TypeRegistry.FeatureTypes[feature.FeatureTypeId].AttributeTypes;
                foreach (KeyValuePair<int, object> attribute in feature.Attributes)
                {
                    var geometry = attribute.Value as double[][][];
                    nvdb.AttributeTypeData type;
                    // The first attribute whose value is a curve geometry with a first part of at
                    // least two points wins; only that first part is used, and Z is set to 0.
                    if (geometry != null && geometry.Length > 0 && geometry[0].Length > 1 && types.TryGetValue(attribute.Key, out type) && CurveTypes.Contains(type.SpatialType))
                        return geometry[0].Select(p => new Point3D(p[0], p[1], 0.0)).ToList();
                }
            }
            return null;
        }

        internal static double Length(List<Point3D> line)
        {
            double length = 0.0;
            for (int i = 1; i < line.Count; i++)
                length += Math.Sqrt(Math.Pow(line[i].X - line[i - 1].X, 2) + Math.Pow(line[i].Y - line[i - 1].Y, 2));
            return length;
        }

        /// <summary>The length along the line to the point of it nearest to p (in the plane).</summary>
        internal static double Station(List<Point3D> line, Point3D p)
        {
            double best = Double.MaxValue, station = 0.0, along = 0.0;
            for (int i = 1; i < line.Count; i++)
            {
                double dx = line[i].X - line[i - 1].X, dy = line[i].Y - line[i - 1].Y, length = Math.Sqrt(dx * dx + dy * dy);
                if (length == 0.0)
                    continue;
                // The projection is clamped to the segment. Example: segment (0,0)–(10,0) and p
                // (4,3) give t = 4 and distance 9, so station 4; a point past the end gets the
                // full length.
                double t = Math.Max(0.0, Math.Min(length, ((p.X - line[i - 1].X) * dx + (p.Y - line[i - 1].Y) * dy) / length));
                double x = line[i - 1].X + dx * t / length, y = line[i - 1].Y + dy * t / length;
                double distance = (p.X - x) * (p.X - x) + (p.Y - y) * (p.Y - y);
                // A strict comparison keeps the earlier segment when two are equally near.
                if (distance < best)
                {
                    best = distance;
                    station = along + t;
                }
                along += length;
            }
            return station;
        }

        /// <summary>The report: a row a segment, a column a definition, then the total.</summary>
        static void WriteReport(string fileName, List<VolumeDefinition> definitions, List<SegmentVolumes> volumes)
        {
            using (var writer = new StreamWriter(fileName))
            {
                // Columns are separated by semicolons; the definition columns follow the order of
                // valid, matching the order Volumes were added per segment.
                writer.WriteLine(string.Join(";", new[] { "Segment", "Start", "End" }.Concat(definitions.Select(d => d.Name)).Concat(new[] { "Total" })));
                foreach (SegmentVolumes segment in volumes)
                {
                    // Segment numbers start at 1; numbers use the invariant culture with three
                    // decimals, so the report reads the same in every locale.
                    var cells = new List<string> { (segment.Index + 1).ToString(CultureInfo.InvariantCulture), Format(segment.Start), Format(segment.End) };
                    cells.AddRange(segment.Volumes.Select(v => v.Value.ToString("F3", CultureInfo.InvariantCulture)));
                    cells.Add(segment.TotalVolume.ToString("F3", CultureInfo.InvariantCulture));
                    writer.WriteLine(string.Join(";", cells));
                }
            }
        }

        static string Format(ValueType station)
        {
            // A null station gives an empty cell, as for a run without segments, where Start and
            // End are never set.
            return station == null ? "" : Convert.ToDouble(station).ToString("F3", CultureInfo.InvariantCulture);
        }
    }
}
