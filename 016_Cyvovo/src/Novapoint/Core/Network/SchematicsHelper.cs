#pragma warning disable 1591

namespace Cyvovo.Novapoint.Core.Network {
    
    
    /// <summary>
    /// Helper methods for working with Schematics information
    /// </summary>
    internal partial class SchematicsHelper {
        
        private static log4net.ILog m_log = log4net.LogManager.GetLogger(typeof(SchematicsHelper));
        
        /// <summary>
        /// Given a net element, find the connected features that has the needed information
        /// </summary>
        public static QuadriFeatureItem FindSchematicsInfoFeature(QuadriNetNode sourceNetElement, System.Collections.Generic.List<QuadriFeatureItem> possibleFeatures, QuadriProjectBase schematicsProject) {
            // Returns null when either argument is null, when the element has no project, or when
            // no candidate is tied to this net element.
            if ((null != sourceNetElement) 
                        && (null != possibleFeatures)) {
                // Features are read back from the source element's own project, so an element that
                // is not attached to a project cannot be resolved.
                QuadriProjectBase sourceProject = ((QuadriBase)(sourceNetElement)).Project;
                if ((null == sourceProject)) {
                    return null;
                }
                System.Collections.Generic.List<int> featureIds = new System.Collections.Generic.List<int>();
                int i = 0;
                // The do/while loops are guarded by a count check because their body runs once
                // before the condition is tested.
                if ((0 < possibleFeatures.Count)) {
                    do {
                        // Only candidates whose associated net elements include this element's
                        // NetElementId are kept, and their feature ids are collected.
                        if (Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.getAssociatedNetElement(((QuadriFeatureItem)(possibleFeatures[i]))).Contains(((QuadriNetElementItem)(sourceNetElement)).NetElementId)) {
                            featureIds.Add(((QuadriFeatureItem)(possibleFeatures[i])).FeatureId);
                        }
                        i = (i + 1);
                    }
                    while ((i < possibleFeatures.Count));
                }
                // SelectAll is turned off so the query returns only the collected ids, not every
                // feature in the project.
                QuadriFeatureQuery query = new QuadriFeatureQuery();
                query.SelectAll = false;
                query.SetFeatureInstances(featureIds);
                QuadriFeatureSet features = sourceProject.GetFeatures(query, true);
                i = 0;
                // Candidates are tested in the order the set returns them, and the first
                // schematics feature wins.
                if ((0 < ((QuadriBaseSet)(features)).Count)) {
                    do {
                        QuadriFeatureItem feature = features.GetItem(i);
                        if (IsSchematicsFeature(feature, schematicsProject)) {
                            return feature;
                        }
                        i = (i + 1);
                    }
                    while ((i < ((QuadriBaseSet)(features)).Count));
                }
            }
            return null;
        }
        
        /// <summary>
        /// Given a source net element, find the connected feature that provide information about the same net element in the Schematics project and return its Id
        /// </summary>
        public static int GetTargetSchematicsNetElementId(QuadriNetNode sourceNetElement, System.Collections.Generic.List<QuadriFeatureItem> possibleFeatures, QuadriProjectBase schematicsProject) {
            // A zero return means no usable target, both when no feature is found and when its id
            // is not in the schematics net element set.
            QuadriFeatureItem schematicsFeature = FindSchematicsInfoFeature(sourceNetElement, possibleFeatures, schematicsProject);
            if ((null == schematicsFeature)) {
                return 0;
            }
            // The feature's FeatureId is used directly as the net element id in the schematics
            // project.
            int resultNetElementId = schematicsFeature.FeatureId;
            // The id is checked against the complete net element set so that callers never get an
            // id that has no net element behind it.
            QuadriNetElementSet schematicsNetElements = schematicsProject.GetCompleteNetElementSet();
            if ((null == schematicsNetElements.GetItemFromID(resultNetElementId))) {
                return 0;
            }
            return resultNetElementId;
        }
        
