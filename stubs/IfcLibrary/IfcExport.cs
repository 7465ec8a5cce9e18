// Stand-in for the native IFC exporter (IfcExporter, IfcExportOptions and the NativeModule calls on them) that 044's
// wrappers (IfcExportOptionsWrapper, IfcExporterWrapper) reach through pointers, written from those callers.
// No IFC geometry engine runs here: an export writes an IFC (STEP) file with the header the options give, the
// project, site and building, and each feature as a building element proxy with its name and object type (its ObjectType attribute, else its type's
// name), without shape.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Toolkits;
using log4net;

namespace Cyvovo.Novapoint.ImportExport.IFC
{
    /// <summary>The native export options record: the numbers of the options; their texts are kept by NativeModule.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct IfcExportOptions
    {
        public int EPSG_PrjCrsID;
        public int Vertical_EPSG_PrjCrsID;
        public int InsType;
        public double InsX, InsY, InsZ;
        public double TrueNorth;
        public double RotAtX, RotAtY;
        public double RefLocX, RefLocY, RefLocZ;
        public double MinX, MinY, MinZ, MaxX, MaxY, MaxZ;
    }

    /// <summary>The native exporter.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct IfcExporter
    {
        public int FeaturesWritten;
    }

    public static unsafe class NativeModule
    {
        private static readonly Dictionary<IntPtr, Dictionary<string, string>> s_texts = new Dictionary<IntPtr, Dictionary<string, string>>();

        public static IfcExportOptions* NewOptions()
        {
            var options = (IfcExportOptions*)Marshal.AllocHGlobal(sizeof(IfcExportOptions));
            *options = new IfcExportOptions();
            s_texts[(IntPtr)options] = new Dictionary<string, string> { { "SchemaVersion", "IFC2X3" } };
            return options;
        }

        public static void DeleteOptions(IfcExportOptions* options, uint flags)
        {
            s_texts.Remove((IntPtr)options);
            Marshal.FreeHGlobal((IntPtr)options);
        }

        /// <summary>An option's text (schema version, header and address fields); empty when never set.</summary>
        public static string GetText(IfcExportOptions* options, string name)
        {
            string value;
            return s_texts[(IntPtr)options].TryGetValue(name, out value) ? value : string.Empty;
        }

        public static void SetText(IfcExportOptions* options, string name, string value)
        {
            s_texts[(IntPtr)options][name] = value ?? string.Empty;
        }

        public static string GetProjectName(IfcExportOptions* options)
        {
            return GetText(options, "ProjectName");
        }

        public static IfcExporter* NewExporter()
        {
            var exporter = (IfcExporter*)Marshal.AllocHGlobal(sizeof(IfcExporter));
            *exporter = new IfcExporter();
            return exporter;
        }

        public static void DeleteExporter(IfcExporter* exporter, uint flags)
        {
            Marshal.FreeHGlobal((IntPtr)exporter);
        }

        /// <summary>Writes the features to the IFC file: the header of the options, then an entity a feature.</summary>
        public static void Export(IfcExporter* exporter, QuadriFeatureSet features, string fileName, IfcExportOptions* options, ILog log, IProgressItem progress)
        {
            Func<string, string> text = name => "'" + GetText(options, name).Replace("'", "''") + "'";
            var c = CultureInfo.InvariantCulture;
            using (var writer = new StreamWriter(fileName))
            {
                writer.WriteLine("ISO-10303-21;");
                writer.WriteLine("HEADER;");
                writer.WriteLine("FILE_DESCRIPTION(({0}),'2;1');", text("Desc"));
                writer.WriteLine("FILE_NAME('{0}','{1}',({2}),({3}),{4},{5},{6});", Path.GetFileName(fileName).Replace("'", "''"),
                    DateTime.Now.ToString("s", c), text("AuthorName"), text("OrganizationName"), text("PreprocessorVersion"), text("OriginatingSystem"), text("AuthorizationName"));
                writer.WriteLine("FILE_SCHEMA(({0}));", text("SchemaVersion"));
                writer.WriteLine("ENDSEC;");
                writer.WriteLine("DATA;");
                writer.WriteLine("#1=IFCPROJECT('{0}',$,{1},$,$,$,$,$,$);", Guid.NewGuid().ToString("N"), text("ProjectName"));
                writer.WriteLine(string.Format(c, "#2=IFCCARTESIANPOINT(({0},{1},{2}));", options->InsX, options->InsY, options->InsZ));
                writer.WriteLine("#3=IFCPOSTALADDRESS(.{0}.,{1},$,{2},({3}),{4},{5},{6},{7},{8});", GetText(options, "AddressType").ToUpperInvariant(), text("InternalLocaltion"),
                    text("Desc"), text("Address"), text("PostalBox"), text("Town"), text("Region"), text("PostalCode"), text("Country"));
                writer.WriteLine("#4=IFCSITE('{0}',$,{1},$,$,$,$,$,.ELEMENT.,$,$,$,$,#3);", Guid.NewGuid().ToString("N"), text("SiteName"));
                writer.WriteLine("#5=IFCBUILDING('{0}',$,{1},$,$,$,$,$,.ELEMENT.,$,$,#3);", Guid.NewGuid().ToString("N"), text("BuildingName"));
                int id = 6;
                foreach (QuadriFeatureItem feature in ImportFileTaskAndFeatureToolkit.FeatureSetToList(features))
                {
                    QuadriAttributeType objectType = Enumerable.Range(0, feature.FeatureType.AttributeTypes.Count)
                        .Select(i => feature.FeatureType.AttributeTypes[i]).FirstOrDefault(a => a.Name == "ObjectType");
                    QuadriBaseAttribute attribute = null;
                    string type = objectType != null && feature.Attributes.TryGetAttribute(objectType.Id, out attribute) && attribute.HasValue
                        ? Convert.ToString(attribute.GetValue(), c) : feature.FeatureType.Name;
                    writer.WriteLine("#{0}=IFCBUILDINGELEMENTPROXY('{1}',$,'{2}',$,'{3}',$,$,$,$);", id++, Guid.NewGuid().ToString("N"),
                        (feature.Name ?? string.Empty).Replace("'", "''"), type.Replace("'", "''"));
                }
                writer.WriteLine("ENDSEC;");
                writer.WriteLine("END-ISO-10303-21;");
                exporter->FeaturesWritten = id - 6;
            }
            log.Info(string.Format("{0} features written to {1}", exporter->FeaturesWritten, fileName));
        }
    }
}
