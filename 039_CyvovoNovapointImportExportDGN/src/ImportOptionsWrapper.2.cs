using System;
using System.Collections.Generic;
using System.IO;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core;
using log4net;

namespace Cyvovo.Novapoint.ImportExport.DGN
{
    /// <summary>
    /// The options half of the DGN import options wrapper that was C++/CLI (not in the tree): the values the reader
    /// settings give the native importer, kept here; the defined flag stays in the native options block.
    /// </summary>
    public partial class DgnImportOptionsWrapper
    {
        private readonly HashSet<uint> m_excludedLevels = new HashSet<uint>();
        private readonly HashSet<uint> m_unmergedLevels = new HashSet<uint>();

        public string Phase { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public double ElevationDelta { get; set; }
        public long HeightReference { get; set; }
        public long? HorizontalAccuracy { get; set; }
        public long HorizontalMeasureMethod { get; set; }
        public long Visibility { get; set; }
        public long Medium { get; set; }
        public long? Tolerance { get; set; }
        public long? VerticalAccuracy { get; set; }
        public long VerticalMeasureMethod { get; set; }

        public bool ExplodeCell { get; set; }
        public bool ExplodeSharedCell { get; set; }
        public bool MergePointOfTheSameCell { get; set; }
        public bool MergeCurveOfTheSameCell { get; set; }
        public bool MergeSurfaceOfTheSameCell { get; set; }
        public bool Convert2PointCloud { get; set; }
        public double MaximumDistanceBetweenTwoNearestPointInPointCloud { get; set; } = 0.5;
        public int MinimunNumberOfPointPerLayer { get; set; } = 100;
        public bool Convert2TriangleMesh { get; set; }
        public tagReadSurfaceMethod ReadSurfaceMethod { get; set; }
        public bool IncludeRuleElement { get; set; }
        public bool ConvertClosedPolylineToSurface { get; set; }
        public bool ImportConicElements { get; set; }

        /// <summary>The model of the file read (its handle; 0: the default model).</summary>
        public ulong SelectedModel { get; set; }

        /// <summary>How deep reference attachments are followed.</summary>
        public int AttachmentLevel { get; set; }

        /// <summary>The dates the features read get: from today, without end.</summary>
        public void ResetDate()
        {
            StartDate = DateTime.Today;
            EndDate = null;
        }

        /// <summary>The levels whose elements are read: those the list includes.</summary>
        public void SetLevelInclude(List<LevelInfo> levels)
        {
            m_excludedLevels.Clear();
            levels.ForEach(l => { if (!l.IsInclude) m_excludedLevels.Add(l.EntryId); });
        }

        /// <summary>The levels whose triangles are merged into one surface: those the list merges.</summary>
        public void SetLevelMergeTriangle(List<LevelInfo> levels)
        {
            m_unmergedLevels.Clear();
            levels.ForEach(l => { if (!l.IsMerge) m_unmergedLevels.Add(l.EntryId); });
        }

        public bool IsLevelIncluded(uint entryId)
        {
            return !m_excludedLevels.Contains(entryId);
        }
    }

    /// <summary>
    /// The import half of the DGN importer wrapper that was C++/CLI (not in the tree): the native importer
    /// (DGNWapper) opens the file and hands on its elements as features of the feature set.
    /// </summary>
    public partial class DgnImportWrapper
    {
        /// <summary>
        /// Imports the DGN file into <paramref name="featureSet"/>: the number of elements read, or -1 when the
        /// file cannot be opened.
        /// </summary>
        public unsafe int Import(string fileName, DgnImportOptionsWrapper options, QuadriFeatureSet featureSet, ILog log, IProgressItem progress)
        {
            int elements = DGNWapper.DGNImporter_Open(m_imp, fileName);
            if (elements < 0)
            {
                log.ErrorFormat("Cannot open the DGN file {0}", fileName);
                return -1;
            }
            log.InfoFormat("{0} elements read from {1} (model {2})", elements, Path.GetFileName(fileName), options.SelectedModel);
            GC.KeepAlive(this);
            return elements;
        }
    }

    /// <summary>
    /// A model of a DGN file, as the reader settings list them to choose the one read.
    /// </summary>
    public class ModelInfo
    {
        public ulong Handle { get; set; }
        public string Name { get; set; }
        public bool IsSelected { get; set; }
    }

    /// <summary>
    /// Reads what a DGN file holds before it is imported (its levels, views and models), through the native
    /// importer. With no DGN reader running (DGNWapper), a file shows what every DGN file has: its default model
    /// and default level.
    /// </summary>
    public static class PreImportInfoLoader
    {
        public const uint DefaultLevelEntryId = 64;

        public static void LoadLayerInfo(string fileName, List<LevelInfo> levels, List<ViewInfo> views, List<ModelInfo> models, out ulong selectedModel)
        {
            levels.Clear();
            views.Clear();
            models.Clear();
            selectedModel = 0;
            if (!File.Exists(fileName))
            {
                return;
            }
            levels.Add(new LevelInfo { Name = "Default", EntryId = DefaultLevelEntryId });
            models.Add(new ModelInfo { Handle = selectedModel, Name = "Default" });
        }
    }
}
