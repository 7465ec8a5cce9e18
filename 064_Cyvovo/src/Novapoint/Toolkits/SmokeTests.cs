/*
 * Drives the running application through a scripted end-to-end pass. It arranges the main UI,
 * creates a binder and a single-user Quadri model in a temp folder, and fills the model with two
 * spatial features and a task whose result lists them. It then opens a 2D window and then a 3D
 * window on the model, unloads the model, closes the binder and deletes the folder. Each step logs
 * how long it took. The order matters: later steps use the binder and model that earlier steps
 * made current.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using log4net;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI.DivElements;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.Toolkits;

namespace Cyvovo.Novapoint.Toolkits
{
    /// <summary>
    /// Smoke tests for Novapoint, checking so that main user interface and features work.
    /// </summary>
    internal class SmokeTests
    {
        public SmokeTests()
        {
            // The UTC timestamp is to the second, so each run gets its own base name of the form
            // SmokeTest_ followed by yyyyMMddTHHmmssZ.
            UniqueName = $"SmokeTest_{DateTime.UtcNow:yyyyMMddTHHmmssZ}";
        }

        public void RunTests()
        {
            var runTestsStopwatch = Stopwatch.StartNew();
            s_Log.Info("Running smoke tests...");

            var folder = Path.Combine(Path.GetTempPath(), "QuadriSmokeTest");
            SetupUi();
            var binder = CreateBinder(folder);
            var model = CreateQuadriModel(folder, binder);
            OpenWindow(model, is3d: false);
            OpenWindow(model, is3d: true);
            UnloadModelAndCloseBinder(binder, model);

            s_Log.Info($"Cleaning up: deleting folder '{folder}'...");
            // This is reached only if every earlier step returned without throwing, and it removes
            // everything in the folder, not just the two files this run created.
            Directory.Delete(folder, recursive: true);

            s_Log.Info($"Smoke tests successfully run in {runTestsStopwatch.ElapsedMilliseconds} ms.");
        }

        private void SetupUi()
        {
            var setupUiStopwatch = Stopwatch.StartNew();
            s_Log.Info("Setting up UI...");
            ApplicationBase.Instance.MainForm.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            // The cast assumes the DevExpress ribbon driver, because CloseBackstage below is
            // called on that type.
            var ribbon = ApplicationBase.Instance.UI.Driver.RibbonDriver as DevExpressRibbonDriver;

            // Close backstage (the New... window that appears at the top by default).
            ribbon.CloseBackstage();

            // Show the property browser window.
            ApplicationBase.Instance.ActionManager.Find("Novapoint.Core.UI.PropertyPresentation.PropertyView.ShowProperties").Execute();

            // Open the model explorer bar and error window docking windows.
            ((UiFormBase)ApplicationBase.Instance.UI.WindowManager.FindView("ModelExplorerViewId")).Open();
            ((UiFormBase)ApplicationBase.Instance.UI.WindowManager.FindView("ErrorLogViewId")).Open();

            s_Log.Info($"Set up UI in {setupUiStopwatch.ElapsedMilliseconds} ms.");
        }

        private Binder CreateBinder(string folder)
        {
            var createBinderStopwatch = Stopwatch.StartNew();
            // UniqueName contains no dot, so ChangeExtension appends rather than replaces, giving
            // folder\SmokeTest_<timestamp>.npbinder.
            var binderPath = Path.ChangeExtension(Path.Combine(folder, UniqueName), ".npbinder");
            s_Log.Info($"Creating binder '{binderPath}'...");

            var binder = new Binder(binderPath);
            // The new binder is written to disk and then made the data manager's current model set
            // before any model is created.
            binder.Save(null);
            ApplicationBase.DataManager.CurrentModelSet = binder;

            s_Log.Info($"Created binder in {createBinderStopwatch.ElapsedMilliseconds} ms.");
            return binder;
        }

        private QuadriModel CreateQuadriModel(string folder, Binder binder)
        {
            var createModelStopwatch = Stopwatch.StartNew();

            // The model uses the same base name as the binder with the .QuadriModel extension, so
            // both files end up side by side in the run's folder.
            var modelPath = Path.ChangeExtension(Path.Combine(folder, UniqueName), ".QuadriModel");
            s_Log.Info($"Creating single user model '{modelPath}'...");
            var quadriCreateArgs = new QuadriCreateModelArgs(QuadriCreateModelArgs.CreationMethod.SingleUser, modelPath)
            {
                ProjectArgs =
                {
                    Owner = FileHandlingPolicies.QuadriDBOwner,
                    Producer = FileHandlingPolicies.QuadriDBProducer,
                    CRS = new CrsData {Library = "NONEm"}
                }
            };
            // The data manager creates the model, which is then added to the binder and made its
            // active model.
            var model = ApplicationBase.DataManager.CreateModel(quadriCreateArgs) as QuadriModel;
            binder.Models.Add(model);
            binder.ActiveModel = model;

            // Feature and task creation are bracketed by BeginUpdate and EndUpdate so that all
            // these changes form one batch before the model is saved.
            model.BeginUpdate();
            var featuresWithSpatials = CreateFeaturesWithSpatials(model);
            var task = CreateTaskWithResult(model, featuresWithSpatials);
            model.EndUpdate();

            model.Save();

            // This runs after EndUpdate and Save, so it chooses the committed task first and then
            // the curve feature, which sits at index 0.
            SelectManager.Instance.ItemChosen(task, ItemCombinationMethod.DeselectIfSelected);
            SelectManager.Instance.ItemChosen(featuresWithSpatials[0], ItemCombinationMethod.DeselectIfSelected);
            s_Log.Info($"Created single user model in {createModelStopwatch.ElapsedMilliseconds} ms.");
            return model;
        }

        /// <summary>
        /// Builds exactly two features, a 3D curve feature first and then a 3D point feature, and
        /// returns them in that order; CreateQuadriModel relies on index 0 being the curve feature.
        /// </summary>
        private List<QuadriFeatureItem> CreateFeaturesWithSpatials(QuadriModel model)
        {
            var features = new List<QuadriFeatureItem>();

            // Create a feature with a curve.
            var (curveFeatureTypeKey, curveSpatialType) =
                GetTypesWithSpatialType(model, QuadriSpatialType.SpatialCurve3D);
            // Each feature is created in its own fresh empty feature set taken from the project.
            var curveFeature = model.Project.GetEmptyFeatureSet().CreateNewFeature(curveFeatureTypeKey, true);
            var curveAttribute = curveFeature.SpatialAttributes.CreateNewAttribute(curveSpatialType.Id) as
                QuadriCurve3DAttribute;
            // Debug.Assert checks only in debug builds; the attribute type found for
            // SpatialCurve3D is expected to yield a curve attribute.
            Debug.Assert(curveAttribute != null);
            var curve = curveAttribute.Curves.CreateCurve(curveSpatialType);
            // A two-vertex line from (1, 2, 3) to (4, 5, 6) gives the curve its geometry.
            var lineString3D = new LineString3D
            {
                new Point3D(1, 2, 3),
                new Point3D(4, 5, 6)
            };
            curve.SetLineString3D(lineString3D);
            features.Add(curveFeature);

            // Create a feature with a 3D point.
            var (pointFeatureTypeKey, pointSpatialType) =
                GetTypesWithSpatialType(model, QuadriSpatialType.SpatialPoint3D);
            var pointFeature = model.Project.GetEmptyFeatureSet().CreateNewFeature(pointFeatureTypeKey, true);
            var pointAttribute = pointFeature.SpatialAttributes.CreateNewAttribute(pointSpatialType.Id) as
                QuadriPoint3DAttribute;
            Debug.Assert(pointAttribute != null);
            var point = pointAttribute.Points.CreatePoint(pointSpatialType);
            point.UpdatePoint3D(new Point3D(10, 11, 12));
            features.Add(pointFeature);

            return features;
        }

        /// <summary>
        /// Walks the project's feature types in enumeration order, skipping abstract ones because a
        /// concrete feature is created from the result. It returns the key of the first remaining
        /// type together with its first spatial attribute type whose SpatialType equals type. If no
        /// match exists, it throws SmokeTestException, which ends the whole run.
        /// </summary>
        private (int, QuadriSpatialAttributeType) GetTypesWithSpatialType(
            QuadriModel model,
            QuadriSpatialType type)
        {
            foreach (var featureTypeMapping in model.Project.FeatureTypes)
            {
                if (featureTypeMapping.Value.IsAbstract)
                {
                    continue;
                }

                var spatials = featureTypeMapping.Value.SpatialAttributeTypes;
                for (var i = 0; i < spatials.Count; i++)
                {
                    var spatialAttributeType = spatials[i];
                    if (spatialAttributeType.SpatialType == type)
                    {
                        return (featureTypeMapping.Key, spatialAttributeType);
                    }
                }
            }

            throw new SmokeTestException($"Could not find a feature type with spatial type '{type}'.");
        }

        /// <summary>
        /// Creates a task definition named SmokeTestFeatures from the general design serializer and
        /// adds one execution. That execution's result is set to an instance query over exactly the
        /// given features, and the definition is returned so it can be selected.
        /// </summary>
        private QuadriTaskDefinition CreateTaskWithResult(QuadriModel model, List<QuadriFeatureItem> features)
        {
            var serializer = new GeneralDesignTaskSerializer();
            var task = model.TaskRoot.CreateTaskDefinition(serializer.Definition, "SmokeTestFeatures");
            var execution = task.CreateTaskExecution(serializer);
            execution.ResultQuery = QuadriFeatureQuery.CreateInstanceQuery(features);
            return task;
        }

        private void OpenWindow(QuadriModel model, bool is3d)
        {
            var openWindowStopwatch = Stopwatch.StartNew();
            var windowType = is3d ? "3D" : "2D";
            s_Log.Info($"Opening {windowType} window...");
            // The action id is built from the window type; for example, is3d true gives an id
            // ending in OSG.Window3D after the colon.
            var action = ApplicationBase.Instance.ActionManager.Find(
                $"Cyvovo.Novapoint.Core.UI.CreateWindowGroupAction:Cyvovo.Novapoint.Core.UI.OSG.Window{windowType}");
            action.Execute(model);
            s_Log.Info($"Opened {windowType} window in {openWindowStopwatch.ElapsedMilliseconds} ms.");
        }

        private void UnloadModelAndCloseBinder(Binder binder, QuadriModel model)
        {
            var unloadAndCloseStopwatch = Stopwatch.StartNew();
            s_Log.Info("Unloading Quadri model and closing binder...");
            // Unloads the model and empties the binder's model list, then makes the binder current
            // again and saves it, so an empty binder is on disk. CloseBinder takes no binder
            // argument, so setting CurrentModelSet just before it points the close at this binder.
            binder.UnloadModel(model);
            binder.Models.Clear();
            ApplicationBase.DataManager.CurrentModelSet = binder;
            binder.Save(null);

            BinderActions.CloseBinder();

            s_Log.Info($"Unloaded Quadri model and closed binder in {unloadAndCloseStopwatch.ElapsedMilliseconds} ms.");
        }

        /// <summary>
        /// Set once in the constructor and used as the base name of both the binder and the model
        /// file.
        /// </summary>
        public string UniqueName { get; }

        /// <summary>
        /// A single logger shared by all instances, named after the declaring class found through
        /// reflection.
        /// </summary>
        private static readonly ILog s_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
