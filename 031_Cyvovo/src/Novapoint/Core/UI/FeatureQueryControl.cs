/*
 * Hosts a feature query user interface for one model and one selection query, and gives location
 * feature shapes a read-only grid row. The initializer validates its arguments and builds one
 * SingleModelSelectionController. Task, feature type and location grid setups all share that
 * controller, as does the global attribute filter. The initializer then opens a tab page that
 * matches the selection already in use and copies the controller's select-all flag and date of
 * interest into the controls. It subscribes to the controller's Changed event last. The grid row
 * builds its description text once and caches it.
 */
using System;
using Divelements.SandGrid;

using Cyvovo.Core.Application;
using Cyvovo.Core.Collections;

namespace Cyvovo.Novapoint.Core.UI
{
	public class FeatureQueryControl : QueryControlBase
	{
		public FeatureQueryControl()
		{
			InitializeComponent();
        }

        /// <summary>
        /// Uses FeatureQuerySetupArgs.Empty, so the caller gets the default setup options.
        /// </summary>
        public void InitializeSingleModelSelection(QuadriModel quadriModel, QuadriSelection selectionQuery)
        {
            InitializeSingleModelSelection(quadriModel, selectionQuery, FeatureQuerySetupArgs.Empty);
        }

        /// <summary>
        /// Throws ArgumentNullException if any of the three arguments is null, before any existing
        /// state is replaced.
        /// </summary>
        public void InitializeSingleModelSelection(QuadriModel quadriModel, QuadriSelection selectionQuery, FeatureQuerySetupArgs setupArgs)
        {
            if (quadriModel == null)
            {
                throw new ArgumentNullException(nameof(quadriModel));
            }

            if (selectionQuery == null)
            {
                throw new ArgumentNullException(nameof(selectionQuery));
            }

            if (setupArgs == null)
            {
                throw new ArgumentNullException(nameof(setupArgs));
            }

            // The controller is created first because every grid setup and the global filter below
            // take this same instance.
            m_QueryController = new SingleModelSelectionController(
                quadriModel,
                selectionQuery,
                setupArgs.UseProcessBasedSelection,
                 setupArgs.ReadOnlyMode);

            var modelQueryPairs = new[]
            {
                new ModelQueryPair(quadriModel, selectionQuery, true)
            };

            // Existing grid setups are cleared before the new ones are created.
            ClearGridSetups();

            var settings = FeatureQueryControlSettings.Default;
            m_TaskGridSetup = new TaskGridSetup(
                GridSelection,
                m_QueryController,
                modelQueryPairs,
                setupArgs.ExcludedTaskTypes,
                setupArgs.ExcludedTasks,
                taskSelectablePredicate: setupArgs.TaskSelectablePredicate );
            // Content is loaded before ApplyGridSettings, so the task settings are applied to rows
            // that already exist.
            m_TaskGridSetup.LoadContent();

            ApplyGridSettings(
                m_TaskGridSetup,
                settings.TaskGrouping,
                settings.TaskGroupAscending,
                settings.TaskSorting,
                settings.TaskViewMode,
                settings.TaskHideEmpty);

            // The task and feature type setups both route sub-setup pushes through
            // GridSetupPushSubSetup. The location setup gets no such hook here.
            m_TaskGridSetup.PushSubSetup = GridSetupPushSubSetup;

            m_FeatureTypeGridSetup = new FeatureTypeGridSetup(
                GridSelection,
                m_QueryController,
                modelQueryPairs);
            // Read-only mode goes both into the controller and onto the shared GridSelection grid.
            GridSelection.ReadOnly = setupArgs.ReadOnlyMode;

            ApplyGridSettings(
                m_FeatureTypeGridSetup,
                settings.FeatureTypeGrouping,
                settings.FeatureTypeGroupAscending,
                settings.FeatureTypeSorting,
                settings.FeatureTypeViewMode,
                settings.FeatureTypeHideEmpty);

            // Create the location grid setup
            m_LocationGridSetup = new LocationGridSetup(
                GridSelection,
                m_QueryController,
                modelQueryPairs,
                ApplicationBase.Instance.InteractionManager);

            m_FeatureTypeGridSetup.PushSubSetup = GridSetupPushSubSetup;

            // Each root setup goes on its own stack. These become the base levels for the pushes
            // routed through GridSetupPushSubSetup.
            m_TaskGridSetupStack.Push(m_TaskGridSetup);

            m_FeaturesGridSetupStack.Push(m_FeatureTypeGridSetup);

            globalAttributeFilter.Init(new GlobalFeatureTypeFilterGridSetup(globalAttributeFilter.grid, m_QueryController, modelQueryPairs));

            // Select page with items
            if (m_QueryController.TaskSelectionInUse || m_QueryController.ProcessBasedQuery)
            {
                // The checks run in order, and the first match wins. If both a task or
                // process-based selection and a feature selection are in use, the Tasks page
                // opens.
                ActivePage = TabPages.Tasks;
            }
            else if (m_QueryController.FeaturesSelectionInUse)
            {
                ActivePage = TabPages.FeatureTypes;
            }
            else if (m_QueryController.LocationSelectionUnUse)
            {
                ActivePage = TabPages.Location;
            }
            else
            {
                // Make sure no page is focused.
                ActivePage = TabPages.None;
            }

            UpdateUIWithActiveSelectionState();
            UpdateEnabledStates();

            // In case of process based query
            // the CheckBoxSelectAll may have been automatically set to checked already.
            // Therefore we should only change it if needed.
            CheckBoxSelectAll.Checked = m_QueryController.SelectAll;

            // The picker is checked only when the controller has a date. Its Value is left
            // unchanged when the controller has none.
            var dateOfInterest = m_QueryController.DateOfInterest;
            DateTimePickerDateOfInterest.Checked = dateOfInterest.HasValue;
            if (dateOfInterest.HasValue)
            {
                DateTimePickerDateOfInterest.Value = dateOfInterest.Value;
            }

            // The handler is attached only after the controls have been filled from the
            // controller.
            m_QueryController.Changed += QueryControllerChanged;
        }

