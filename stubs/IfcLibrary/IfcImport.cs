// Stand-in for the IFC import library: the managed wrappers 045 held as decompiled C++/CLI
// (Cyvovo.Novapoint.ImportExport.IFC.Import.cs: IfcImportOptionsWrapper, IfcFileInforWrapper, Importer) and the
// native IFC engine behind them (ImportFactory, the input shape options record), written from 043's callers.
// No IFC geometry engine runs here: a file's schema version and EPSG code are read from its text, its sites and
// alignments are not, and an import makes a feature (IFC catalogue 9004, Configuration/Default/FeatureCatalogs/IFC.xml)
// of each building element proxy, with its name and object type, and no shape.

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Cyvovo.Beldalio.ImportExport.IFC;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Tools;
using log4net;

namespace Cyvovo.Beldalio.ImportExport.IFC
{
    /// <summary>The native input shape options record: its first field the flag that the user's values are defined.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct IfcInputShapeOptions
    {
        public bool IsDefined;
        public double ElevationDelta;
        public long HeightReference;
        public long? HorizontalAccuracy;
        public long HorizontalMeasureMethod;
        public long Visibility;
        public long Medium;
        public long? Tolerance;
        public long? VerticalAccuracy;
        public long VerticalMeasureMethod;
    }

    /// <summary>The native calls on the input shape options record.</summary>
    public static unsafe class NativeMethods
    {
        public static void ResetShapeOptions(IfcInputShapeOptions* options)
        {
            *options = new IfcInputShapeOptions();
        }
    }
}

namespace Cyvovo.Novapoint.ImportExport.IFC
{
    /// <summary>The native input shape enumerations the read settings' values are cast to.</summary>
    public enum InputShapeHeightReference : long { }
    public enum HorizontalMeasureMethod : long { }
    public enum InputShapeVisibility : long { }
    public enum InputShapeMedium : long { }
    public enum VerticalMeasureMethod : long { }

    /// <summary>The import options handed to the native importer.</summary>
    public unsafe class IfcImportOptionsWrapper : IDisposable
    {
        private IfcInputShapeOptions* m_shape = (IfcInputShapeOptions*)Marshal.AllocHGlobal(sizeof(IfcInputShapeOptions));

        public IfcImportOptionsWrapper()
        {
            *m_shape = new IfcInputShapeOptions();
            InputShapeOptions = new IfcInputShapeOptionsWrapper(m_shape);
        }

        public IfcInputShapeOptionsWrapper InputShapeOptions { get; }

        public IfcGlobalCoordinateWrapper GlobalCoor { get; } = new IfcGlobalCoordinateWrapper();

        public List<AlignmentInfo> AlignmentInfoList { get; set; }

        public string FileName { get; set; } = "";

        public string BaseTaskFolderName { get; set; } = "";

        public string SelectedAlignmentTaskTemplate { get; set; } = "";

        public bool MakeAssociation { get; set; }

        public string Phase { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        /// <summary>The IFC schema (version) of the file the options are for.</summary>
        public string Schema { get; private set; } = "";

        public void SetSchema(string schema)
        {
            Schema = schema ?? "";
        }

        /// <summary>Clears the validity dates: from today, no end date.</summary>
        public void ResetDate()
        {
            StartDate = DateTime.Today;
            EndDate = DateTime.MaxValue;
        }

        public void Dispose()
        {
            if (m_shape != null)
            {
                Marshal.FreeHGlobal((IntPtr)m_shape);
                m_shape = null;
            }
        }
    }

    /// <summary>How an IFC file's coordinates are placed: its origin and an offset, or moved to a point.</summary>
    public class IfcGlobalCoordinateWrapper
    {
        public enum MovingMethodType
        {
            eOffset,
            eMoveTo
        }

        public MovingMethodType MovingMethod { get; set; }
        public double IfcOrgX { get; set; }
        public double IfcOrgY { get; set; }
        public double IfcOrgZ { get; set; }
        public double DeltaX { get; set; }
        public double DeltaY { get; set; }
        public double DeltaZ { get; set; }
        public double ToX { get; set; }
        public double ToY { get; set; }
        public double ToZ { get; set; }
        public double TrueNorth { get; set; }
    }

