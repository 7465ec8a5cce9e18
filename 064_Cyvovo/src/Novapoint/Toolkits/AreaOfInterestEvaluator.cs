/*
 * Finds which features and net elements of a model lie outside the bounding box of an
 * area-of-interest polygon, stores their ids, reports them to the user log and can mark the
 * outside features as dirty. Work starts in one of the two EvaluateAreaOfInterest overloads. Each
 * overload first fills FeaturesOutside and then NetElementsOutside, so the getters reflect only
 * the last evaluation and return empty lists before any evaluation. When query options refer to
 * the evaluated model, the current query result is searched; otherwise the whole project set is.
 * Lists of at most ten items are reported item by item, and longer lists as a count.
 */
using log4net;
using Cyvovo.Novapoint.Core;
using System.Collections.Generic;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using System.Reflection;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.Toolkits
{
    public class AreaOfInterestEvaluator
    {
        /// <summary>
        /// Every report this class writes goes to this user-facing logger.
        /// </summary>
        private static readonly ILog m_userLog = ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private static readonly ILog m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// The check is inclusive: 10 items outside are still logged one line each, while 11 are
        /// reduced to a single count message.
        /// </summary>
        private const int IndividualReportLimit = 10;
        private const double FeaturesOutsideAcceptanceLimit = 0.1;
        private QuadriModel EvaluationModel { get; set; }
        private QuadriModel DestinationModel { get; set; }
        /// <summary>
        /// Both id lists start empty and are replaced by each evaluation; the getters hand out
        /// these same list instances.
        /// </summary>
        List<int> FeaturesOutside;
        List<int> NetElementsOutside;
        Polygon2D AreaOfIntrest { get; set; }
        bool IsTransformationRequired { get; set; }
        bool DoTransformAoi { get; set; }
        bool DoMarkFeatures { get; set; }

        /// <summary>
        /// The doMark flag decides both whether outside features are marked dirty and which
        /// reporting path they take, while isTransformationRequired only feeds
        /// CanPerformAreaOfInterest.
        /// </summary>
        public AreaOfInterestEvaluator(QuadriModel model, QuadriModel destinationModel, Polygon2D areaOfIntrest, bool isTransformationRequired, bool doMark)
        {
            AreaOfIntrest = areaOfIntrest;
            EvaluationModel = model;
            DestinationModel = destinationModel;
            FeaturesOutside = new List<int>();
            NetElementsOutside = new List<int>();
            IsTransformationRequired = isTransformationRequired;
            DoMarkFeatures = doMark;
           
        }

        /// <summary>
        /// Searches the current query result only when the options name a model whose ModelId
        /// equals the evaluated model's; otherwise it searches the complete project set. A null
        /// area returns a new empty list and leaves the field alone. A null or empty set returns
        /// FeaturesOutside as it already stands.
        /// </summary>
        List<int> FindFeaturesOutside(FeatureQueryToolOptions queryOptions)
        {
            QuadriFeatureSet completeSet = null;
            if ((queryOptions?.CurrentModel != null) && (queryOptions.CurrentModel.ModelId == EvaluationModel.ModelId))
            {
                completeSet = queryOptions.RunCurrentQuery(true);
            }
            else
            {
                completeSet = EvaluationModel.Project.GetCompleteFeatureSet();
            }
            
            if (AreaOfIntrest == null)
            {
                return new List<int>();
            }

            if ((completeSet != null) && (completeSet.Count > 0))
            {
                // Only the polygon's bounds reach the search, so the test sees the bounding
                // rectangle and not the polygon's exact outline.
                FeaturesOutside = completeSet.FindFeatureIdsOutsideWindow(AreaOfIntrest.GetBounds());
            }
            return FeaturesOutside;
        }

        /// <summary>
        /// Same rules as the query-based overload, but always searches the complete project feature
        /// set.
        /// </summary>
        List<int> FindFeaturesOutside()
        {
            QuadriFeatureSet completeSet = EvaluationModel.Project.GetCompleteFeatureSet();
            if (AreaOfIntrest == null)
            {
                return new List<int>();
            }

            if ((completeSet != null) && (completeSet.Count > 0))
            {
                FeaturesOutside = completeSet.FindFeatureIdsOutsideWindow(AreaOfIntrest.GetBounds());
            }
            return FeaturesOutside;
        }

        /// <summary>
        /// Unlike the feature search, this returns a new list without writing NetElementsOutside;
        /// the caller assigns it.
        /// </summary>
        List<int> FindNetElementsOutside()
        {
            if (AreaOfIntrest == null)
            {
                return new List<int>();
            }

            QuadriNetElementSet completeSet = EvaluationModel.Project.GetCompleteNetElementSet();

            if ((completeSet != null) && (completeSet.Count > 0))
            {
                return completeSet.FindNetElementIdsOutsideWindow(AreaOfIntrest.GetBounds());
            }

            return new List<int>();
        }

        /// <summary>
        /// Net elements connected to the queried features are used only when the options target
        /// this model and carry a feature or net element selection query, and that connected set is
        /// non-empty. Every other case falls through to the complete project net element set.
        /// </summary>
        List<int> FindNetElementsOutside(FeatureQueryToolOptions queryOptions)
        {
            if (AreaOfIntrest == null)
            {
                return new List<int>();
            }

            QuadriFeatureSet completeSet = null;
            QuadriNetElementSet completeNetElementSet = null;
            if ((queryOptions?.CurrentModel != null) && (queryOptions.CurrentModel.ModelId == EvaluationModel.ModelId))
            {
                completeSet = queryOptions.RunCurrentQuery(true);

                if ((queryOptions?.SelectionQuery?.FeatureQuery != null) || (queryOptions?.SelectionQuery?.NetElementQuery != null))
                {
                    completeSet = queryOptions.RunCurrentQuery(true);
                    completeNetElementSet = completeSet.GetAllConnectedNetElements();
                    if ((completeNetElementSet != null) && (completeNetElementSet.Count > 0))
                    {
                        return completeNetElementSet.FindNetElementIdsOutsideWindow(AreaOfIntrest.GetBounds());
                    }
                }
            }
            completeNetElementSet = EvaluationModel.Project.GetCompleteNetElementSet();
            if ((completeNetElementSet != null) && (completeNetElementSet.Count > 0))
            {
                return completeNetElementSet.FindNetElementIdsOutsideWindow(AreaOfIntrest.GetBounds());
            }

            return new List<int>();
        }

        public List<int> GetFeaturesOutside()
        {
            return FeaturesOutside;
        }

        public List<int> GetNetElementsOutside()
        {
            return NetElementsOutside;
        }

        /// <summary>
        /// With marking on, only one summary warning is written, whatever the count.
        /// </summary>
        void ReportAoiStatusMarked()
        {
            ReportFeaturesOutsideInCommon();
        }

        /// <summary>
        /// Without marking, 3 outside features give three error lines and 12 give one error
        /// carrying the count 12.
        /// </summary>
        void ReportAoiStatusUnMarked()
        {
            if (IsbelowIndividualReportLimit((long)FeaturesOutside.Count))
            {
                ReportFeaturesOutsideIndividually();
            }
            else
            {
                m_userLog.ErrorFormat(Properties.Resources.NumberOfFeaturesOutsideUnmarked, FeaturesOutside.Count);
            }
        }

        /// <summary>
        /// Up to 10 net elements are logged one error each; more give one warning with the count.
        /// </summary>
        void ReportAoiNetElementStatus()
        {
            if (NetElementsOutside.Count == 0)
            {
                return;
            }

            if (IsbelowIndividualReportLimit(NetElementsOutside.Count))
            {
                ReportNetElementsOutsideIndividually();
            }
            else
            {
                ReportNetElementsOutsideInCommon();
            }
        }

        /// <summary>
        /// The ratio is taken against the full project feature count. For example, 15 outside out
        /// of 100 gives 0.15, which exceeds 0.1, so the method returns true.
        /// </summary>
        bool IsAboveAcceptanceLimit(long errorNumber)
        {
            return ((double)errorNumber / EvaluationModel.Project.GetCompleteFeatureSet().Count) > FeaturesOutsideAcceptanceLimit;
        }

        bool IsbelowIndividualReportLimit(long errorNumber)
        {
            return errorNumber <= IndividualReportLimit;
        }

        /// <summary>
        /// Each stored id is looked up again in the complete project set to log its name, feature
        /// type name and Guid.
        /// </summary>
        void ReportFeaturesOutsideIndividually()
        {
            QuadriFeatureSet completeSet = EvaluationModel.Project.GetCompleteFeatureSet();
            foreach (int featurePK in FeaturesOutside)
            {
                QuadriFeatureItem item = completeSet.GetItemFromID(featurePK);
                m_userLog.ErrorFormat(Properties.Resources.FeatureOutsideAreaOfInterestUnmarked, item.Name, item.FeatureTypeName, item.Guid);
            }
        }

        void ReportNetElementsOutsideIndividually()
        {
            QuadriNetElementSet completeSet = EvaluationModel.Project.GetCompleteNetElementSet();
            foreach (int netElementPk in NetElementsOutside)
            {
                QuadriNetElementItem item = completeSet.GetItemFromID(netElementPk);
                m_userLog.ErrorFormat(Properties.Resources.NetElementOutsideAreaOfInterestIndivindual, item.NetElementTypeId, item.NetElementId, item.UUID);
            }
        }

        /// <summary>
        /// Exactly one feature uses the singular message, more than one uses the count message, and
        /// zero logs nothing.
        /// </summary>
        void ReportFeaturesOutsideInCommon()
        {
            if (FeaturesOutside.Count > 1)
            {
                m_userLog.WarnFormat(Properties.Resources.NumberOfFeaturesOutsideAreaOfInterest, FeaturesOutside.Count);
            }
            else if (FeaturesOutside.Count == 1)
            {
                m_userLog.Warn(Properties.Resources.FeatureOutsideAreaOfInterest);
            }
        }

        void ReportNetElementsOutsideInCommon()
        {
            if (NetElementsOutside.Count > 0)
            {
                m_userLog.WarnFormat(Properties.Resources.NumberOfNetElementsOutsideAreaOfInterest, NetElementsOutside.Count);
            }
        }

        /// <summary>
        /// Depends only on the flag given to the constructor, not on the area or the models.
        /// </summary>
        public bool CanPerformAreaOfInterest()
        {
            if (IsTransformationRequired)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Counts features only; net elements outside are not included.
        /// </summary>
        public long GetNumberOutside()
        {
            return FeaturesOutside.Count;
        }

        /// <summary>
        /// Features are found, reported and, if marking is on and at least one lies outside, marked
        /// dirty before net elements are searched. Nothing is logged when both lists come back
        /// empty.
        /// </summary>
        public void EvaluateAreaOfInterest(FeatureQueryToolOptions queryOptions)
        {
            FeaturesOutside = FindFeaturesOutside(queryOptions);
            if (FeaturesOutside.Count > 0 && DoMarkFeatures)
            {
                ReportAoiStatusMarked();
                ImportFileTaskAndFeatureToolkit.MarkFeaturesAsDirty(FeaturesOutside, EvaluationModel);
            }
            else if (FeaturesOutside.Count > 0)
            {
                ReportAoiStatusUnMarked();
            }

            NetElementsOutside = FindNetElementsOutside(queryOptions);
            if (NetElementsOutside.Count > 0)
            {
                ReportAoiNetElementStatus();
            }
        }

        /// <summary>
        /// Same sequence as the query-based overload, but both searches cover the whole project.
        /// </summary>
        public void EvaluateAreaOfInterest()
        {
            FeaturesOutside = FindFeaturesOutside(); 
            if (FeaturesOutside.Count > 0 && DoMarkFeatures)
            {
                ReportAoiStatusMarked();
                ImportFileTaskAndFeatureToolkit.MarkFeaturesAsDirty(FeaturesOutside, EvaluationModel);
            }
            else if (FeaturesOutside.Count > 0)
            {
                ReportAoiStatusUnMarked();
            }

            NetElementsOutside = FindNetElementsOutside();
            if (NetElementsOutside.Count > 0)
            {
                ReportAoiNetElementStatus();
            }
        }

        /// <summary>
        /// Looks at the destination model's own area-of-interest list, not the polygon given to the
        /// constructor. A null destination model makes the first test true, so the result is false.
        /// </summary>
        public bool IsAreaOfInterestRequired()
        {
            
            if ((DestinationModel?.Information.AreaOfInterest == null) || (DestinationModel?.Information.AreaOfInterest.Count == 0))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compares the coordinate systems of the destination and evaluated projects.
        /// </summary>
        bool IsTransformationAvailable()
        {
            return CrsImportSetting.IsTransformationAvailable(DestinationModel.Project.CRS, EvaluationModel.Project.CRS);
        }
    }
}