        /// <summary>
        /// Disposes the designer components container when disposing is true, then defers to the
        /// base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}

		private System.ComponentModel.IContainer components = null;
	}

	/// <summary>
	/// Grid row class for location feature shapes.
	/// </summary>
	internal sealed class FeatureShapeGridRow : LocationGridRowBase
    {
		/// <summary>
		/// The base class stores the setup and the shape. The Shape property below casts that
		/// stored shape back to QuadriLocationFeatureShape.
		/// </summary>
		public FeatureShapeGridRow(ModelQuerySetup setup, QuadriLocationFeatureShape featureShape)
            : base(setup, featureShape)
        {
        }

        /// <summary>
        /// Returns the shape.
        /// </summary>
        public new QuadriLocationFeatureShape Shape
        {
            get
            {
                return (QuadriLocationFeatureShape)base.Shape;
            }
        }

        public override object Description
        {
            get
            {
                // Once set, the cached text is returned, so the project query below runs at most
                // once per row after it succeeds.
                if (m_Description != null)
                {
                    return m_Description;
                }

                QuadriFeatureItem feature = Shape.Feature;
                if (feature == null)
                {
                    // Get it from the project...
                    QuadriFeatureQuery featureQuery = new QuadriFeatureQuery(Setup.Model.ModelId)
                    {
                        SelectAll = false,
                        SelectAllLocations = true
                    };
                    // The query selects one feature type and adds only this feature's instance id
                    // under it, with SelectAll off. At most the one matching feature is expected,
                    // and only the first item is used.
                    featureQuery.SelectedFeatureTypes.Add(Shape.FeatureTypeId).FeatureInstanceIDs.Add(Shape.FeatureId);
                    var features = Setup.Model.Project.GetFeatures(featureQuery, true);
                    if (features.Count > 0)
                    {
                        feature = features.GetItem(0);
                    }
                }

                // If no feature is found, the text is built from the ids. For example, type 12 and
                // feature 345 give "12/345".
                m_Description = feature?.ToString() ?? string.Format("{0}/{1}", Shape.FeatureTypeId, Shape.FeatureId);
				return m_Description;
			}
        }

        public override string TypeText
        {
            get
            {
                return Properties.Resources.LocationShapeTypeFeature;
            }
        }

        public override bool AllowEditing
        {
            get
            {
                // Editing is always reported as disabled, and the setter ignores whatever value is
                // assigned.
                return false;
            }
            set
            {
                // Value is always false so we don't care about value here.
            }
        }

        public override void ApplyFilter(string filterText, GridColumn groupColumn, bool showEmptyRows)
        {
            // Always visible if the filter is empty.
            var filterOut = !string.IsNullOrEmpty(filterText);

            // The row stays visible only when filterText is null or empty. groupColumn and
            // showEmptyRows are not used.
            SetFilteredOut(filterOut);
        }

		#region...Fields...

		/// <summary>
		/// Holds the cached Description text. It is null until the getter first runs.
		/// </summary>
		private string m_Description;

		#endregion
	}
}
