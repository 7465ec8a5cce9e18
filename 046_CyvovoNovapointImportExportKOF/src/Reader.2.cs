using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using log4net;
using Cyvovo.Core.IO;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.ImportExport.KOF.Properties;

namespace Cyvovo.Novapoint.ImportExport.KOF
{
    /// <summary>
    /// Reads a KOF coordinate file into a model of the KOF feature catalogue: each coordinate record (05) outside a
    /// line a point, the coordinate records between a line start (09_91) and a line end (09_99, or 09_96 closing it)
    /// a line, named and coded as its first point. KOF gives north (X) before east (Y); the model takes east as x.
    /// Records starting with '-' are field headings and are skipped. A group record (08) puts what follows, up to the
    /// next group record, into its group (100, 101 or 111), which gets its group task.
    /// </summary>
    public partial class Reader
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>The feature types of the KOF feature catalogue the records are read as.</summary>
        public const string PointTypeName = "Point";
        public const string LineTypeName = "Line";
        public const string CodeAttributeName = "Code";

        /// <summary>The text encoding of KOF files.</summary>
        public static readonly Encoding FileEncoding = Encoding.GetEncoding("iso-8859-1");

        /// <summary>The ids of the features read in each group, by feature type id.</summary>
        private readonly Dictionary<int, Dictionary<int, List<int>>> m_GroupFeatures = new Dictionary<int, Dictionary<int, List<int>>>();

        /// <summary>
        /// Reads the file of the options into the model; returns the features read, or null when the model is not a
        /// model of the KOF feature catalogue.
        /// </summary>
        public unsafe IObjectSet Read(ImExFormatAdapterOptionsBase options, ObjectModel model)
        {
            var quadriModel = model as QuadriModel;
            if (quadriModel == null)
            {
                return null;
            }
            QuadriFeatureTypeItem pointType = FindFeatureType(quadriModel, PointTypeName);
            QuadriFeatureTypeItem lineType = FindFeatureType(quadriModel, LineTypeName);
            if (pointType == null || lineType == null)
            {
                m_Log.ErrorFormat("The model has no feature types {0} and {1} to read {2} into", PointTypeName, LineTypeName, options.FileInfo.FullName);
                return null;
            }

            QuadriFeatureSet features = quadriModel.Project.GetEmptyFeatureSet();
            var kof = new KofImportImpl();
            m_GroupFeatures.Clear();
            int group = 0;
            List<Point3D> linePoints = null;
            string lineName = null, lineCode = null;

            foreach (string line in File.ReadAllLines(options.FileInfo.FullName, FileEncoding))
            {
                if (line.Length < 3 || line[0] == '-')
                {
                    continue;
                }
                string record = line.Substring(1, 2);
                if (record == "08")
                {
                    int.TryParse(line.Substring(3).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out group);
                    kof.HandleGroup100 |= group == 100;
                    kof.HandleGroup101 |= group == 101;
                    kof.HandleGroup111 |= group == 111;
                }
                else if (record == "09" && line.Length >= 6)
                {
                    string lineCodeRecord = line.Substring(4, 2);
                    if (lineCodeRecord == "91")
                    {
                        AddLine(features, lineType, linePoints, lineName, lineCode, group);
                        linePoints = new List<Point3D>();
                        lineName = lineCode = null;
                    }
                    else if (lineCodeRecord == "99" || lineCodeRecord == "96")
                    {
                        if (lineCodeRecord == "96" && linePoints != null && linePoints.Count > 0)
                        {
                            linePoints.Add(linePoints[0]);
                        }
                        AddLine(features, lineType, linePoints, lineName, lineCode, group);
                        linePoints = null;
                    }
                }
                else if (record == "05")
                {
                    string name, code;
                    Point3D point;
                    if (!ParseCoordinate(line, out name, out code, out point))
                    {
                        m_Log.WarnFormat("Coordinate record not read: {0}", line);
                        continue;
                    }
                    if (linePoints != null)
                    {
                        if (linePoints.Count == 0)
                        {
                            lineName = name;
                            lineCode = code;
                        }
                        linePoints.Add(point);
                    }
                    else
                    {
                        QuadriFeatureItem feature = CreateFeature(features, pointType, name, code, group);
                        new ApplyPointGeometryCommand(feature, pointType.SpatialAttributeTypes[0], point).Execute();
                    }
                }
            }
            AddLine(features, lineType, linePoints, lineName, lineCode, group);

            GenerateTaskAsSpecifiedInFile(quadriModel, &kof);
            return features;
        }

