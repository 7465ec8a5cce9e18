/*
 * Turns alignment features of a Quadri model into chainage ranges, 2D geometry and alignment task
 * definitions. The lookup methods go from a ref link or task definition to the model's features
 * and pick the first one whose type id matches one of three known alignment types. The chainage
 * method reads the design curve's horizontal and vertical segment sets and rounds them to
 * DefaultDecimals, inward. CreatePolyline2D converts each horizontal curve into Polyline2D
 * elements. The CreateAlignmentTasks overloads find or create a folder chain in the task tree,
 * then make one task definition and execution per alignment through the private
 * CreateAlignmentTask methods. Each execution gets template properties, a result query and, when
 * there is exactly one connected net element, a net element query.
 */
using log4net;
using System;
using System.Collections.Generic;
using Cyvovo.Core.Math;
using Cyvovo.Core.Templates;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Tasks;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Stateless helper: every member is static, and the only shared state is the static type ids
    /// and the decimal count below.
    /// </summary>
    public class AlignmentHelper
    {
        /// <summary>
        /// Feature type id that GetDesignCurveOrRoadCenterLineFeature accepts, together with
        /// RoadCentreLineTypeId and AlignmentTypeId.
        /// </summary>
        private static int DesignCurveTypeId = 1000194;
        private static int RoadCentreLineTypeId = 1310035;
        public static int AlignmentTypeId = 1002001;
        /// <summary>
        /// Number of decimals used by the one-argument Floor and Raise, and so by both chainage
        /// bounds.
        /// </summary>
        public static int DefaultDecimals = 4;
        /// <summary>
        /// Input record for the list-based CreateAlignmentTasks overloads: Info supplies the task
        /// name, and FeatureId picks the alignment feature. FeatureTypeId is overwritten from the
        /// model before use. OtherFeatures are extra feature ids added to the task's result query.
        /// </summary>
        public class AlignmentTaskInfo
        {
            public AlignmentInfo Info { get; set; }
            public int FeatureId { get; set; }
            public int FeatureTypeId { get; set; }
            public List<int> OtherFeatures { get; set; }
        }
        /// <summary>
        /// Walks the ref link's features in set order and returns the first task definition tagged
        /// "AlignmentDesign" found among any feature's task definitions. Returns null when refLink
        /// is null or no feature has such a task.
        /// </summary>
        public static QuadriTaskDefinition GetAlingmentTask(QuadriRefLink refLink)
        {
            if (refLink == null)
            {
                return null;
            }
            QuadriModel model = refLink.Model;
            QuadriFeatureSet fs = refLink.GetAllFeatures();
            for (int i = 0; i < fs.Count; i++)
            {
                QuadriFeatureItem fi = fs.GetItem(i);
                List<QuadriTaskDefinition> tdList = model.TaskTree.GetTaskDefinitions(fi.FeatureId);
                // A feature with no task definitions gives null here and is skipped.
                if (tdList != null)
                {
                    foreach (QuadriTaskDefinition t in tdList)
                    {
                        if (t.TaskTypeTag == "AlignmentDesign")
                        {
                            return t;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Checks the model and task id, then looks up the alignment feature for that task. Both
        /// outputs are set to NaN first, so the caller sees NaN on every path through this
        /// overload. Returns false for a null model or a zero id, otherwise true.
        /// </summary>
        public static bool GetStartAndEndChainage(ref double startChainage, ref double endChainage, QuadriModel qm, int alignmentTaskId)
        {
            startChainage = Double.NaN;
            endChainage = Double.NaN;

            try
            {
                if (qm == null)
                {
                    return false;
                }

                if (alignmentTaskId == 0)
                {
                    return false;
                }

                QuadriFeatureItem fi = GetDesignCurveOrRoadCenterLineFeature(qm, alignmentTaskId);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return true;
        }
        /// <summary>
        /// Takes the chainage range from the first spatial attribute, which must be a design curve.
        /// Example: horizontal 0 to 1000 and vertical 10 to 990.00005 give start max(0, 10) = 10
        /// and end min(1000, 990.0000) = 990.
        /// </summary>
        public static bool GetStartAndEndChainage(QuadriFeatureItem featureItem, ref double startChainage, ref double endChainage)
        {
            try
            {
                if (featureItem == null)
                {
                    return false;
                }
                QuadriSpatialAttributeSet sas = featureItem.SpatialAttributes;
                if (sas == null)
                {
                    return false;
                }
                QuadriDesignCurve3DAttribute da = sas.GetAttributeAt(0) as QuadriDesignCurve3DAttribute;
                if (da == null)
                {
                    return false;
                }
                // Defaults only matter when a segment set is missing; the flags below decide which
                // bounds are used.
                double designChainageStart = 0;
                double designChainageEnd = 0;
                bool javaDoneDesign = false;
                QuadriDesignCurveSegmentSet seg1 = da.DesignCurve.HorizontalSegments;
                if (seg1 != null && seg1.Count > 0)
                {
                    // Start is rounded up and end rounded down, so the range never grows: 12.34561
                    // becomes 12.3457 and 250.99999 becomes 250.9999.
                    designChainageStart = Raise(seg1.GetStartMeasureAt(0));
                    designChainageEnd = Floor(seg1.GetEndMeasureAt(seg1.Count - 1));
                    javaDoneDesign = true;
                }

                double verticalChainageStart = 0;
                double verticalChainageEnd = 0;
                bool javaDoneVertical = false;

                QuadriDesignCurveSegmentSet seg2 = da.DesignCurve.VerticalSegments;
                if (seg2 != null && seg2.Count > 0)
                {
                    verticalChainageStart = Raise(seg2.GetStartMeasureAt(0));
                    verticalChainageEnd = Floor(seg2.GetEndMeasureAt(seg2.Count - 1));
                    javaDoneVertical = true;
                }

                if (javaDoneDesign && javaDoneVertical)
                {
                    startChainage = Math.Max(designChainageStart, verticalChainageStart);
                    endChainage = Math.Min(designChainageEnd, verticalChainageEnd);
                }
                else if (javaDoneDesign)
                {
                    startChainage = designChainageStart;
                    endChainage = designChainageEnd;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return true;
        }
        /// <summary>
        /// Resolves the feature through the model of the task, passing the task's TaskTypeID as the
        /// id to select on.
        /// </summary>
        public static QuadriFeatureItem GetDesignCurveOrRoadCenterLineFeature(QuadriTaskDefinition alignmentTask)
        {
            if (alignmentTask == null)
            {
                return null;
            }
            return GetDesignCurveOrRoadCenterLineFeature(alignmentTask.Model, alignmentTask.TaskTypeID);
        }
        /// <summary>
        /// Builds an in-memory selection of all features in the model restricted to the given task
        /// definition id, then picks the alignment feature from the result. Returns null for a null
        /// model or a zero id.
        /// </summary>
        public static QuadriFeatureItem GetDesignCurveOrRoadCenterLineFeature(QuadriModel qm, int alignmentTaskId)
        {
            if (qm == null || alignmentTaskId == 0)
            {
                return null;
            }
            QuadriSelection taskDefSelection = new QuadriSelection(qm.ModelId);
            taskDefSelection.FeatureQuery.SelectAll = true;
            taskDefSelection.ChoosenTaskDefinitionIds.Add(alignmentTaskId);

            // The "as" cast yields null if the query returns something other than a feature set;
            // the next overload then returns null.
            QuadriFeatureSet taskDefFeatures = qm.RunQueryInMemory(taskDefSelection) as QuadriFeatureSet;
            return GetDesignCurveOrRoadCenterLineFeature(taskDefFeatures);
        }
        /// <summary>
        /// Returns the first item, in index order, whose type id is one of the three alignment type
        /// ids. Returns null for a null set or when none matches.
        /// </summary>
        public static QuadriFeatureItem GetDesignCurveOrRoadCenterLineFeature(QuadriFeatureSet featureSet)
        {
            if (featureSet == null)
            {
                return null;
            }

            List<int> featureIdList = featureSet.GetFeaturesIdList();
            // The id list only supplies the count; items are read by index from the set itself.
            for (int i = 0; i < featureIdList.Count; i++)
            {
                int typeId = featureSet.GetItemFromIndex(i).FeatureTypeId;
                if (typeId == DesignCurveTypeId || typeId == RoadCentreLineTypeId || typeId == AlignmentTypeId)
                {
                    return featureSet.GetItemFromIndex(i);
                }
            }
            return null;
        }
        /// <summary>
        /// Takes the first point from the start of element 0 and the last point from the end of the
        /// last element, reading both as Line2D. Returns false, leaving both refs untouched, for a
        /// null or empty polyline.
        /// </summary>
        public static bool GetFirstAndLastPoints(ref Point2D firstPoint, ref Point2D lastPoint, Polyline2D polyline)
        {
            if (polyline == null)
            {
                return false;
            }
            int n = polyline.Count;
            if (n == 0)
            {
                return false;
            }
            IPolyline2DElement startEle = polyline.GetElementAtIndex(0);
            IPolyline2DElement endEle = polyline.GetElementAtIndex(n - 1);
            Line2D line2DStart = startEle as Line2D;
Line2D line2DEnd = endEle as Line2D;
            firstPoint = line2DStart.Start;
            lastPoint = line2DEnd.End;
            return true;
        }
        /// <summary>
        /// Fills a new list with points and tangents sampled every step between the two chainages,
        /// as computed by Polyline2D.MakePointsAndTangents.
        /// </summary>
        public static List<Polyline2D.PolylinePoint> GetPolylinePoints(
            Polyline2D polyline, double startChainage, double endChainage, double step)
        {
            List<Polyline2D.PolylinePoint> polylinePoints = new List<Polyline2D.PolylinePoint>();
            polyline.MakePointsAndTangents(startChainage, endChainage, polylinePoints, step, 0.0001);
            return polylinePoints;
        }
        /// <summary>
        /// Returns null when the feature, its spatial attributes or the first attribute as a design
        /// curve is missing, or when there are no horizontal segments. Otherwise the horizontal
        /// segments become a polyline.
        /// </summary>
        public static Polyline2D CreatePolyline2D(QuadriFeatureItem alignmentFeature)
        {
            if (alignmentFeature == null)
            {
                return null;
            }
            QuadriSpatialAttributeSet spatialAttributes = alignmentFeature.SpatialAttributes;
            if (spatialAttributes == null)
            {
                return null;
            }
            QuadriDesignCurve3DAttribute designCurve3DAttribute = spatialAttributes.GetAttributeAt(0) as QuadriDesignCurve3DAttribute;
            if (designCurve3DAttribute == null)
            {
                return null;
            }
            QuadriDesignCurveSegmentSet horizontalSet = designCurve3DAttribute.DesignCurve.HorizontalSegments;
            if (horizontalSet != null && horizontalSet.Count > 0)
            {
                return CreatePolyline2D(horizontalSet);
            }
            return null;
        }
        /// <summary>
        /// Appends elements in segment order, then curve order, so the polyline follows the
        /// alignment direction. Expects a non-null set. Curve types not matched below are skipped
        /// without any element being added.
        /// </summary>
        public static Polyline2D CreatePolyline2D(QuadriDesignCurveSegmentSet horizontalSet)
        {
            Polyline2D polyline2D = new Polyline2D();
            for (int i = 0; i < horizontalSet.Count; i++)
            {
                QuadriCurveSet curveSet = horizontalSet.GetCurveSetAt(i);
                for (int j = 0; j < curveSet.Count; j++)
                {
                    QuadriCurve currentCurve = curveSet.GetCurveAt(j);
                    if (currentCurve.CurveType == QuadriCurveSegmentType.QUADRI_CURVE_SEGMENT_TYPE_LINE
                        || currentCurve.CurveType == QuadriCurveSegmentType.QUADRI_CURVE_SEGMENT_TYPE_POLYLINE)
                    {
                        LineString2D lineString2DCurve = currentCurve.GetLineString2D();
                        AddLinesToPolyline(polyline2D, lineString2DCurve);
                    }
                    else if (currentCurve.CurveType == QuadriCurveSegmentType.QUADRI_CURVE_SEGMENT_TYPE_ARC
                        || currentCurve.CurveType == QuadriCurveSegmentType.QUADRI_CURVE_SEGMENT_TYPE_ARCSET)
                    {
                        QuadriArcSet arcSet = currentCurve.GetArcSet();
                        for (int k = 0; k < arcSet.Count; k++)
                        {
                            Arc2D arc = arcSet.GetArcAt(k);
                            polyline2D.AppendElement(arc);
                        }
                    }
                    else if (currentCurve.CurveType == QuadriCurveSegmentType.QUADRI_CURVE_SEGMENT_TYPE_CLOTHOID)
                    {
                        Clothoid clothoid = currentCurve.GetClothoid();
                        polyline2D.AppendElement(clothoid);
                    }
                    else if (currentCurve.CurveType == QuadriCurveSegmentType.QUADRI_CURVE_SEGMENT_TYPE_PARABOLA)
                    {
                        Parabola parabola = currentCurve.GetParabola();
                        polyline2D.AppendElement(parabola);
                    }
                    else if (currentCurve.CurveType == QuadriCurveSegmentType.QUADRI_CURVE_SEGMENT_TYPE_CIRCLE)
                    {
                        Circle2D circle = currentCurve.GetCircle();
                        LineString2D lineString = circle.MakeLineString(0.1);
                        AddLinesToPolyline(polyline2D, lineString);
                    }
                }
            }
            return polyline2D;
        }

        /// <summary>
        /// A line string of n points adds n - 1 lines, for example 4 points give 3 lines. One or
        /// zero points add nothing.
        /// </summary>
        private static void AddLinesToPolyline(Polyline2D polyline, LineString2D lineString)
        {
            for (int i = 1; i < lineString.Count; ++i)
            {
                Cyvovo.Core.Math.Line2D line = new Cyvovo.Core.Math.Line2D(lineString[i - 1], lineString[i]);
                polyline.AppendElement(line);
            }
        }

        public static double Floor(double d)
        {
            return Floor(d, DefaultDecimals);
        }

        public static double Raise(double d)
        {
            return Raise(d, AlignmentHelper.DefaultDecimals);
        }

        /// <summary>
        /// Truncates toward negative infinity at the given decimal place: Floor(-1.23456, 4) gives
        /// -12345.6 floored to -12346, divided by 10000, which is -1.2346.
        /// </summary>
        public static double Floor(double d, int decimals)
        {
            return Math.Floor(d * Math.Pow(10, decimals)) / Math.Pow(10, decimals);
        }

        /// <summary>
        /// Rounds up at the given decimal place: Raise(1.00001, 4) gives 10000.1 ceiled to 10001,
        /// divided by 10000, which is 1.0001.
        /// </summary>
        public static double Raise(double d, int decimals)
        {
            return Math.Ceiling(d * Math.Pow(10, decimals)) / Math.Pow(10, decimals);
        }

        /// <summary>
        /// Overload without a result query; the query is then built from the single feature id and
        /// type.
        /// </summary>
        private static void CreateAlignmentTask(ITaskFolder folder, AlignmentInfo alignment, long featureId, long featureTypeId, QuadriNetElementSet netElements, AlignmentTaskSerializer serializer, Guid guid)
        {
            CreateAlignmentTask(folder, alignment, featureId, featureTypeId, null, netElements, serializer, guid);
        }

        private static void CreateAlignmentTask(ITaskFolder folder, AlignmentInfo alignment, long featureId, long featureTypeId, QuadriFeatureQuery featureQuery, QuadriNetElementSet netElements, AlignmentTaskSerializer serializer, Guid guid)
        {
            CreateAlignmentTask(folder, alignment, featureId, featureTypeId, featureQuery, netElements, serializer, guid, null);
        }
        /// <summary>
        /// Creates one task definition named "Group/Alignment" in the folder, for example
        /// "Roads/A1", or just "A1" when the group is empty. It adds a new execution named and
        /// timed by the current clock. A non-empty guid replaces the definition's GUID. Template
        /// properties are copied in before the serializer initializes the execution.
        /// </summary>
        private static void CreateAlignmentTask(ITaskFolder folder, AlignmentInfo alignment, long featureId, long featureTypeId, QuadriFeatureQuery featureQuery, QuadriNetElementSet netElements, AlignmentTaskSerializer serializer, Guid guid, String taskTemplate)
        {
            string name = alignment.GroupName;
            // A null group name is turned into an empty string so that the Length check below
            // cannot fail.
            if (String.IsNullOrEmpty(name))
            {
                name = String.Empty;
            }
            if (name.Length != 0)
            {
                name += "/";
            }
            name += alignment.AlignmentName;
            QuadriTaskDefinition td = folder.CreateTaskDefinition(serializer.Definition, name);
            td.Date = System.DateTime.Today;
            QuadriTaskExecution exec = td.CreateNewExecution(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            exec.Time = System.DateTime.Now;
            if (guid != Guid.Empty)
            {
                td.GUID = guid;
            }
            GenericTaskCreator genericTaskCreator = new GenericTaskCreator(serializer.Tag);
            TaskTemplateHelper templateHelper = new TaskTemplateHelper(genericTaskCreator, genericTaskCreator.DummyShowWizard);
            Template template = null;
            // Template names match case-insensitively, and the first match across all categories
            // wins. An unknown name is logged and the default template is used instead.
            if (!string.IsNullOrEmpty(taskTemplate))
            {
                List<TemplateCategory> categories = templateHelper.TemplateManager.TemplateCategories;
                foreach (TemplateCategory category in categories)
                {
                    foreach (Template t in category.Templates)
                    {
                        if (taskTemplate.Equals(t.Name, StringComparison.OrdinalIgnoreCase))
                        {
                            template = t;
                            break;
                        }
                    }
                    if (template != null)
                    {
                        break;
                    }
                }

                if (template == null)
                {
                    LogManager.GetLogger(typeof(TaskTemplateHelper)).ErrorFormat("Cannot find template {0}. Use default one", taskTemplate);
                }
            }
            bool hasTemplate = false;
            if (template != null)
            {
                hasTemplate = templateHelper.SelectTemplate(template);
            }
            else 
            {
                hasTemplate = templateHelper.SelectDefaultTemplate();
            }
            // When neither the named nor the default template can be selected, no properties are
            // copied, but the task is still created.
            if (hasTemplate)
            {
                genericTaskCreator.CopyPropertiesFromTemplate(exec);
            }
            serializer.Initialize(exec);
            // The long ids are cast to int here; the query builder and OutputFeatureTypeId take
            // int.
            serializer.OutputFeatureTypeId = (int)featureTypeId;
            serializer.Version = serializer.Definition.CurrentVersion;
            // A supplied query, which may include other features, wins over the single-feature
            // query.
            exec.ResultQuery = featureQuery == null ? MakeFeatureQuery((int)featureTypeId, (int)featureId) : featureQuery;
            // The net element result query is set only when the feature has exactly one connected
            // net element; with zero or several it stays unset.
            if (netElements != null && netElements.Count == 1)
            {
                List<QuadriNetElementItem> list = new List<QuadriNetElementItem>();
                list.Add(netElements.GetItem(0));
                exec.NetElementResultQuery = QuadriNetElementQuery.CreateInstanceQuery(list);
            }
        }

        /// <summary>
        /// Same task construction as CreateAlignmentTask, except the caller must already have
        /// selected the template on genericTaskCreator, because properties are copied
        /// unconditionally. A null template creates nothing. There is no GUID handling.
        /// </summary>
        private static void CreateAlignmentTaskWithTemplate(ITaskFolder folder, AlignmentTaskInfo alignment, QuadriFeatureQuery featureQuery,
            QuadriNetElementSet netElements, AlignmentTaskSerializer serializer,GenericTaskCreator genericTaskCreator, Template template)
        {
            if (template == null) 
            {
                return;
            }
            string name = alignment.Info.GroupName;
            if (String.IsNullOrEmpty(name))
            {
                name = String.Empty;
            }
            if (name.Length != 0)
            {
                name += "/";
            }
            name += alignment.Info.AlignmentName;
            QuadriTaskDefinition td = folder.CreateTaskDefinition(serializer.Definition, name);
            td.Date = System.DateTime.Today;
            QuadriTaskExecution exec = td.CreateNewExecution(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            exec.Time = System.DateTime.Now;
            genericTaskCreator.CopyPropertiesFromTemplate(exec);
            serializer.Initialize(exec);
            serializer.OutputFeatureTypeId = alignment.FeatureTypeId;
            serializer.Version = serializer.Definition.CurrentVersion;
            exec.ResultQuery = featureQuery == null ? MakeFeatureQuery(alignment.FeatureTypeId, alignment.FeatureId) : featureQuery;
            if (netElements != null && netElements.Count == 1)
            {
                List<QuadriNetElementItem> list = new List<QuadriNetElementItem>();
                list.Add(netElements.GetItem(0));
                exec.NetElementResultQuery = QuadriNetElementQuery.CreateInstanceQuery(list);
            }
        }

        /// <summary>
        /// Query for exactly one feature instance: a map from its type id to a one-element id list,
        /// with SelectAll off so that only listed instances are selected.
        /// </summary>
        private static QuadriFeatureQuery MakeFeatureQuery(int featureTypeId, int featureId)
        {
            Dictionary<int, List<int>> featureIdsByType = new Dictionary<int, List<int>> { { featureTypeId, new List<int> { featureId } } };

            QuadriFeatureQuery featureQuery = new QuadriFeatureQuery();
            featureQuery.SelectAll = false;
            featureQuery.SetFeatureInstancesByType(featureIdsByType);
            return featureQuery;
        }

        /// <summary>
        /// Groups ids by type, creating the list on first use. A repeated id is appended again, not
        /// merged.
        /// </summary>
        private static void AddTofeatureQueryData(Dictionary<int, List<int>> featureIdsByType, int typeId, int id)
        {
            if (!featureIdsByType.ContainsKey(typeId))
            {
                featureIdsByType[typeId] = new List<int>();
            }
            featureIdsByType[typeId].Add(id);
        }

        /// <summary>
        /// Query for the alignment feature plus its OtherFeatures. Each other id is looked up in
        /// features to get its type, and ids not found there are silently dropped. The alignment
        /// itself is added last, using its FeatureTypeId, which callers set beforehand.
        /// </summary>
        public static QuadriFeatureQuery MakeFeatureQuery(QuadriModel model,
            AlignmentTaskInfo alignment, QuadriFeatureSet features)
        {
            Dictionary<int, List<int>> featureIdsByType = new Dictionary<int, List<int>> { };

            if (alignment.OtherFeatures != null)
            {
                foreach (int i in alignment.OtherFeatures)
                {
                    QuadriFeatureItem feature = features.GetItemFromID(i);
                    if (feature != null)
                    {
                        AddTofeatureQueryData(featureIdsByType, feature.FeatureTypeId, feature.FeatureId);
                    }
                }
            }

            AddTofeatureQueryData(featureIdsByType, alignment.FeatureTypeId, alignment.FeatureId);

            QuadriFeatureQuery featureQuery = new QuadriFeatureQuery();
            featureQuery.SelectAll = false;
            featureQuery.SetFeatureInstancesByType(featureIdsByType);
            return featureQuery;
        }

        /// <summary>
        /// Same as the overload below, with the task tree root as parent.
        /// </summary>
        public static void CreateAlignmentTasks(QuadriModel qModel, string fileName, Dictionary<AlignmentInfo, int> alignments, string folderPrefix, string alignmentsTaskFolderName)
        {
            string parentTaskFolderName = string.Empty;
            CreateAlignmentTasks(qModel, parentTaskFolderName, fileName, alignments, folderPrefix, alignmentsTaskFolderName);
        }

        /// <summary>
        /// Builds the folder chain parent / "prefix fileName" / alignmentsTaskFolderName, reusing
        /// folders that exist, and creates one task per dictionary entry. The dictionary value is
        /// the feature id. An empty dictionary creates no folders at all.
        /// </summary>
        public static void CreateAlignmentTasks(QuadriModel qModel,string parentTaskFolderName, string fileName, Dictionary<AlignmentInfo, int> alignments, string folderPrefix, string alignmentsTaskFolderName)
        {
            if (alignments.Count == 0)
            {
                return;
            }

            ITaskFolder parentTaskFolder = null;
            // An empty name, or a name not found under the root, falls back to the root itself.
            if (!string.IsNullOrEmpty(parentTaskFolderName))
            {
                parentTaskFolder = qModel.TaskTree.Root.FindSubTaskFolder(parentTaskFolderName);
            }
            if (parentTaskFolder == null)
            {
                parentTaskFolder = qModel.TaskTree.Root;
            }
            string name = folderPrefix + " " + fileName;
            // The file folder is searched from the root but, when absent, created under the parent
            // folder. Repeated calls with the same names reuse the folders rather than duplicating
            // them.
            ITaskFolder fileFolder = qModel.TaskTree.Root.FindSubTaskFolder(name) ?? parentTaskFolder.CreateTaskFolder(name);
            ITaskFolder folder = fileFolder.FindSubTaskFolder(alignmentsTaskFolderName) ?? fileFolder.CreateTaskFolder(alignmentsTaskFolderName);
            // One serializer is shared by every task in the loop and initialized again for each
            // execution.
            AlignmentTaskSerializer serializer = new AlignmentTaskSerializer();
            foreach (KeyValuePair<AlignmentInfo, int> pair in alignments)
            {
                // Each id must resolve to a feature, since its type id and net elements are read
                // directly.
                QuadriFeatureItem alignmentFeature = qModel.Project.GetFeatureItemFromId(pair.Value);
                CreateAlignmentTask(folder, pair.Key, (long)pair.Value, alignmentFeature.FeatureTypeId, alignmentFeature.GetConnectedNetElements(), serializer, Guid.Empty);
            }
        }

        public static void CreateAlignmentTasks(QuadriModel model, string fileName, List<AlignmentTaskInfo> alignments, QuadriFeatureSet features, string folderPrefix, string alignmentsTaskFolderName)
        {
            CreateAlignmentTasks(model, fileName, alignments, features, folderPrefix, alignmentsTaskFolderName, null);
        }
        public static void CreateAlignmentTasks(QuadriModel model, string fileName, List<AlignmentTaskInfo> alignments, QuadriFeatureSet features, string folderPrefix, string alignmentsTaskFolderName, string taskTemplate)
        {
            CreateAlignmentTasks(model, string.Empty, fileName, alignments, features, folderPrefix, alignmentsTaskFolderName, taskTemplate);
        }
        /// <summary>
        /// List-based variant: per alignment it builds a result query that includes OtherFeatures,
        /// and it applies the named template (null or empty means the default) to each task.
        /// </summary>
        public static void CreateAlignmentTasks(QuadriModel model, string parentTaskFolderName, string fileName, List<AlignmentTaskInfo> alignments, QuadriFeatureSet features, string folderPrefix, string alignmentsTaskFolderName, string taskTemplate)
        {
            if (alignments.Count == 0)
            {
                return;
            }

            ITaskFolder parentTaskFolder =null;
            if (!string.IsNullOrEmpty(parentTaskFolderName)) 
            {
                parentTaskFolder = model.TaskTree.Root.FindSubTaskFolder(parentTaskFolderName);
            }
            if (parentTaskFolder == null) 
            {
                parentTaskFolder = model.TaskTree.Root;
            }
            string name = folderPrefix + " " + fileName;
            ITaskFolder fileFolder = model.TaskTree.Root.FindSubTaskFolder(name) ?? parentTaskFolder.CreateTaskFolder(name);
            ITaskFolder folder = fileFolder.FindSubTaskFolder(alignmentsTaskFolderName) ?? fileFolder.CreateTaskFolder(alignmentsTaskFolderName);
            AlignmentTaskSerializer serializer = new AlignmentTaskSerializer();
            foreach (AlignmentTaskInfo info in alignments)
            {
                QuadriFeatureItem alignmentFeature = model.Project.GetFeatureItemFromId(info.FeatureId);
                // The type id is written back into the caller's info object before
                // MakeFeatureQuery reads it; swapping these two steps would build the query with a
                // stale type id.
                info.FeatureTypeId = alignmentFeature.FeatureTypeId;
                QuadriFeatureQuery query = MakeFeatureQuery(model, info, features);
                CreateAlignmentTask(folder, info.Info, info.FeatureId, info.FeatureTypeId, query, alignmentFeature.GetConnectedNetElements(), serializer, Guid.Empty, taskTemplate);
            }
        }

        /// <summary>
        /// Variant that selects the given template once, on a single GenericTaskCreator shared by
        /// all tasks, so every task copies from that same selection. Folder handling matches the
        /// overloads above.
        /// </summary>
        public static void CreateAlignmentTasks(QuadriModel model, string parentTaskFolderName, string fileName, List<AlignmentTaskInfo> alignments, QuadriFeatureSet features, string folderPrefix, string alignmentsTaskFolderName, Template taskTemplate)
        {
            if (alignments.Count == 0)
            {
                return;
            }

            ITaskFolder parentTaskFolder = null;
            if (!string.IsNullOrEmpty(parentTaskFolderName))
            {
                parentTaskFolder = model.TaskTree.Root.FindSubTaskFolder(parentTaskFolderName);
            }
            if (parentTaskFolder == null)
            {
                parentTaskFolder = model.TaskTree.Root;
            }
            string name = folderPrefix + " " + fileName;
            ITaskFolder fileFolder = model.TaskTree.Root.FindSubTaskFolder(name) ?? parentTaskFolder.CreateTaskFolder(name);
            ITaskFolder folder = fileFolder.FindSubTaskFolder(alignmentsTaskFolderName) ?? fileFolder.CreateTaskFolder(alignmentsTaskFolderName);
            AlignmentTaskSerializer serializer = new AlignmentTaskSerializer();
            GenericTaskCreator genericTaskCreator = new GenericTaskCreator(serializer.Tag);
            TaskTemplateHelper templateHelper = new TaskTemplateHelper(genericTaskCreator, genericTaskCreator.DummyShowWizard);
            // The return value is ignored; a null template stops each task creation inside
            // CreateAlignmentTaskWithTemplate, although the folders have already been made.
            templateHelper.SelectTemplate(taskTemplate);
            foreach (AlignmentTaskInfo info in alignments)
            {
                QuadriFeatureItem alignmentFeature = model.Project.GetFeatureItemFromId(info.FeatureId);
                info.FeatureTypeId = alignmentFeature.FeatureTypeId;
                QuadriFeatureQuery query = MakeFeatureQuery(model, info, features);
                CreateAlignmentTaskWithTemplate(folder, info, query, alignmentFeature.GetConnectedNetElements(), serializer,  genericTaskCreator, taskTemplate);
            }
        }

        /// <summary>
        /// Creates or reuses a folder directly under the root and gives every task the same GUID
        /// parsed from the string. new Guid throws FormatException on a malformed string, and it
        /// parses once per entry.
        /// </summary>
        public static void CreateAlignmentTasks(QuadriModel qModel, Dictionary<AlignmentInfo, int> alignments, string alignmentsTaskFolderName, string guid)
        {
            if (alignments.Count == 0)
            {
                return;
            }
            ITaskFolder folder = qModel.TaskTree.Root.FindSubTaskFolder(alignmentsTaskFolderName) ?? qModel.TaskTree.Root.CreateTaskFolder(alignmentsTaskFolderName);
            AlignmentTaskSerializer serializer = new AlignmentTaskSerializer();
            foreach (KeyValuePair<AlignmentInfo, int> pair in alignments)
            {
                QuadriFeatureItem alignmentFeature = qModel.Project.GetFeatureItemFromId(pair.Value);
                CreateAlignmentTask(folder, pair.Key, (long)pair.Value, alignmentFeature.FeatureTypeId, alignmentFeature.GetConnectedNetElements(), serializer, new Guid(guid));
            }
        }

        /// <summary>
        /// Same as above without a GUID, so each definition keeps the GUID it was created with.
        /// </summary>
        public static void CreateAlignmentTasks(QuadriModel qModel, Dictionary<AlignmentInfo, int> alignments, string alignmentsTaskFolderName)
        {
            if (alignments.Count == 0)
            {
                return;
            }
            ITaskFolder folder = qModel.TaskTree.Root.FindSubTaskFolder(alignmentsTaskFolderName) ?? qModel.TaskTree.Root.CreateTaskFolder(alignmentsTaskFolderName);
            AlignmentTaskSerializer serializer = new AlignmentTaskSerializer();
            foreach (KeyValuePair<AlignmentInfo, int> pair in alignments)
            {
                QuadriFeatureItem alignmentFeature = qModel.Project.GetFeatureItemFromId(pair.Value);
                CreateAlignmentTask(folder, pair.Key, (long)pair.Value, alignmentFeature.FeatureTypeId, alignmentFeature.GetConnectedNetElements(), serializer, Guid.Empty);
            }
        }

        /// <summary>
        /// Single-task entry point into an existing folder. The long feature id is narrowed to int
        /// for the lookup, and the feature must exist.
        /// </summary>
        public static void CreateAlignmentTask(QuadriModel qModel, AlignmentInfo alignmentInfo, ITaskFolder alignmentTaskFolder, long featureId, Guid guid)
        {
            QuadriFeatureItem alignmentFeature = qModel.Project.GetFeatureItemFromId((int)featureId);
            AlignmentTaskSerializer serializer = new AlignmentTaskSerializer();
            CreateAlignmentTask(alignmentTaskFolder, alignmentInfo, featureId, alignmentFeature.FeatureTypeId, alignmentFeature.GetConnectedNetElements(), serializer, guid);
        }

        /// <summary>
        /// Finds or creates the folder under the root by name, then creates the single task in it.
        /// </summary>
        public static void CreateAlignmentTask(QuadriModel qModel, AlignmentInfo alignmentInfo, string alignmentTaskFolderName, long featureId, Guid guid)
        {
            ITaskFolder folder = qModel.TaskTree.Root.FindSubTaskFolder(alignmentTaskFolderName) ?? qModel.TaskTree.Root.CreateTaskFolder(alignmentTaskFolderName);
            CreateAlignmentTask(qModel, alignmentInfo, folder, featureId, guid);
        }
    }
}