        /// <summary>
        /// Given a source net element, find the connected feature that provide information about the same net element in the Schematics project and return its Id
        /// </summary>
        public static int GetTargetSchematicsNetElementId(QuadriNetElementItem sourceNetElement, QuadriProjectBase schematicsProject) {
            // This overload does not take a candidate list and relies on the two-argument
            // FindSchematicsInfoFeature, otherwise matching the list-based version.
            QuadriFeatureItem schematicsFeature = FindSchematicsInfoFeature(sourceNetElement, schematicsProject);
            if ((null == schematicsFeature)) {
                return 0;
            }
            int resultNetElementId = schematicsFeature.FeatureId;
            QuadriNetElementSet schematicsNetElements = schematicsProject.GetCompleteNetElementSet();
            if ((null == schematicsNetElements.GetItemFromID(resultNetElementId))) {
                return 0;
            }
            return resultNetElementId;
        }
        
        /// <summary>
        /// Copy a feature to a the Schematics project and connect it to the specified net element
        /// </summary>
        public static QuadriFeatureItem CopyFeatureToSchematicsProject(QuadriFeatureItem sourceFeature, QuadriProjectBase schematicsProject, int targetSchematicsNetElementId) {
            if (((null != sourceFeature) 
                        && (null != schematicsProject))) {
                // The source feature is fetched again by id from its own project, and the copy
                // works on that set rather than on the passed item.
                QuadriProjectBase sourceProject = ((QuadriBase)(sourceFeature)).Project;
                int featureId = sourceFeature.FeatureId;
                System.Collections.Generic.List<int> featureIds = new System.Collections.Generic.List<int>();
                featureIds.Add(featureId);
                QuadriFeatureQuery query = new QuadriFeatureQuery();
                query.SelectAll = false;
                query.SetFeatureInstances(featureIds);
                QuadriFeatureSet modifiedFeatures = CopyFeaturesToSchematicsProject(sourceProject.GetFeatures(query, true), schematicsProject, targetSchematicsNetElementId);
                if ((null == modifiedFeatures)) {
                    return null;
                }
                // An empty or null result becomes null, and when several features come back the
                // last one is returned.
                int cnt = ((QuadriBaseSet)(modifiedFeatures)).Count;
                if ((0 == cnt)) {
                    return null;
                }
                return modifiedFeatures.GetItem((cnt - 1));
            }
            return null;
        }
        
        /// <summary>
        /// Is this the Feature on the Schematics project
        /// </summary>
        public static bool IsSchematicsFeature(QuadriFeatureItem feature, QuadriProjectBase schematicsProject) {
            if (((null != feature) 
                        && (null != schematicsProject))) {
                int featureId = feature.FeatureId;
                // Features on the schematics project carry ids that exist in the Schematics project's net element set
                QuadriNetElementSet schematicsNetElements = schematicsProject.GetCompleteNetElementSet();
                // A feature counts as schematics only when its FeatureId matches a net element in
                // the schematics project.
                return (null != schematicsNetElements.GetItemFromID(featureId));
            }
            return false;
        }
        
        /// <summary>
        /// Try to find the Schematics project, return NULL if not found
        /// </summary>
        public static QuadriProjectBase FindActiveSchematicsProject(QuadriModel model) {
            if ((null == model)) {
                return null;
            }
            if ((null == model.Project)) {
                return null;
            }
            // The first sub-model is taken as the schematics project, so with more than one
            // sub-model the order of GetAllSubModels decides which is used.
            System.Collections.Generic.List<QuadriSubModel> submodels = model.Project.GetAllSubModels();
            if ((0 == submodels.Count)) {
                return null;
            }
            return submodels[0];
        }
        
        /// <summary>
        /// Can the specified net element copy to the specified project
        /// </summary>
        public static bool CanCopyFeatureOnRefLinkToSchematicsProject(QuadriNetElementItem netElement, QuadriProjectBase schematicsProject) {
            if (((null != netElement) 
                        && (null != schematicsProject))) {
                // Copying is allowed exactly when a schematics info feature can be found for the
                // element.
                return (null != FindSchematicsInfoFeature(netElement, schematicsProject));
            }
            return false;
        }
        
        /// <summary>
        /// Is the object attached to a submodel
        /// </summary>
        public static bool IsObjectOnSubModel(QuadriBaseObjectItem objectItem) {
            if ((null == objectItem)) {
                return false;
            }
            // True only when the owning project is a QuadriSubModel, and false for a null project.
            return (null != (((QuadriBase)(objectItem)).Project as QuadriSubModel));
        }
    }
}

#pragma warning restore 1591