        /// <summary>
        /// A coordinate record: point name (columns 5-14), code (16-23), then north, east and height (the height may
        /// be left out: 0).
        /// </summary>
        private static bool ParseCoordinate(string line, out string name, out string code, out Point3D point)
        {
            name = Columns(line, 4, 10);
            code = Columns(line, 15, 8);
            point = new Point3D();
            string[] values = line.Length > 23 ? line.Substring(23).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
            double north, east, height = 0;
            if (values.Length < 2 ||
                !double.TryParse(values[0], NumberStyles.Float, CultureInfo.InvariantCulture, out north) ||
                !double.TryParse(values[1], NumberStyles.Float, CultureInfo.InvariantCulture, out east) ||
                (values.Length > 2 && !double.TryParse(values[2], NumberStyles.Float, CultureInfo.InvariantCulture, out height)))
            {
                return false;
            }
            point = new Point3D(east, north, height);
            return true;
        }

        private static string Columns(string line, int start, int length)
        {
            if (line.Length <= start)
            {
                return string.Empty;
            }
            return line.Substring(start, Math.Min(length, line.Length - start)).Trim();
        }

        private void AddLine(QuadriFeatureSet features, QuadriFeatureTypeItem lineType, List<Point3D> points, string name, string code, int group)
        {
            if (points == null || points.Count < 2)
            {
                return;
            }
            QuadriFeatureItem feature = CreateFeature(features, lineType, name, code, group);
            new ApplyLineGeometryCommand(feature, lineType.SpatialAttributeTypes[0], new LineString3D(points)).Execute();
        }

        private QuadriFeatureItem CreateFeature(QuadriFeatureSet features, QuadriFeatureTypeItem featureType, string name, string code, int group)
        {
            QuadriFeatureItem feature = features.CreateNewFeature(featureType.FeatureTypeId);
            feature.Name = name;
            QuadriAttributeType codeType = FindAttributeType(featureType, CodeAttributeName);
            if (codeType != null && !string.IsNullOrEmpty(code))
            {
                feature.Attributes.CreateNewAttribute(codeType.Id).SetValue(code);
            }
            if (group == 100 || group == 101 || group == 111)
            {
                Dictionary<int, List<int>> groupFeatures;
                if (!m_GroupFeatures.TryGetValue(group, out groupFeatures))
                {
                    groupFeatures = new Dictionary<int, List<int>>();
                    m_GroupFeatures[group] = groupFeatures;
                }
                AddFeatureId(featureType.FeatureTypeId, feature.FeatureId, groupFeatures);
            }
            return feature;
        }

        /// <summary>The feature type of the model of that name, or null.</summary>
        public static QuadriFeatureTypeItem FindFeatureType(QuadriModel model, string name)
        {
            QuadriFeatureTypeSet types = model.Project.GetCompleteFeatureTypeSet();
            for (int i = 0; i < types.Count; i++)
            {
                QuadriFeatureTypeItem type = types.GetItem(i);
                if (type.Name == name)
                {
                    return type;
                }
            }
            return null;
        }

        /// <summary>The attribute type of the feature type of that name, or null.</summary>
        public static QuadriAttributeType FindAttributeType(QuadriFeatureTypeItem featureType, string name)
        {
            QuadriAttributeTypeSet types = featureType.AttributeTypes;
            for (int i = 0; i < types.Count; i++)
            {
                if (types[i].Name == name)
                {
                    return types[i];
                }
            }
            return null;
        }

        private static unsafe KofImportImpl* Block08(KofImportImpl* kofImport)
        {
            return kofImport;
        }

        private static unsafe bool Block08HandleGroup100(KofImportImpl* blk)
        {
            return blk->HandleGroup100;
        }

        private static unsafe bool Block08HandleGroup101(KofImportImpl* blk)
        {
            return blk->HandleGroup101;
        }

        private static unsafe bool Block08HandleGroup111(KofImportImpl* blk)
        {
            return blk->HandleGroup111;
        }

        private unsafe void CreateGroup100FolderAndFeatures(ITaskFolder groupFolder, KofImportImpl* blk, GroupTaskSerializer gt)
        {
            CreateGroupTask(groupFolder, 100, gt);
        }

        private unsafe void CreateGroup101FolderAndFeatures(ITaskFolder groupFolder, KofImportImpl* blk, GroupTaskSerializer gt)
        {
            CreateGroupTask(groupFolder, 101, gt);
        }

        private unsafe void CreateGroup111FolderAndFeatures(ITaskFolder groupFolder, KofImportImpl* blk, GroupTaskSerializer gt)
        {
            CreateGroupTask(groupFolder, 111, gt);
        }

        /// <summary>
        /// The group's task (named after the group) in the folder of the groups, its new execution selecting the
        /// features read in the group.
        /// </summary>
        private void CreateGroupTask(ITaskFolder groupFolder, int group, GroupTaskSerializer gt)
        {
            Dictionary<int, List<int>> groupFeatures;
            if (!m_GroupFeatures.TryGetValue(group, out groupFeatures))
            {
                groupFeatures = new Dictionary<int, List<int>>();
            }
            string name = string.Format(Resources.GroupTaskName, group);
            QuadriTaskDefinition task = groupFolder.FindSubTaskType(name) as QuadriTaskDefinition ?? groupFolder.CreateTaskDefinition(gt.Definition, name);
            SetGroupTaskToFeature(groupFeatures, task, gt);
        }
    }
}
