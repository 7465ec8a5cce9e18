/*
 * Decides whether a model copy must stop because validation found errors. The whole-model path
 * validates the project and then scans its last validation results for error-level feature and net
 * element entries, turning each into a text line. Up to 500 of these lines are logged. The
 * selection path validates only the selected features and the net elements connected to them, and
 * combines the flags those calls return.
 */
using System.Collections.Generic;
using System.Linq;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Toolkits
{
    internal static class ValidationHelper
    {
        private static readonly ILog userLog = ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Without UseSelection this defers to the whole-model check. Otherwise the result is the
        /// OR of the two out flags, and the net element flag stays false when there are no selected
        /// features or none of them has connected net elements.
        /// </summary>
        public static bool HasFatalValidationErrors(QuadriModelCopyArgs copyArgs, QuadriModel qm)
        {
            if (!copyArgs.UseSelection)
            {
                return HasFatalValidationErrors(qm);
            }

            bool netElementValidationPerformed = false;
            if ((copyArgs.SelectedQuadriFeatures != null) && (copyArgs.SelectedQuadriFeatures.Count > 0))
            {
                QuadriNetElementSet netElementSet = copyArgs.SelectedQuadriFeatures.GetAllConnectedNetElements();
                if ((netElementSet != null) && (netElementSet.Count > 0))
                {
                    netElementSet.ValidateNetElements(false, true, true, out netElementValidationPerformed);
                }
            }
            copyArgs.SelectedQuadriFeatures.ValidateFeatures(false, true, true, out bool featureValidationPerformed);
           
            return featureValidationPerformed || netElementValidationPerformed;
        }

        public static bool HasFatalValidationErrors(QuadriModel qm)
        {
            List<string> fatalObjectsInfo = new List<string>();

            // Validation must run first, because HaveFatalObjects reads the project's
            // LastValidationResults that this call produces.
            qm.Project.ValidateDataSetNoUserLog(false, true, true, true, out var validationPerformed);
            
            if (HaveFatalObjects(qm, ref fatalObjectsInfo))
            {
                if (fatalObjectsInfo.Count > 0)
                {
                    if (fatalObjectsInfo.Count == 1)
                    {
                        // A single entry goes through ErrorFormat, while several entries are
                        // logged with Error line by line.
                        userLog.ErrorFormat(fatalObjectsInfo.First());
                        log.ErrorFormat(fatalObjectsInfo.First());
                    }
                    else
                    {
                        int objectsToReport = fatalObjectsInfo.Count;

                        // The cap limits only logging. For example, 750 entries log the first 500,
                        // and the method still returns true.
                        if (objectsToReport > 500)
                            objectsToReport = 500;

                        for (int i = 0; i < objectsToReport; i++)
                        {
                            userLog.Error(fatalObjectsInfo[i]);
                            log.Error(fatalObjectsInfo[i]);
                        }
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Appends to the caller's list without clearing it, so entries already present also make
        /// the result true. Only error-level results whose item is a feature or a net element are
        /// added, and warnings and other item types are skipped.
        /// </summary>
        public static bool HaveFatalObjects(QuadriModel qModel, ref List<string> fatalObjInfo)
        {
            var results = qModel.Project.LastValidationResults;

            foreach (ValidationResult item in results)
            {
                if (item.MessageLevel == ValidationResult.MessageLevelEnum.Error)
                {
                    if (item.Item is QuadriFeatureItem)
                    {
                        // Each line starts with three spaces and ends with the feature id, or with
                        // the net element id in the branch below.
                        fatalObjInfo.Add(string.Format("   {0} ({1}). Feature ID: {2}", item.ToString(), item.DetailedText, item.Feature.FeatureId));
                    }
                    else if (item.Item is QuadriNetElementItem)
                    {
                        
                        fatalObjInfo.Add(string.Format("   {0} ({1}). Net element ID: {2}", item.ToString(), item.DetailedText, item.NetElement.NetElementId));
                    }

                }
            }

            return fatalObjInfo.Count > 0;
        }
    }
}
