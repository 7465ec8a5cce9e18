/*
 * Sets up a query control with a feature-type grid and, optionally, a location grid, both driven
 * by a single `ServerFeatureQuerySelectionController` built from the caller's selection and model.
 * The constructor disables the Tasks tab. `Initialize` must run before the control is useful: it
 * creates the grid setups, restores the feature-type grid's grouping, sorting, view mode and
 * hide-empty flag from saved settings, picks the active tab and syncs the select-all checkbox and
 * date picker. `StoreSettings` writes those five grid values back and saves them, and does nothing
 * until `Initialize` has run.
 */
using Cyvovo.Novapoint.Core.UI.Properties;
using Cyvovo.Beldalio.Core.UI;

namespace Cyvovo.Novapoint.Core.UI
{
	public class ServerFeatureQueryControl : QueryControlBase
	{
		public ServerFeatureQueryControl()
		{
			InitializeComponent ();
			DisabledTabPage (TabPages.Tasks);
			OverrideDirections (Resources.ServerFeatureQuery_Directions);
		}

		/// <summary>
		/// Throws `ArgumentNullException` if any argument is null, before any state is touched.
		/// </summary>
		public void Initialize
		(
			QuadriSelection selectionQuery,
			QuadriModel currentModel,
			ServerFeatureQuerySetupArgs setupArgs)
		{
			if (selectionQuery == null)
			{
				throw new System.ArgumentNullException("selectionQuery");
			}
			if (currentModel == null)
			{
				throw new System.ArgumentNullException("currentModel");
			}
			if (setupArgs == null)
			{
				throw new System.ArgumentNullException("setupArgs");
			}

			m_QueryController = new ServerFeatureQuerySelectionController(selectionQuery, currentModel.Project.CRS, false);

			// A single model query pair is shared by both grid setups.
			var modelQueries =
				new[]
				{
					new ModelQueryPair (currentModel, selectionQuery, true)
				};

			ClearGridSetups ();
			ServerFeatureQueryControlSettings settings = ServerFeatureQueryControlSettings.Default;

			// Make specific overrides per query type:

			m_FeatureTypeGridSetup = new FeatureTypeGridSetup
			                         (
			                          GridSelection, m_QueryController, modelQueries, instanceSupport: false,
			                          setupArgs.FeatureTypeIndex, setupArgs.FeatureTypeIdsOfInterest);
			// The values restored here are the ones `StoreSettings` last saved.
			ApplyGridSettings (
			                   m_FeatureTypeGridSetup,
			                   settings.FeatureTypeGrouping,
			                   settings.FeatureTypeGroupAscending,
			                   settings.FeatureTypeSorting,
			                   settings.FeatureTypeViewMode,
			                   settings.FeatureTypeHideEmpty);

			// The feature-type grid setup is pushed as the first entry of the features grid stack.
			m_FeaturesGridSetupStack.Push (m_FeatureTypeGridSetup);

			// Without a location query, `m_LocationGridSetup` is not assigned here, and the
			// Location tab is disabled instead.
			if (setupArgs.UseLocationQuery)
			{
				m_LocationGridSetup = new LocationGridSetup
				                      (
				                       GridSelection, m_QueryController, modelQueries,
				                       Cyvovo.Core.Application.ApplicationBase.Instance.InteractionManager);
			}
			else
			{
				DisabledTabPage (TabPages.Location);
			}

			// Make overrides for the active states:

			if (m_QueryController.FeaturesSelectionInUse)
			{
				// An active feature selection takes priority; the Location tab is chosen only if
				// location queries are enabled.
				ActivePage = TabPages.FeatureTypes;
			}
			else if (m_QueryController.LocationSelectionUnUse && setupArgs.UseLocationQuery)
			{
				ActivePage = TabPages.Location;
			}
			else
			{
				ActivePage = TabPages.None;
			}

			UpdateUIWithActiveSelectionState ();
			UpdateEnabledStates ();

			CheckBoxSelectAll.Checked = m_QueryController.SelectAll;

			System.DateTime? value = m_QueryController.DateOfInterest;
			DateTimePickerDateOfInterest.Checked = value.HasValue;
			// The picker's `Value` is assigned only when a date exists, so a null date leaves the
			// picker unchecked with its previous value.
			if (value.HasValue)
			{
				DateTimePickerDateOfInterest.Value = value.Value;
			}

			m_QueryController.Changed += QueryControllerChanged;
		}

		/// <summary>
		/// Store settings for the latest grid state
		/// </summary>
		protected override void StoreSettings ()
		{
			// A null `m_FeatureTypeGridSetup` means `Initialize` never ran, so there is no grid
			// state to save.
			if (m_FeatureTypeGridSetup == null)
			{
				// nothing to do.
				return;
			}

			ServerFeatureQueryControlSettings settings = ServerFeatureQueryControlSettings.Default;

			string grouping;
			bool ascending;
			string sorting;
			QueryGridViewModes viewMode;
			bool hideEmpty;
			// Reads back the same five values that `Initialize` applied through
			// `ApplyGridSettings`.
			GetGridSettings
			(
			 m_FeatureTypeGridSetup,
			 out grouping,
			 out ascending,
			 out sorting,
			 out viewMode,
			 out hideEmpty);
			settings.FeatureTypeGrouping = grouping;
			settings.FeatureTypeGroupAscending = ascending;
			settings.FeatureTypeSorting = sorting;
			settings.FeatureTypeViewMode = viewMode;
			settings.FeatureTypeHideEmpty = hideEmpty;

			settings.Save ();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ServerFeatureQueryControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "ServerFeatureQueryControl";
			this.ResumeLayout(false);
		}
		#endregion

		private System.ComponentModel.IContainer components;
	}
}
