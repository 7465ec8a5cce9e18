/*
 * Helpers that link a Quadri model to GeoSuite borehole drawing. One walks the task folder tree
 * and collects composite task definitions by type tag. Another rebuilds DiagramSettings from the
 * properties stored on a settings task's last execution and feeds them to a new IBoreholeDraw. A
 * third derives an EPSG code from the project's coordinate reference system. That code decides the
 * CultureInfo used both for the drawing and for DbsAdapter. The culture always flows the same way:
 * GetEpsCode, then GetCultureInfo, then CreateBoreHoleDrawFromFeature or InitDbsAdapter.
 */
using System.Collections.Generic;
using System.Globalization;
using GeoSuite.Cad;
using GeoSuite.Core;
using GeoSuite.Core.Data.Entities;
using GeoSuite.Core.Data.Settings;
using GeoSuite.Core.IO;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Core.UI
{
    class QuadriHelper
    {
        /// <summary>
        /// Returns an empty list, never null, when the model or its task root is missing. Otherwise
        /// it returns the recursive result gathered from the root down.
        /// </summary>
        public static List<QuadriTaskDefinition> GetTasks(QuadriModel model, string toolType, bool onlyReserved)
        {
            List<QuadriTaskDefinition> liste = new List<QuadriTaskDefinition>();
            if (null != model)
            {
                var root = model.TaskRoot;
                if (null != root)
                {
                    // The recursion receives false for onlyReserved whatever the caller passed.
                    // With false, the test in internalGenerateToolTypeTaskType becomes "!ReadOnly
                    // || true", which always holds, so read-only composites are included too.
                    liste = internalGenerateToolTypeTaskType(root, toolType,false);
                }
            }
            return liste;
        }

        /// <summary>
        /// Builds a borehole drawing for one feature, using the first settings task attached to
        /// that feature. If no such task exists, it uses defaults. Neither featureItem nor its
        /// Model is checked for null.
        /// </summary>
        public static IBoreholeDraw CreateBoreHoleDrawFromFeature(QuadriFeatureItem featureItem)
        {
            DiagramSettings setting = null;
            QuadriModel model = featureItem.Model;

            QuadriTaskTree taskTree = model.TaskTree;
            int featureId = featureItem.FeatureId;
            foreach (var taskDefinition in taskTree.GetTaskDefinitions(featureId))
            {
                string taskTypeTag = "GeoSuiteBoreholeDiagramSettings";
                // The loop stops at the first task with the settings tag. If that task has no last
                // execution or no properties, the helper returns null and the defaults below are
                // used. Later settings tasks on the same feature are not tried.
                if (taskDefinition.TaskTypeTag == taskTypeTag)
                {
                    var s = GetBoreholeDiagramSettingFromTask(taskDefinition);
                    setting = s;
                    break;
                }
            }
            // Only this fallback calls SetDefaultValues. Settings built from a task start from the
            // bare DiagramSettings constructor values instead.
            if (null == setting)
            {
                setting = new DiagramSettings();
                setting.SetDefaultValues();
            }
            // The culture comes from the model's CRS through GetCultureInfo. A model without a
            // usable EPSG code therefore gets the "sv" culture.
            IBoreholeDraw drawing = BoreholeDrawFactory.CreateInstance(QuadriHelper.GetCultureInfo(model));
            string pathToDiagram = ""; string geoFolder = ""; string PathToSingleDocument = "";
            // Init receives three empty path strings. Only the settings object carries real data
            // into the drawing.
            drawing.Init(pathToDiagram, geoFolder, PathToSingleDocument, setting);
            return drawing;
        }


        /// <summary>
        /// Returns null for a null task, a tag other than the settings tag, a missing last
        /// execution or missing properties. Otherwise it returns a new DiagramSettings in which
        /// only the keys present in the property bag are overwritten. Every other member keeps the
        /// value set by the DiagramSettings constructor.
        /// </summary>
        public static DiagramSettings GetBoreholeDiagramSettingFromTask(QuadriTaskDefinition taskDefinition)
        {
            DiagramSettings setting = new DiagramSettings();
            if (null == taskDefinition) return null;
            if ("GeoSuiteBoreholeDiagramSettings" != taskDefinition.TaskTypeTag) return null;
            var lastExecution = taskDefinition.LastExecution;
            if (null == lastExecution) return null;
            var props = lastExecution.Properties;
            if (null == props) return null;
            // Each key is read only when it exists with the exact type this code expects: integer,
            // double or boolean. A key stored under another type is silently skipped and its
            // member keeps the constructor value. For example, a ScaleVim saved as a double is
            // ignored here.
            if (props.ContainsIntegerProperty("BoreholeDiagramSettingsScaleVim"))
            {
                int scaleAreal = props.get_IntegerProperties("BoreholeDiagramSettingsScaleVim");
                setting.ScaleVim = scaleAreal;
            }
            if (props.ContainsIntegerProperty("BoreholeDiagramSettingsScaleSlb"))
            {
                int scale = props.get_IntegerProperties("BoreholeDiagramSettingsScaleSlb");
                setting.ScaleSlb = scale;
            }
            if (props.ContainsIntegerProperty("BoreholeDiagramSettingsScaleJb"))
            {
                int scale = props.get_IntegerProperties("BoreholeDiagramSettingsScaleJb");
                setting.ScaleJb = scale;          
            }
            if (props.ContainsIntegerProperty("BoreholeDiagramSettingsHfAScale"))
            {
                int scale =  props.get_IntegerProperties("BoreholeDiagramSettingsHfAScale");
                setting.ScaleHfA = scale;
            }
            if (props.ContainsIntegerProperty("BoreholeDiagramSettingsScaleTrTrS"))
            {
                int scale = props.get_IntegerProperties("BoreholeDiagramSettingsScaleTrTrS");
                setting.ScaleTrTrS = scale;
            }
            if (props.ContainsIntegerProperty("BoreholeDiagramSettingsScaleStepTrTrS"))
            {
                int scale = props.get_IntegerProperties("BoreholeDiagramSettingsScaleStepTrTrS");
                setting.ScaleStepTrTrS = scale;
            }
            if (props.ContainsIntegerProperty("BoreholeDiagramSettingsTauMax"))
            {
                int scale = props.get_IntegerProperties("BoreholeDiagramSettingsTauMax");
                setting.ScaleTauMax = scale;
            }
            if (props.ContainsIntegerProperty("BoreholeDiagramSettingsScaleTauStep"))
            {
                int scale = props.get_IntegerProperties("BoreholeDiagramSettingsScaleTauStep");
                setting.ScaleTauStep = scale;
            }
            if (props.ContainsIntegerProperty("BoreholeDiagramSettingsScaleSensStMax"))
            {
                int scale = props.get_IntegerProperties("BoreholeDiagramSettingsScaleSensStMax");
                setting.ScaleSensStMax = scale;
            }
            if (props.ContainsIntegerProperty("BoreholeDiagramSettingsScaleSensStStep"))
            {
                int scale = props.get_IntegerProperties("BoreholeDiagramSettingsScaleSensStStep");
                setting.ScaleSensStStep = scale;
            }
            if (props.ContainsIntegerProperty("BoreholeDiagramSettingsScaleWaterContentMax"))
            {
                int scale = props.get_IntegerProperties("BoreholeDiagramSettingsScaleWaterContentMax");
                setting.ScaleWaterContentMax = scale;
            }
            if (props.ContainsIntegerProperty("BoreholeDiagramSettingsScaleWaterContentStep"))
            {
                int scale = props.get_IntegerProperties("BoreholeDiagramSettingsScaleWaterContentStep");
                setting.ScaleWaterContentStep = scale;
            }
            // The density pair is read as doubles, unlike the integer scale keys above. A density
            // value saved as an integer is not picked up.
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsScaleDensityMax"))
            {
                double scale = props.get_DoubleProperties("BoreholeDiagramSettingsScaleDensityMax");
                setting.ScaleDensityMax = scale;
            }
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsScaleDensityStep"))
            {
                double scale = props.get_DoubleProperties("BoreholeDiagramSettingsScaleDensityStep");
                setting.ScaleDensityStep = scale;
            }
            if (props.ContainsIntegerProperty("BoreholeDiagramSettingsScaleqTqcMax"))
            {
                int scale = props.get_IntegerProperties("BoreholeDiagramSettingsScaleqTqcMax");
                setting.ScaleqTqcMax = scale;
            }
            if (props.ContainsIntegerProperty("BoreholeDiagramSettingsScaleqTqcStep"))
            {
                int scale = props.get_IntegerProperties("BoreholeDiagramSettingsScaleqTqcStep");
                setting.ScaleqTqcStep = scale;
            }
            if (props.ContainsIntegerProperty("BoreholeDiagramSettingsScalefTfcMax"))
            {
                int scale = props.get_IntegerProperties("BoreholeDiagramSettingsScalefTfcMax");
                setting.ScalefTfcMax = scale;
            }
            if (props.ContainsIntegerProperty("BoreholeDiagramSettingsScalefTfcStep"))
            {
                int scale = props.get_IntegerProperties("BoreholeDiagramSettingsScalefTfcStep");
                setting.ScalefTfcStep = scale;
            }
            if (props.ContainsIntegerProperty("BoreholeDiagramSettingsScalePorePressureMax"))
            {
                int scale = props.get_IntegerProperties("BoreholeDiagramSettingsScalePorePressureMax");
                setting.ScalePorePressureMax = scale;
            }
            if (props.ContainsIntegerProperty("BoreholeDiagramSettingsScalePorePressureStep"))
            {
                int scale = props.get_IntegerProperties("BoreholeDiagramSettingsScalePorePressureStep");
                setting.ScalePorePressureStep = scale;
            }
            if (props.ContainsIntegerProperty("BoreholeDiagramSettingsScalePenetrationTimeMax"))
            {
                int scale = props.get_IntegerProperties("BoreholeDiagramSettingsScalePenetrationTimeMax");
                setting.ScalePenetrationTimeMax = scale;
            }
            if (props.ContainsIntegerProperty("BoreholeDiagramSettingsScalePenetrationTimeStep"))
            {
                int scale = props.get_IntegerProperties("BoreholeDiagramSettingsScalePenetrationTimeStep");
                setting.ScalePenetrationTimeStep = scale;
            }
            if (props.ContainsIntegerProperty("BoreholeDiagramSettingsScaleRateOfPenetrationMax"))
            {
                int scale = props.get_IntegerProperties("BoreholeDiagramSettingsScaleRateOfPenetrationMax");
                setting.ScaleRateOfPenetrationMax = scale;
            }
            if (props.ContainsIntegerProperty("BoreholeDiagramSettingsScaleRateOfPenetrationStep"))
            {
                int scale = props.get_IntegerProperties("BoreholeDiagramSettingsScaleRateOfPenetrationStep");
                setting.ScaleRateOfPenetrationStep = scale;
            }
            // The applied-load pair uses double properties. The penetration and rate keys just
            // before it use integer properties.
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsScaleAppliedLoadMax"))
            {
                double scale = props.get_DoubleProperties("BoreholeDiagramSettingsScaleAppliedLoadMax");
                setting.ScaleAppliedLoadMax = scale;
            }
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsScaleAppliedLoadStep"))
            {
                double scale = props.get_DoubleProperties("BoreholeDiagramSettingsScaleAppliedLoadStep");
                setting.ScaleAppliedLoadStep = scale;
            }
            if (props.ContainsIntegerProperty("BoreholeDiagramSettingsScaleRateOfTurningMax"))
            {
                int scale = props.get_IntegerProperties("BoreholeDiagramSettingsScaleRateOfTurningMax");
                setting.ScaleRateOfTurningMax = scale;
            }
            if (props.ContainsIntegerProperty("BoreholeDiagramSettingsScaleRateOfTurningStep"))
            {
                int scale = props.get_IntegerProperties("BoreholeDiagramSettingsScaleRateOfTurningStep");
                setting.ScaleRateOfTurningStep = scale;
            }
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsScaleFlushPressureMax"))
            {
                double scale = props.get_DoubleProperties("BoreholeDiagramSettingsScaleFlushPressureMax");
                setting.ScaleFlushPressureMax = scale;
            }
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsScaleFlushPressureStep"))
            {
                double scale = props.get_DoubleProperties("BoreholeDiagramSettingsScaleFlushPressureStep");
                setting.ScaleFlushPressureStep = scale;
            }
            // The flush-flow pair mixes types. The max must be stored as an integer and the step
            // as a double. For example, a max of 50 saved as an integer and a step of 2.5 saved as
            // a double are both read, but a max saved as 50.0 is skipped.
            if (props.ContainsIntegerProperty("BoreholeDiagramSettingsScaleFlushFlowMax"))
            {
                int scale = props.get_IntegerProperties("BoreholeDiagramSettingsScaleFlushFlowMax");
                setting.ScaleFlushFlowMax = scale;
            }
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsScaleFlushFlowStep"))
            {
                double scale = props.get_DoubleProperties("BoreholeDiagramSettingsScaleFlushFlowStep");
                setting.ScaleFlushFlowStep = scale;
            }
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsScaleHammerPressureMax"))
            {
                double scale = props.get_DoubleProperties("BoreholeDiagramSettingsScaleHammerPressureMax");
                setting.ScaleHammerPressureMax = scale;
            }
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsScaleHammerPressureStep"))
            {
                double scale = props.get_DoubleProperties("BoreholeDiagramSettingsScaleHammerPressureStep");
                setting.ScaleHammerPressureStep = scale;
            }
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsScaleRotationPressureMax"))
            {
                double scale = props.get_DoubleProperties("BoreholeDiagramSettingsScaleRotationPressureMax");
                setting.ScaleRotationPressureMax = scale;
            }
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsScaleRotationPressureStep"))
            {
                double scale = props.get_DoubleProperties("BoreholeDiagramSettingsScaleRotationPressureStep");
                setting.ScaleRotationPressureStep = scale;
            }
            // From here to ScaleCPT every value is read as a double. Each Max key has a matching
            // key ending in "Scale" rather than "Step".
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsScaleDtrykkMax"))
            {
                double scale = props.get_DoubleProperties("BoreholeDiagramSettingsScaleDtrykkMax");
                setting.ScaleDtrykkMax = scale;
            }
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsScaleDtrykkScale"))
            {
                double scale = props.get_DoubleProperties("BoreholeDiagramSettingsScaleDtrykkScale");
                setting.ScaleDtrykkScale = scale;
            }
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsScaleDreieMax"))
            {
                double scale = props.get_DoubleProperties("BoreholeDiagramSettingsScaleDreieMax");
                setting.ScaleDreieMax = scale;
            }
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsScaleDreieScale"))
            {
                double scale = props.get_DoubleProperties("BoreholeDiagramSettingsScaleDreieScale");
                setting.ScaleDreieScale = scale;
            }
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsScaleFjellMax"))
            {
                double scale = props.get_DoubleProperties("BoreholeDiagramSettingsScaleFjellMax");
                setting.ScaleFjellMax = scale;
            }
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsScaleFjellScale"))
            {
                double scale = props.get_DoubleProperties("BoreholeDiagramSettingsScaleFjellScale");
                setting.ScaleFjellScale = scale;
            }
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsScaleP1Max"))
            {
                double scale = props.get_DoubleProperties("BoreholeDiagramSettingsScaleP1Max");
                setting.ScaleP1Max = scale;
            }
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsScaleP1Scale"))
            {
                double scale = props.get_DoubleProperties("BoreholeDiagramSettingsScaleP1Scale");
                setting.ScaleP1Scale = scale;
            }
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsScaleP2Max"))
            {
                double scale = props.get_DoubleProperties("BoreholeDiagramSettingsScaleP2Max");
                setting.ScaleP2Max = scale;
            }
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsScaleP2Scale"))
            {
                double scale = props.get_DoubleProperties("BoreholeDiagramSettingsScaleP2Scale");
                setting.ScaleP2Scale = scale;
            }
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsScalePoreMax"))
            {
                double scale = props.get_DoubleProperties("BoreholeDiagramSettingsScalePoreMax");
                setting.ScalePoreMax = scale;
            }
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsScalePoreScale"))
            {
                double scale = props.get_DoubleProperties("BoreholeDiagramSettingsScalePoreScale");
                setting.ScalePoreScale = scale;
            }
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsScaleEnkelMax"))
            {
                double scale = props.get_DoubleProperties("BoreholeDiagramSettingsScaleEnkelMax");
                setting.ScaleEnkelMax = scale;
            }
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsScaleEnkelScale"))
            {
                double scale = props.get_DoubleProperties("BoreholeDiagramSettingsScaleEnkelScale");
                setting.ScaleEnkelScale = scale;
            }
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsScaleVBMax"))
            {
                double scale = props.get_DoubleProperties("BoreholeDiagramSettingsScaleVBMax");
                setting.ScaleVBMax = scale;
            }
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsScaleVBScale"))
            {
                double scale = props.get_DoubleProperties("BoreholeDiagramSettingsScaleVBScale");
                setting.ScaleVBScale = scale;
            }
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsScaleCPT"))
            {
                double scale = props.get_DoubleProperties("BoreholeDiagramSettingsScaleCPT");
                setting.ScaleCPT = scale;
            }
            // The CPT drawing type is an integer read as is. No range check is made before it is
            // stored.
            if (props.ContainsIntegerProperty("BoreholeDiagramSettingsDrawingCptType"))
            {
                int drawingCptType = props.get_IntegerProperties("BoreholeDiagramSettingsDrawingCptType");
                setting.DrawingCptType = drawingCptType;
            }
            // The four size keys are doubles and are copied straight into the matching
            // Drawing*Size members.
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsDrawingIdSize"))
            {
                double drawingCptType = props.get_DoubleProperties("BoreholeDiagramSettingsDrawingIdSize");
                setting.DrawingIdSize = drawingCptType;
            }
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsDrawingTestSize"))
            {
                double drawingCptType = props.get_DoubleProperties("BoreholeDiagramSettingsDrawingTestSize");
                setting.DrawingTestSize = drawingCptType;
            }
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsDrawingMethodSize"))
            {
                double drawingCptType = props.get_DoubleProperties("BoreholeDiagramSettingsDrawingMethodSize");
                setting.DrawingMethodSize = drawingCptType;
            }
            if (props.ContainsDoubleProperty("BoreholeDiagramSettingsDrawingScaleSize"))
            {
                double drawingCptType = props.get_DoubleProperties("BoreholeDiagramSettingsDrawingScaleSize");
                setting.DrawingScaleSize = drawingCptType;
            }
            // The two boolean keys are filters. An absent key leaves the constructor value in
            // place rather than forcing false.
            if (props.ContainsBooleanProperty("BoreholeDiagramSettingsSoilRockDrillingFilter"))
            {
                bool filter = props.get_BooleanProperties("BoreholeDiagramSettingsSoilRockDrillingFilter");
                setting.DrawingSoilRockDrillingFilter = filter;
            }
            // The soil-rock drilling type and the weight-sounding type are integers stored without
            // validation.
            if (props.ContainsIntegerProperty("BoreholeDiagramSettingsSoilRockDrillingType"))
            {
                int drawingCptType = props.get_IntegerProperties("BoreholeDiagramSettingsSoilRockDrillingType");
                setting.DrawingSoilRockDrillingType = drawingCptType;
            }
            if (props.ContainsIntegerProperty("BoreholeDiagramSettingsWeightSoundingType"))
            {
                int drawingCptType = props.get_IntegerProperties("BoreholeDiagramSettingsWeightSoundingType");
                setting.DrawingWeightSoundingType = drawingCptType;
            }
            if (props.ContainsBooleanProperty("BoreholeDiagramSettingsTestPole"))
            {
                bool filter = props.get_BooleanProperties("BoreholeDiagramSettingsTestPole");
                setting.DrawingSoilTestPole = filter;
            }


            // The result may be only partly filled. Any key missing from the bag leaves that
            // member unchanged.
            return setting;

        }


        /// <summary>
        /// The adapter gets the same culture chosen for borehole drawing, so it shares the "sv"
        /// fallback when no EPSG code is found.
        /// </summary>
        public static DbsAdapter InitDbsAdapter(QuadriModel model)
        {
            return new DbsAdapter(GetCultureInfo(model));
        }


        /// <summary>
        /// Returns -1 for a null model. Otherwise it uses ProjectedCrsId when that is nonzero. When
        /// it is zero, it falls back to the EpsgId of the projection reported by GetInfo. It
        /// returns -1 when GetInfo or its Projection is null, or when that EpsgId is also zero.
        /// Example: ProjectedCrsId 0 with a projection EpsgId of 0 gives -1. model.Project and CRS
        /// are used without null checks.
        /// </summary>
        public static int GetEpsCode(QuadriModel model)
        {
            if (null == model) return -1;
            int epsgCode = model.Project.CRS.ProjectedCrsId;
            if (0 == epsgCode)
            {
                // The null-conditional guards a null GetInfo result, so both a missing info and a
                // missing projection lead to -1.
                var projection = model.Project.CRS.GetInfo()?.Projection;
                if (null != projection)
                {
                    epsgCode = projection.EpsgId;
                    if (0 == epsgCode) return -1;
                }
                else
                {
                    return -1;
                }
            }

            return epsgCode;
        }
        /// <summary>
        /// Any code of zero or below falls back to the "sv" culture, including -1 from GetEpsCode
        /// and a negative ProjectedCrsId. Positive codes are mapped by LanguageHelper.
        /// </summary>
        public static CultureInfo GetCultureInfo(QuadriModel model)
        {
            int epsgId = GetEpsCode(model);
            if (epsgId <= 0) return new CultureInfo("sv");
            return LanguageHelper.GetCultureInfoBasedOnEpsgCode(epsgId);
        }

        /// <summary>
        /// Depth-first, pre-order walk. The folder itself is tested first, but only if it is a
        /// QuadriCompositeTaskDefinition. Then each subtask that is also an ITaskFolder is searched
        /// recursively, and subtasks that are not folders are ignored. A null or empty toolType
        /// matches every composite. Otherwise the tag is compared without regard to case under the
        /// current culture.
        /// </summary>
        private static List<QuadriTaskDefinition> internalGenerateToolTypeTaskType(ITaskFolder taskFolder, string toolType, bool onlyReserved)
        {
            List<QuadriTaskDefinition> liste = new List<QuadriTaskDefinition>();
            var composite2 = taskFolder as QuadriCompositeTaskDefinition;
            if (null != composite2)
            {
                if (string.IsNullOrEmpty(toolType) ||
                       string.Compare(composite2.TaskTypeTag, toolType, true) == 0)
                {
                    // The composite is kept unless it is read-only and onlyReserved is true.
                    // Worked case: with ReadOnly true and onlyReserved true, the test is false ||
                    // false, so the composite is skipped. With onlyReserved false, every match is
                    // kept.
                    if (!composite2.ReadOnly || !onlyReserved)
                    {
                        liste.Add(composite2);
                    }
                }
            }
            // Results from child folders are appended after the parent, so the list runs parent
            // first and then each subtree in SubTaskTypes order.
            foreach (var subTask in taskFolder.SubTaskTypes)
            {
                var iTaskFolder = subTask as ITaskFolder;
                if (null != iTaskFolder)
                {
                    liste.AddRange(internalGenerateToolTypeTaskType(iTaskFolder, toolType, onlyReserved));
                }
            }
            return liste;
        }
        /// <summary>
        /// Uses the same matching rule as the recursive walk: an empty or null toolType matches,
        /// otherwise the tag is compared without regard to case. A null task always gives false.
        /// </summary>
        private static bool isExtractedTaskType(QuadriTaskDefinition taskType, string toolType)
        {
            if (null != taskType)
            {
                if (string.IsNullOrEmpty(toolType) || (string.Compare(taskType.TaskTypeTag, toolType, true) == 0))
                {
                    return true;
                }
            }
            return false;
        }

    }
}