    /// <summary>What is known of an IFC file before its import.</summary>
    public class IfcFileInforWrapper : IDisposable
    {
        public string SchemaVer { get; set; } = "";
        public double X0 { get; set; }
        public double Y0 { get; set; }
        public double Z0 { get; set; }
        public double MinX { get; set; }
        public double MinY { get; set; }
        public double MinZ { get; set; }

        /// <summary>The file's sites: name and origin (x, y, z).</summary>
        public List<Tuple<string, double, double, double>> Sites { get; } = new List<Tuple<string, double, double, double>>();

        public List<AlignmentInfo> AlignmentInfoList { get; } = new List<AlignmentInfo>();

        public void Dispose()
        {
        }
    }

    /// <summary>An IFC importer of the native library.</summary>
    public abstract class Importer : IDisposable
    {
        public abstract bool OpenFile(string fileName, IfcImportOptionsWrapper options, IProgressItem progress);

        public abstract void Close();

        public abstract void Import(QuadriFeatureSet featureSet, ILog log, IProgressItem progress);

        public void Dispose()
        {
            Close();
        }
    }

    /// <summary>Makes the importers and reads a file's header.</summary>
    public static class ImportFactory
    {
        private static readonly Regex SchemaPattern = new Regex(@"FILE_SCHEMA\s*\(\s*\(\s*'([^']*)'", RegexOptions.IgnoreCase);
        private static readonly Regex EpsgPattern = new Regex(@"EPSG:(\d+)", RegexOptions.IgnoreCase);

        /// <summary>The file's schema (e.g. IFC4), and its projected CRS where it names an EPSG code (else -1).</summary>
        public static string GetFileVersionAndCrs(string file, ref int projectedId, ref int verticalId, ImporterType type)
        {
            string text = File.ReadAllText(file);
            Match epsg = EpsgPattern.Match(text);
            projectedId = epsg.Success ? int.Parse(epsg.Groups[1].Value) : -1;
            verticalId = -1;
            Match schema = SchemaPattern.Match(text);
            return schema.Success ? schema.Groups[1].Value : string.Empty;
        }

        public static IfcFileInforWrapper GetFileInfo(string file, ImporterType type)
        {
            int projected = -1, vertical = -1;
            return new IfcFileInforWrapper { SchemaVer = GetFileVersionAndCrs(file, ref projected, ref vertical, type) };
        }

        public static Importer Create(ImporterType type)
        {
            return new TextImporter();
        }

        /// <summary>Readies the native reader of the type: nothing to ready here.</summary>
        public static void CreateReader(ImporterType type, ILog log)
        {
            log.Debug("IFC reader " + type + " ready");
        }

        /// <summary>Reads the file's building element proxies (lines "#n=IFCBUILDINGELEMENTPROXY('guid',owner,'name',description,'object type',...").</summary>
        private class TextImporter : Importer
        {
            private static readonly Regex ProxyPattern = new Regex(@"^#\d+\s*=\s*IFCBUILDINGELEMENTPROXY\s*\(\s*'[^']*'\s*,\s*[^,]*,\s*'((?:[^']|'')*)'\s*,\s*(?:\$|'(?:[^']|'')*')\s*,\s*'((?:[^']|'')*)'", RegexOptions.IgnoreCase);
            private const int ProxyFeatureTypeId = 1;
            private const int ObjectTypeAttributeId = 101;
            private List<Match> m_proxies = new List<Match>();

            public override bool OpenFile(string fileName, IfcImportOptionsWrapper options, IProgressItem progress)
            {
                m_proxies = File.ReadAllLines(fileName).Select(line => ProxyPattern.Match(line.Trim())).Where(match => match.Success).ToList();
                return true;
            }

            public override void Close()
            {
                m_proxies = new List<Match>();
            }

            public override void Import(QuadriFeatureSet featureSet, ILog log, IProgressItem progress)
            {
                foreach (Match proxy in m_proxies)
                {
                    QuadriFeatureItem feature = featureSet.CreateNewFeature(ProxyFeatureTypeId);
                    feature.Name = proxy.Groups[1].Value.Replace("''", "'");
                    feature.Attributes.CreateNewAttribute(ObjectTypeAttributeId).SetValue(proxy.Groups[2].Value.Replace("''", "'"));
                }
                log.Info(string.Format("{0} IFC building element proxies read", m_proxies.Count));
            }
        }
    }
}
