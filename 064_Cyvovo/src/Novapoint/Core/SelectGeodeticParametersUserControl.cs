/*
 * Provides a WinForms control where the user picks a coordinate reference system, either as one
 * compound entry or as a separate projected and vertical pair, and reports the choice through
 * SelectedCrs. Callers supply data through DefineUserSelection or DefineUserSelections, which
 * build a GeodeticParametersContainer and pass it to SetSelections. The container and the three
 * m_Selected ids are the shared state that UpdateUI, FillComboBox and the Select methods turn into
 * combo contents and selections. Each combo lists recently chosen ids first, then a separator
 * entry and the full sorted list. The recent ids are read from application settings and written
 * back as semicolon-separated lists of at most five ids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quadri.GeodeticParameters;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// The combos stay empty until a container arrives through one of the DefineUserSelection
	/// methods; until then the Update methods return without changing anything.
	/// </summary>
	public class SelectGeodeticParametersUserControl : UserControl
	{
		#region Constructor and Fields

		/// <summary>
		/// Construct the user control.
		/// </summary>
		public SelectGeodeticParametersUserControl()
		{
			InitializeComponent();
			// The settings reads below are skipped when the process path contains devenv.exe, so
			// the control can be built by the designer host without touching stored settings.
			if (InDesignMode) return;

			// Each recent list starts empty here, because field initializers run before this body.
			// It then receives the ids SaveSelectionInSettings wrote in an earlier run, in saved
			// order, newest first.
			m_InitialLatestSelectedCompounds = InitializeInitialCrsSelection(Settings.Default.LatestSelectedCompoundGeodeticParameterValues, m_InitialLatestSelectedCompounds);
			m_InitialLatestSelectedVerticals = InitializeInitialCrsSelection(Settings.Default.LatestSelectedVerticalGeodeticParameterValues, m_InitialLatestSelectedVerticals);
			m_InitialLatestSelectedProjecteds = InitializeInitialCrsSelection(Settings.Default.LatestSelectedProjectedGeodeticParameterValues, m_InitialLatestSelectedProjecteds);
		}

		/// <summary>
		/// The maximum number of selections remembered in the memoize settings.
		/// </summary>
		private const int MaxNumRememberedSettings = 5;

		/// <summary>
		/// Latest selected Compound Crs.
		/// </summary>
		private readonly List<int> m_InitialLatestSelectedCompounds = new List<int>();

		/// <summary>
		/// Latest selected Projected Crs.
		/// </summary>
		private readonly List<int> m_InitialLatestSelectedProjecteds = new List<int>();

		/// <summary>
		/// Latest selected Vertical Crs.
		/// </summary>
		private readonly List<int> m_InitialLatestSelectedVerticals = new List<int>();

		/// <summary>
		/// Supports automated constructor.
		/// </summary>
		private bool InDesignMode => Application.ExecutablePath.ToLower().Contains("devenv.exe");

		/// <summary>
		/// Which order to present the selections?
		/// </summary>
		private SortOrders SortOrder => (radioButtonSortByNames.Checked ? SortOrders.Name : SortOrders.Id);

		/// <summary>
		/// Parameters container
		/// </summary>
		[Bindable(false)]
		[Browsable(false)]
		[Category("Sets the values the user can select among. Normally set run-time, and not in designer.")]
		[DefaultValue(null)]
		[Description("Specifies which Compound Parameters the user can select among")]
		[Localizable(false)]
		[ParenthesizePropertyName(true)]
		public GeodeticParametersContainer ParametersContainer { get; private set; }

		/// <summary>
		/// The CRS the user has selected, or null if dialog is cancelled
		/// </summary>
		public ICrsData SelectedCrs => new CrsData
		                               {
			                               ProjectedCrsId = m_SelectedProjectedValue,
			                               VerticalCrsId = m_SelectedVerticalValue,
			                               CompoundCrsId = m_SelectedCompoundValue,
			                               Library = !string.IsNullOrEmpty(m_CrsDataSelected?.Library) ? m_CrsDataSelected?.Library : "EPSG"
		                               };

		/// <summary>
		/// The primary method for initializing previously selected CRS's
		/// </summary>
		private static List<int> InitializeInitialCrsSelection(string initialLatestSelectedCompoundGeodeticParameterValues, IEnumerable<int> initialList)
		{
			// Copies the given ids, then appends each parsed entry in order. Empty segments from
			// leading, trailing or doubled semicolons are skipped, as are non-numeric entries, and
			// duplicates are kept. Example: "12;;x;7" with an empty initial list gives [12, 7].
			var initialCompoundCrsSequence = new List<int>(initialList);
			foreach (var s in initialLatestSelectedCompoundGeodeticParameterValues.Split(';'))
			{
				if (s.Length > 0 && int.TryParse(s, out var id)) initialCompoundCrsSequence.Add(id);
			}
			return initialCompoundCrsSequence;
		}

		/// <summary>
		/// An utility method to maintain memoize sequences.
		/// </summary>
		/// <returns>Sequence of crs Id strings</returns>
		private static string SaveSelectionInSettings(IEnumerable<int> initialList, GeodeticParameter_BaseClass crs)
		{
			// The passed list is copied, not changed. Callers store only the returned string in
			// Settings, so the in-memory recent list keeps the order it was loaded with.
			var value = "";
			var compoundCrsSequence = new List<int>(initialList);
			// Only a positive id is promoted. A null crs, or an id of zero or less, leaves the
			// order as it is, and the list is still trimmed and formatted.
			if (crs?.Id > 0)
			{
				// Locates the most recent selection
				if (compoundCrsSequence.Contains(crs.Id)) compoundCrsSequence.Remove(crs.Id);
				// Removing the id before inserting it at the front keeps that id once and newest
				// first. Example: [30, 10, 20] with id 10 gives [10, 30, 20]; after trimming from
				// the end, [9, 1, 2, 3, 4, 5] loses 5.
				compoundCrsSequence.Insert(0, crs.Id);
			}

			// Volumnn reduction
			while (compoundCrsSequence.Count > MaxNumRememberedSettings) compoundCrsSequence.RemoveAt(compoundCrsSequence.Count - 1);

			// Formats the string for settings
			foreach (var id in compoundCrsSequence)
			{
				// A separator goes before every id except the first. So [9, 1, 2] becomes "9;1;2",
				// and an empty list yields an empty string, which InitializeInitialCrsSelection
				// reads back as no ids.
				if (value.Length > 0) value += ";";
				value += id.ToString();
			}
			return value;
		}

		#endregion


		#region Loading

		private void SelectGeodeticParametersUserControl_Load(object sender, EventArgs e)
		{
			// UpdateUI fills the combos and applies the stored ids. Here a selection stored by
			// SetSelections before the control was loaded takes effect.
			UpdateUI();

			// A compound id of zero means no compound was chosen, so the control starts in
			// independent projected/vertical mode. The radio assignments after
			// EnableCompoundSelection decide the final checked state. Each one that changes a
			// button raises radioButtonSelectionType_CheckedChanged.
			if (m_SelectedCompoundValue == 0)
			{
				EnableCompoundSelection(false);
				radioButtonSelectByCompoundValue.Checked = false;
				radioButtonSelectValuesIndependently.Checked = true;
			}
			else
			{
				EnableCompoundSelection(true);
				radioButtonSelectValuesIndependently.Checked = false;
				radioButtonSelectByCompoundValue.Checked = true;
			}
			// From here on, SetSelections applies new ids at once through SetSelectionsByIds
			// instead of leaving them for this handler.
			m_UserControlLoaded = true;
		}
		private void UpdateCbCompoundGeodeticParameters(int forceId = -1)
		{
			// Without a container there is nothing to list, so the combo keeps its current items.
			if (ParametersContainer == null) return;
			var items = new List<GeodeticParameter_GenericControlItem>(ParametersContainer.CompoundGeodeticParameters.Select(compound => new GeodeticParameter_GenericControlItem(compound)));
			var valuesToHide = new List<int>();
			// Ids on the manager's hide list are collected so they are kept out of the recent
			// group. The one equal to forceId is instead fetched from the manager's full catalogue
			// and appended to the items, so a hidden CRS can still be shown and selected when it
			// is requested by id.
			foreach (var gpId in GeodeticParameterManager.CompoundGeodeticParametersToHide)
			{
				// forceId defaults to -1, so a call without it never matches, and every hidden id
				// goes to valuesToHide.
				if (forceId > 0 && gpId == forceId)
				{
					// Let this item slip through
					var matched = GeodeticParameterManager.Instance.AllCompoundGeodeticParameters.FirstOrDefault(compound => compound.Id == forceId);
					if (matched != null) items.Add(new GeodeticParameter_GenericControlItem(matched));
				}
				else valuesToHide.Add(gpId);
			}
			// FillComboBox sorts the items and rebuilds the combo, which clears any earlier
			// selection in it.
			FillComboBox(GeodeticParameterTypes.Compound, CbCompoundGeodeticParameters, m_InitialLatestSelectedCompounds, valuesToHide, items);

		}
		private void UpdateCbProjectedGeodeticParameters(int forceId = -1)
		{
			if (ParametersContainer == null) return;
			// Same steps as the compound version, against the container's projected list and the
			// projected hide ids.
			var items = new List<GeodeticParameter_GenericControlItem>(ParametersContainer.ProjectedGeodeticParameters.Select(projected => new GeodeticParameter_GenericControlItem(projected)));
			var valuesToHide = new List<int>();
			foreach (var gpId in GeodeticParameterManager.ProjectedGeodeticParametersToHide)
			{
				if (forceId > 0 && gpId == forceId)
				{
					// Let this item slip through
					var matched = GeodeticParameterManager.Instance.AllProjectedGeodeticParameters.FirstOrDefault(projected => projected.Id == forceId);
					if (matched != null) items.Add(new GeodeticParameter_GenericControlItem(matched));
				}
				else valuesToHide.Add(gpId);
			}
			FillComboBox(GeodeticParameterTypes.Projected, CbProjectedGeodeticParameters, m_InitialLatestSelectedProjecteds, valuesToHide, items);
		}
		private void UpdateCbVerticalGeodeticParameters(int forceId = -1)
		{
			if (ParametersContainer == null) return;
			// Same steps as the compound version, against the container's vertical list and the
			// vertical hide ids.
			var items = new List<GeodeticParameter_GenericControlItem>(ParametersContainer.VerticalGeodeticParameters.Select(vertical => new GeodeticParameter_GenericControlItem(vertical)));
			var valuesToHide = new List<int>();
			foreach (var gpId in GeodeticParameterManager.VerticalGeodeticParametersToHide)
			{
				if (forceId > 0 && gpId == forceId)
				{
					// Let this item slip through
					var matched = GeodeticParameterManager.Instance.AllVerticalGeodeticParameters.FirstOrDefault(vertical => vertical.Id == forceId);
					if (matched != null) items.Add(new GeodeticParameter_GenericControlItem(matched));
				}
				else valuesToHide.Add(gpId);
			}
			FillComboBox(GeodeticParameterTypes.Vertical, CbVerticalGeodeticParameters, m_InitialLatestSelectedVerticals, valuesToHide, items);
		}

		/// <summary>
		/// Update user interface
		/// </summary>
		private void UpdateUI()
		{
			// All three combos are rebuilt in the current sort order. The order used is recorded,
			// so radioButtonSortMode_CheckedChanged can tell whether a rebuild is due.
			if (ParametersContainer != null)
			{
				UpdateCbProjectedGeodeticParameters();
				UpdateCbVerticalGeodeticParameters();
				UpdateCbCompoundGeodeticParameters();
				m_PresentedSortOrder = SortOrder;
			}
			// Runs even without a container, so the stored ids are applied again to whatever items
			// the combos already hold.
			SetSelectionsByIds();

			// A properties button is usable only while its combo has at least one item; the
			// separator entry counts as an item.
			buttonPropertiesProjected.Enabled = CbProjectedGeodeticParameters.Items.Count > 0;
			buttonPropertiesVertical.Enabled = CbVerticalGeodeticParameters.Items.Count > 0;
			buttonPropertiesCompound.Enabled = CbCompoundGeodeticParameters.Items.Count > 0;
		}

		/// <summary>
		/// Rebuilds one combo as two groups: first the recently selected parameters, looked up by
		/// id in the container, then a separator and the full list. Both groups are sorted with the
		/// comparison that SortOrder picks.
		/// </summary>
		private void FillComboBox(GeodeticParameterTypes geodeticParameterType,
		                          ComboBox cb,
		                          IEnumerable<int> latestSelectedValues,
		                          IEnumerable<int> valuesToHide,
		                          List<GeodeticParameter_GenericControlItem> items)
		{
			var latestSelectedItems = new List<GeodeticParameter_GenericControlItem>();
			var selectedGpIds = new List<int>(latestSelectedValues);
			// A trailing item with id 0 is treated as the none entry. Its id goes to the head of
			// the recent ids and the item leaves the full list, so it appears in the top group if
			// the container lookup returns it.
			if (items.Count > 0 && items[items.Count - 1].GeodeticParameter != null && items[items.Count - 1].GeodeticParameter.Id == 0)
			{
				// Let @ none alternative (zero) pass through local scrutiny, to avoid the need of altering data sources.
				selectedGpIds.Insert(0, 0);
				items.RemoveAt(items.Count - 1);
			}
			var hideGpIds = new List<int>(valuesToHide);
			// Hidden ids are skipped. Ids for which the lookup returns null are left out, so
			// recent ids that the current container lacks do not appear.
			foreach (var gpId in selectedGpIds)
			{
				if (hideGpIds.Contains(gpId)) continue;
				GeodeticParameter_BaseClass gp = null;
				switch (geodeticParameterType)
				{
					// Projected and vertical lookups always use the "EPSG" library here; compound
					// lookups take only the id.
					case GeodeticParameterTypes.Projected: gp = ParametersContainer.FindProjectedGeodeticParameter("EPSG", gpId, false); break;
					case GeodeticParameterTypes.Vertical: gp = ParametersContainer.FindVerticalGeodeticParameter("EPSG", gpId, false); break;
					case GeodeticParameterTypes.Compound: gp = ParametersContainer.FindCompoundGeodeticParameter(gpId, false); break;
				}
				if (gp != null) latestSelectedItems.Add(new GeodeticParameter_GenericControlItem(gp));
			}

			// Sorting the recent group replaces the newest-first order kept in settings with the
			// chosen display order.
			latestSelectedItems.Sort(SortOrder == SortOrders.Id ? GeodeticParameter_GenericControlItem.IdComparison : GeodeticParameter_GenericControlItem.NameComparison);
			items.Sort(SortOrder == SortOrders.Id ? GeodeticParameter_GenericControlItem.IdComparison : GeodeticParameter_GenericControlItem.NameComparison);

			// Clearing the items also drops the current selection, which callers restore through
			// the Select methods afterwards.
			cb.Items.Clear();
			cb.Items.AddRange(latestSelectedItems.ToArray());
			AddAllItemsToComboBox(cb, items, latestSelectedItems);
		}
		private void AddAllItemsToComboBox(ComboBox cb, List<GeodeticParameter_GenericControlItem> items, List<GeodeticParameter_GenericControlItem> latestSelectedItems)
		{
			foreach (var ggItem in items)
			{
				// Searches for the first item that is not already in the recent group. Only if one
				// exists is anything added, and then the whole sorted list goes in, including
				// items already shown above. Example: recent [A, B] with items [A, B, C] gives A,
				// B, separator, A, B, C, while items [A, B] alone add nothing after the recent
				// group.
				var proceed = latestSelectedItems.All(llItem => llItem.GeodeticParameter.Id != ggItem.GeodeticParameter.Id);
				if (proceed)
				{
					// The separator is an item whose parameter is null. The Select methods and the
					// selection handlers ignore it because they check GeodeticParameter for null.
					if (latestSelectedItems.Count > 0 && items.Count > 0)
						cb.Items.Add(new GeodeticParameter_GenericControlItem(null)); // Space outside selection
						
					// Whole staggering sequence
					cb.Items.AddRange(items.ToArray());
					break;
				}
			}
		}

		/// <summary>
		/// Enable / disable the "enable compound selection" radio buttons
		/// and wether to set them to be checked or not.
		/// </summary>
		/// <param name="enable">Enable?</param>
		private void EnableCompoundSelection(bool enable)
		{
			// Compound mode is possible only when the compound combo has items. Otherwise the mode
			// panel is disabled and independent mode is forced, whatever enable says.
			var enableCompound = CbCompoundGeodeticParameters.Items.Count > 0;
			panelSelectionTypes.Enabled = enableCompound;
			// Changing Checked raises radioButtonSelectionType_CheckedChanged, which calls back
			// into this method with the same mode.
			radioButtonSelectByCompoundValue.Checked = (enableCompound && enable);
			radioButtonSelectValuesIndependently.Checked = !radioButtonSelectByCompoundValue.Checked;
			// The compound label, combo and button are moved onto the projected controls'
			// positions, so they take that place while the projected and vertical controls are
			// hidden.
			labelCompound.Location = labelProjected.Location;
			CbCompoundGeodeticParameters.Location = CbProjectedGeodeticParameters.Location;
			buttonPropertiesCompound.Location = buttonPropertiesProjected.Location;
			labelCompound.Visible = CbCompoundGeodeticParameters.Visible = buttonPropertiesCompound.Visible = (enableCompound && enable);
			labelProjected.Visible = CbProjectedGeodeticParameters.Visible = buttonPropertiesProjected.Visible = !(enableCompound && enable);
			labelVertical.Visible = CbVerticalGeodeticParameters.Visible = buttonPropertiesVertical.Visible = !(enableCompound && enable);
		}

		/// <summary>
		/// An id is selected only if an item with that id is in its combo, after a hidden id has
		/// been forced in. An unknown id leaves that combo's selection unchanged. A change raises
		/// the SelectedIndexChanged handlers, which update the stored ids and settings.
		/// </summary>
		public void SetIdsIfValid(int projectedId, int verticalId, int compoundId)
		{
			SelectProjectedGeodeticParameterItem(projectedId);
			SelectVerticalGeodeticParameterItem(verticalId);
			SelectCompoundGeodeticParameterItem(compoundId);
		}

		/// <summary>
		/// Select a Projected item in the combo box
		/// </summary>
		/// <param name="id">Id of projected geodetic parameter.</param>
		private void SelectProjectedGeodeticParameterItem(int id)
		{
			// A hidden id would be missing from the list, so the combo is rebuilt with forceId to
			// let that one item in before searching.
			if (GeodeticParameterManager.ProjectedGeodeticParametersToHide.Contains(id)) UpdateCbProjectedGeodeticParameters(id);
			foreach (GeodeticParameter_GenericControlItem p in CbProjectedGeodeticParameters.Items)
			{
				// Matching by id skips the separator, whose parameter is null. The first match
				// wins, which is the recent-group copy when an id appears in both groups.
				if (p.GeodeticParameter != null && p.GeodeticParameter.Id == id)
				{
					CbProjectedGeodeticParameters.SelectedItem = p;
					break;
				}
			}
		}

		/// <summary>
		/// Select a Vertical item in the combo box
		/// </summary>
		/// <param name="id">Id of vertical geodetic parameter.</param>
		private void SelectVerticalGeodeticParameterItem(int id)
		{
			// Same steps as the projected case, for the vertical combo.
			if (GeodeticParameterManager.VerticalGeodeticParametersToHide.Contains(id)) UpdateCbVerticalGeodeticParameters(id);
			foreach (GeodeticParameter_GenericControlItem p in CbVerticalGeodeticParameters.Items)
			{
				if (p.GeodeticParameter != null && p.GeodeticParameter.Id == id)
				{
					CbVerticalGeodeticParameters.SelectedItem = p;
					break;
				}
			}
		}

		/// <summary>
		/// Select a Compound item in the combo box
		/// </summary>
		/// <param name="id">Id of compound geodetic parameter.</param>
		private void SelectCompoundGeodeticParameterItem(int id)
		{
			// Same steps as the projected case, for the compound combo.
			if (GeodeticParameterManager.CompoundGeodeticParametersToHide.Contains(id)) UpdateCbCompoundGeodeticParameters(id);
			foreach (GeodeticParameter_GenericControlItem p in CbCompoundGeodeticParameters.Items)
			{
				if (p.GeodeticParameter != null && p.GeodeticParameter.Id == id)
				{
					CbCompoundGeodeticParameters.SelectedItem = p;
					break;
				}
			}
		}
		#endregion Loading


		#region Handling the Onwards Event Handlers


		/// <summary>
		/// These events are forcibly triggered when changing projected and vertical crs comboboxes.
		/// </summary>
		private bool m_IgnoreSetPropertyObject = false;

		/// <summary>
		/// The currently present object in the properties grid
		/// </summary>
		private GeodeticParameter_BaseClass m_ObjectToShowInProperty = null;

		#region Radio buttons selection type

		/// <summary>
		/// Both radio buttons share this handler, so it runs for the button being unchecked and for
		/// the one being checked. The work depends only on the compound button's state, so both
		/// runs give the same layout.
		/// </summary>
		private void radioButtonSelectionType_CheckedChanged(object sender, EventArgs e)
		{
			if (radioButtonSelectByCompoundValue.Checked)
			{
				EnableCompoundSelection(true);
				CbCompoundGeodeticParameters.Focus();
				// Entering compound mode applies the current compound choice again. That selects
				// its projected and vertical parts and records the compound id.
				CompoundGeodeticParameters_SelectedIndexChanged(sender, e);
			}
			else
			{
				EnableCompoundSelection(false);
				CbProjectedGeodeticParameters.Focus();
			}

		}
		#endregion Radio buttons selection type

		#region Projected

		private void ProjectedGeodeticParameters_Enter(object sender, EventArgs e)
		{
			// Focusing a combo points the properties form at that combo's current item.
			SetPropertyObject(CbProjectedGeodeticParameters.SelectedItem);
		}
		private void ProjectedGeodeticParameters_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The separator, or no selection at all, leaves the stored ids and settings unchanged,
			// but still clears the properties object.
			var gcItem = (GeodeticParameter_GenericControlItem)CbProjectedGeodeticParameters.SelectedItem;
			if (gcItem?.GeodeticParameter != null)
			{
				// Any independent choice drops the compound id, so SelectedCrs then reports the
				// projected and vertical ids with compound 0.
				m_SelectedCompoundValue = 0;
				m_SelectedProjectedValue = gcItem.GeodeticParameter.Id;
				// Settings are written and persisted on every selection, including selections
				// raised by code through SetSelectionsByIds or by a compound choice.
				Settings.Default.LatestSelectedProjectedGeodeticParameterValues = SaveSelectionInSettings(m_InitialLatestSelectedProjecteds, gcItem.GeodeticParameter);
				Settings.Default.Save();
			}
			SetPropertyObject(gcItem);
		}
		#endregion Projected


		#region Vertical
		private void VerticalGeodeticParameters_Enter(object sender, EventArgs e)
		{
			SetPropertyObject(CbVerticalGeodeticParameters.SelectedItem);
		}
		private void VerticalGeodeticParameters_SelectedIndexChanged(object sender, EventArgs e)
		{
			var gcItem = (GeodeticParameter_GenericControlItem)CbVerticalGeodeticParameters.SelectedItem;
			if (gcItem?.GeodeticParameter != null)
			{
				m_SelectedCompoundValue = 0;
				m_SelectedVerticalValue = gcItem.GeodeticParameter.Id;
				// Same save steps as the projected handler, for the vertical recent list.
				Settings.Default.LatestSelectedVerticalGeodeticParameterValues = SaveSelectionInSettings(m_InitialLatestSelectedVerticals, gcItem.GeodeticParameter);
				Settings.Default.Save();
			}
			SetPropertyObject(gcItem);
		}
		#endregion Vertical


		#region Compound
		private void CompoundGeodeticParameters_Enter(object sender, EventArgs e)
		{
			SetPropertyObject(CbCompoundGeodeticParameters.SelectedItem);
		}
		private void CompoundGeodeticParameters_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Outside compound mode, changes in the compound combo are ignored.
			if (radioButtonSelectByCompoundValue.Checked)
			{
				var gcItem = (GeodeticParameter_GenericControlItem)CbCompoundGeodeticParameters.SelectedItem;
				if (gcItem?.GeodeticParameter != null)
				{
					var compound = gcItem.GeodeticParameter as GeodeticParameter_Compound;
					if (compound != null)
					{
						// While the parts are being selected, their handlers must not repoint the
						// properties form. The flag makes SetPropertyObject skip those calls.
						m_IgnoreSetPropertyObject = true; // To avoid roundtrip
						SelectProjectedGeodeticParameterItem(compound.ReferencedProjectedGeodeticParameterId);
						SelectVerticalGeodeticParameterItem(compound.ReferencedVerticalGeodeticParameterId);
						m_IgnoreSetPropertyObject = false;

						// This is set after the part selections because their SelectedIndexChanged
						// handlers reset m_SelectedCompoundValue to 0. Swapping the order would
						// lose the compound id.
						m_SelectedCompoundValue = compound.Id;
						Settings.Default.LatestSelectedCompoundGeodeticParameterValues = SaveSelectionInSettings(m_InitialLatestSelectedCompounds, compound);
						Settings.Default.Save();
					}
				}
				// This also runs for the separator, so the properties form then shows nothing.
				SetPropertyObject(gcItem);
			}
		}
		#endregion Compound

		/// <summary>
		/// Set the selection in the UI has been changed by some other mean than user keyboard/ mouse interaction.
		/// </summary>
		private void SetSelectionsByIds()
		{
			// The compound is selected first, then the parts. The handlers these selections raise
			// may change the m_Selected fields, so later calls and the compound check at the end
			// see the updated values.
			SelectCompoundGeodeticParameterItem(m_SelectedCompoundValue);
			SelectVerticalGeodeticParameterItem(m_SelectedVerticalValue);
			SelectProjectedGeodeticParameterItem(m_SelectedProjectedValue);
			EnableCompoundSelection(m_SelectedCompoundValue > 0);
		}

		#endregion


		#region  Scripting

		/// <summary>
		/// Parameters container
		/// </summary>
		private GeodeticParametersContainer.CreateOptions m_DefinedParameters;

		/// <summary>
		/// Projected CRS data selected.
		/// </summary>
		private int m_SelectedProjectedValue;

		/// <summary>
		/// Vertical CRS data selected.
		/// </summary>
		private int m_SelectedVerticalValue;

		/// <summary>
		/// Compound CRS data selected.
		/// </summary>
		private int m_SelectedCompoundValue;

		/// <summary>
		/// Show crs data selected.
		/// </summary>
		private ICrsData m_CrsDataSelected;

		/// <summary>
		/// Show source name
		/// </summary>
		private string m_SourceName;

		/// <summary>
		/// Set at the end of the Load handler. Before that, SetSelections only stores ids, and the
		/// Load handler applies them through UpdateUI.
		/// </summary>
		private bool m_UserControlLoaded;

		/// <summary>
		/// Set the selections, which the porgrammer has scripted.
		/// </summary>
		/// <param name="paramContainer">Parameter container used for this decision.</param>
		/// <param name="selectedProjected">Pre-selection of projected.</param>
		/// <param name="selectedVertical">Pre-selection of vertical.</param>
		private void SetSelections(GeodeticParametersContainer paramContainer, GeodeticParameter_Projected selectedProjected, GeodeticParameter_Vertical selectedVertical)
		{
			ParametersContainer = paramContainer;
			m_ObjectToShowInProperty = selectedProjected;
			m_SelectedCompoundValue = 0;
			if (selectedProjected != null)
			{
				m_SelectedProjectedValue = selectedProjected.Id;
				// Appending the scripted id to the recent list makes it appear in the combo's top
				// group. A zero id, or one already listed, is not added.
				if (selectedProjected.Id != 0 && !m_InitialLatestSelectedProjecteds.Contains(selectedProjected.Id)) m_InitialLatestSelectedProjecteds.Add(selectedProjected.Id);
			}
			else m_SelectedProjectedValue = 0;
			if (selectedVertical != null)
			{
				m_SelectedVerticalValue = selectedVertical.Id;
				if (selectedVertical.Id != 0 && !m_InitialLatestSelectedVerticals.Contains(selectedVertical.Id)) m_InitialLatestSelectedVerticals.Add(selectedVertical.Id);
			}
			else m_SelectedVerticalValue = 0;
			// FinalizeUI then shows again the panels that DefineUserSelection hid while loading.
			if (m_UserControlLoaded) SetSelectionsByIds();
			FinalizeUI();
		}
		private void SetSelections(GeodeticParametersContainer paramContainer, GeodeticParameter_Compound selectedCompound)
		{
			// This runs before the new container is stored, so the mode switch is judged on the
			// compound combo's items from the previous fill.
			EnableCompoundSelection(true);
			ParametersContainer = paramContainer;
			m_ObjectToShowInProperty = selectedCompound;
			m_SelectedProjectedValue = 0;
			m_SelectedVerticalValue = 0;
			if (selectedCompound != null)
			{
				m_SelectedCompoundValue = selectedCompound.Id;
				if (selectedCompound.Id != 0 && !m_InitialLatestSelectedCompounds.Contains(selectedCompound.Id)) m_InitialLatestSelectedCompounds.Add(selectedCompound.Id);
				// With a null compound, all three stored ids end up 0 and the combos are not
				// reselected here.
				if (m_UserControlLoaded) SetSelectionsByIds();
			}
			else m_SelectedCompoundValue = 0;
			FinalizeUI();
		}


		/// <summary>
		/// Scripts possible user selections.
		/// </summary>
		/// <param name="possibleSelections">Collection of possible selections. If dialog is closed without a selection, the last Crs in the list is chosen.</param>
		/// <param name="crsDataSelected">Here is the selection</param>
		/// <param name="sourceName">Tells from where we presently work, e.g. "ConversionFileEditor".</param>
		public void DefineUserSelections(List<ICrsData> possibleSelections, ICrsData crsDataSelected, string sourceName)
		{
			var projecteds = new List<GeodeticParameter_Projected>();
			var verticals = new List<GeodeticParameter_Vertical>();
			var compounds = new List<GeodeticParameter_Compound>();
			var geodetics = new List<GeodeticParameter_Geodetic>();
			// The selected CRS is appended to the caller's list so its ids get placeholders too;
			// the list passed in grows by one item on each call.
			possibleSelections.Add(crsDataSelected);
			// Each distinct non-zero id becomes one placeholder named "<Unknown>" with the source
			// name as origin; FindId keeps repeats out. Example: possible [{P 100, V 200, C 0}, {P
			// 100, V 0, C 0}] plus selected {P 0, V 0, C 300} give projecteds [100], verticals
			// [200], compounds [300].
			foreach (var selection in possibleSelections)
			{
				if (selection.ProjectedCrsId != 0 && GeodeticParameter_Projected.FindId(projecteds, selection.ProjectedCrsId) == null)
				{
					projecteds.Add(new GeodeticParameter_Projected
					               {
						               Origin = sourceName,
						               Id = selection.ProjectedCrsId,
						               Name = "<Unknown>"
					               });
				}
				if (selection.VerticalCrsId != 0 && GeodeticParameter_Vertical.FindId(verticals, selection.VerticalCrsId) == null)
				{
					verticals.Add(new GeodeticParameter_Vertical
					              {
						              Origin = sourceName,
						              Id = selection.VerticalCrsId,
						              Name = "<Unknown>"
					              });
				}
				if (selection.CompoundCrsId != 0 && GeodeticParameter_Compound.FindId(compounds, selection.CompoundCrsId) == null)
				{
					compounds.Add(new GeodeticParameter_Compound
					              {
						              Origin = sourceName,
						              Id = selection.CompoundCrsId,
						              Name = "<Unknown>"
					              });
				}
			}
			// The placeholder lists are set on a container created with default options.
			var paramsContainer = GeodeticParametersContainer.Create(default(GeodeticParametersContainer.CreateOptions));
			paramsContainer.SetGeodeticParameters(projecteds.ToArray(), verticals.ToArray(), compounds.ToArray(), geodetics.ToArray());
			// Compound mode is used when compound placeholders exist and the selection either
			// names a compound or names neither a projected nor a vertical CRS. In the example
			// above this selects compound 300. Otherwise the projected and vertical ids are looked
			// up among the placeholders.
			if (compounds.Count > 0 && (crsDataSelected.CompoundCrsId != 0 || (crsDataSelected.ProjectedCrsId == 0 && crsDataSelected.VerticalCrsId == 0)))
				SetSelections(paramsContainer, GeodeticParameter_Compound.FindId(compounds, crsDataSelected.CompoundCrsId));
			else
				SetSelections(paramsContainer, 
			              GeodeticParameter_Projected.FindId(projecteds, crsDataSelected.ProjectedCrsId), 
			              GeodeticParameter_Vertical.FindId(verticals, crsDataSelected.VerticalCrsId));
		}

		/// <summary>
		/// Calls upon the parameters container ancestor to load parameters from the specified dataset to the current source name
		/// </summary>
		public void DefineUserSelection(GeodeticParametersContainer.CreateOptions definedParameters, ICrsData crsDataSelected, string sourceName)
		{
			// A repeated call with equal options, CRS data and source name returns at once, so the
			// container is not created again.
			if (definedParameters == m_DefinedParameters && crsDataSelected.IsEqual(m_CrsDataSelected) && string.CompareOrdinal(m_SourceName, sourceName) == 0) return;
			m_DefinedParameters = definedParameters;
			m_CrsDataSelected = crsDataSelected;
			m_SourceName = sourceName;

			// The selector panels are hidden and the wait label is shown. Invalidate and Update
			// repaint the control now, before the container is created on this thread, and
			// FinalizeUI restores the panels afterwards.
			panelSelectionTypes.Visible = false;
			panelSortMode.Visible = false;
			tableLayoutPanelCrs.Visible = false;
			labelWaitInfo.Visible = true;
			Invalidate();
			Update();

			paramsContainer_ClassInitialized(GeodeticParametersContainer.Create(definedParameters));
		}

		/// <summary>
		/// Load the specified parameters
		/// </summary>
		public void DefineUserSelection(List<GeodeticParameter_Projected> projecteds, List<GeodeticParameter_Vertical> verticals, List<GeodeticParameter_Compound> compounds, List<GeodeticParameter_Geodetic> geodetics, ICrsData crsDataOriginal)
		{
			// This overload skips the equality check and leaves m_DefinedParameters and
			// m_SourceName as they were. A later call of the other overload therefore compares
			// against those older values.
			m_CrsDataSelected = crsDataOriginal;
			paramsContainer_ClassInitialized(GeodeticParametersContainer.Create(projecteds, verticals, compounds, geodetics));
		}

		/// <summary>
		/// Make the user control read only
		/// </summary>
		public void SetReadOnly()
		{
			// Only the combos and radio buttons are disabled; the properties buttons stay usable.
			CbProjectedGeodeticParameters.Enabled = false;
			CbVerticalGeodeticParameters.Enabled = false;
			CbCompoundGeodeticParameters.Enabled = false;
			radioButtonSortByCodes.Enabled = false;
			radioButtonSortByNames.Enabled = false;
			radioButtonSelectByCompoundValue.Enabled = false;
			radioButtonSelectValuesIndependently.Enabled = false;
		}

		#endregion Scripting

		#region General layout
		private void paramsContainer_ClassInitialized(GeodeticParametersContainer paramsContainer)
		{
			// The container's four lists are copied and written back through SetGeodeticParameters
			// before the selection is applied.
			var projecteds = new List<GeodeticParameter_Projected>(paramsContainer.ProjectedGeodeticParameters);
			var verticals = new List<GeodeticParameter_Vertical>(paramsContainer.VerticalGeodeticParameters);
			var compounds = new List<GeodeticParameter_Compound>(paramsContainer.CompoundGeodeticParameters);
			var geodetics = new List<GeodeticParameter_Geodetic>(paramsContainer.GeodeticGeodeticParameters);

			// m_CrsDataSelected must be set before this runs. Its library and ids locate the
			// preselected parameters, whereas FillComboBox looks up projected and vertical ids
			// under "EPSG".
			var selectedProjected = paramsContainer.FindProjectedGeodeticParameter(m_CrsDataSelected.Library, m_CrsDataSelected.ProjectedCrsId, true);
			var selectedVertical = paramsContainer.FindVerticalGeodeticParameter(m_CrsDataSelected.Library, m_CrsDataSelected.VerticalCrsId, true);
			var selectedCompound = paramsContainer.FindCompoundGeodeticParameter(m_CrsDataSelected.CompoundCrsId, true);
			// A positive compound id selects compound mode. Otherwise the projected and vertical
			// parameters found above are used, and SetSelections accepts either as null.
			if (m_CrsDataSelected.CompoundCrsId > 0)
			{
				paramsContainer.SetGeodeticParameters(projecteds.ToArray(), verticals.ToArray(), compounds.ToArray(), geodetics.ToArray());
				SetSelections(paramsContainer, selectedCompound);
			}
			else
			{
				paramsContainer.SetGeodeticParameters(projecteds.ToArray(), verticals.ToArray(), compounds.ToArray(), geodetics.ToArray());
				SetSelections(paramsContainer, selectedProjected, selectedVertical);
			}
			// UpdateUI rebuilds the combos and reselects the stored ids, so the combos are filled
			// here even before the Load handler has run.
			UpdateUI();
			FinalizeUI();
		}

		private void FinalizeUI()
		{
			// Runs after the selection logic and enables panelSelectionTypes in every case,
			// including when EnableCompoundSelection disabled it for an empty compound combo.
			labelWaitInfo.Visible = false;
			panelSelectionTypes.Enabled = true;
			panelSelectionTypes.Visible = true;
			panelSortMode.Enabled = true;
			panelSortMode.Visible = true;
			tableLayoutPanelCrs.Enabled = true;
			tableLayoutPanelCrs.Visible = true;
		}

		/// <summary>
		/// Which mode do we work under.
		/// </summary>
		private enum SortOrders
		{
			/// <summary>
			/// None is only the starting value of m_PresentedSortOrder. Because SortOrder never
			/// returns None, the first comparison in radioButtonSortMode_CheckedChanged always
			/// differs.
			/// </summary>
			None, 
			Id,
			Name
		}

		/// <summary>
		/// The presently working sorting mode
		/// </summary>
		private SortOrders m_PresentedSortOrder = SortOrders.None;

		/// <summary>
		/// Sets the sort order by the user's selection.
		/// </summary>
		private void radioButtonSortMode_CheckedChanged(object sender, EventArgs e)
		{
			// Both sort buttons raise CheckedChanged when the user switches. Once UpdateUI has
			// recorded the new order, the second event finds no difference, so with a container
			// the lists are rebuilt once.
			if (m_PresentedSortOrder != SortOrder)
			{
				UpdateUI();
				// UpdateUI lays out the controls by the stored compound id; this call restores the
				// layout for the mode the user has checked.
				EnableCompoundSelection(radioButtonSelectByCompoundValue.Checked);
			}
		}
		#endregion General layout


		#region Properties

		/// <summary>
		/// A modeless dialog to show object properties
		/// </summary>
		private GeodeticParameterPropertiesForm m_PropertiesForm;

		/// <summary>
		/// Show propertis dialog
		/// </summary>
		private void buttonPropertiesProjected_Click(object sender, EventArgs e)
		{
			// When the user closes the modeless form it is disposed, so IsPropertiesDialogOpen
			// turns false and a new form is created here.
			if (!IsPropertiesDialogOpen) OpenPropertiesDialog();
			SetPropertyObject(CbProjectedGeodeticParameters.SelectedItem);
		}

		/// <summary>
		/// Show propertis dialog
		/// </summary>
		private void buttonPropertiesVertical_Click(object sender, EventArgs e)
		{
			if (!IsPropertiesDialogOpen) OpenPropertiesDialog();
			SetPropertyObject(CbVerticalGeodeticParameters.SelectedItem);
		}

		/// <summary>
		/// Show propertis dialog
		/// </summary>
		private void buttonPropertiesCompound_Click(object sender, EventArgs e)
		{
			if (!IsPropertiesDialogOpen) OpenPropertiesDialog();
			SetPropertyObject(CbCompoundGeodeticParameters.SelectedItem);
		}

		/// <summary>
		/// Defines the object to let the property grid show.
		/// </summary>
		/// <param name="item">Selected item in combo box</param>
		private void SetPropertyObject(object item)
		{
			// While a compound selection cascades to its parts, this call is skipped, so the form
			// keeps its object until the compound handler sets it.
			if (!m_IgnoreSetPropertyObject)
			{
				// The cast expects a GeodeticParameter_GenericControlItem or null, the only kinds
				// of item the combos hold; the separator yields a null object.
				var gcItem = (GeodeticParameter_GenericControlItem)item;
				m_ObjectToShowInProperty = (gcItem == null ? null : gcItem.GeodeticParameter);
				// A closed form is not reopened here. Only the stored object changes, and
				// OpenPropertiesDialog shows that object when it is called.
				if (IsPropertiesDialogOpen) m_PropertiesForm.SelectedObject = m_ObjectToShowInProperty;
			}
		}

		private bool IsPropertiesDialogOpen => m_PropertiesForm != null && !m_PropertiesForm.IsDisposed;

		/// <summary>
		/// Opens the properties dialog
		/// </summary>
		private void OpenPropertiesDialog()
		{
			m_PropertiesForm = new GeodeticParameterPropertiesForm();
			// The form is shown modeless with the control's Parent as owner, then given the object
			// chosen so far.
			m_PropertiesForm.Show(Parent);
			m_PropertiesForm.SelectedObject = m_ObjectToShowInProperty;
		}

		#endregion


		#region Component Designer generated code

		/// <summary>
		/// No component is assigned to this container in InitializeComponent, so it stays null and
		/// Dispose skips it.
		/// </summary>
		private IContainer components = null;
		private Panel panelSelectionTypes;
		private Label label4;
		private RadioButton radioButtonSelectByCompoundValue;
		private RadioButton radioButtonSelectValuesIndependently;
		private Panel panelSortMode;
		private Label label2;
		private RadioButton radioButtonSortByCodes;
		private RadioButton radioButtonSortByNames;
		private Label labelWaitInfo;
		private TableLayoutPanel tableLayoutPanelCrs;
		private Label label3;
		private Button buttonPropertiesCompound;
		private Label labelProjected;
		/// <summary>
		/// Placed on its own row by the designer, but moved onto the projected combo's location by
		/// EnableCompoundSelection.
		/// </summary>
		private ComboBox CbCompoundGeodeticParameters;
		private ComboBox CbProjectedGeodeticParameters;
		private Label labelCompound;
		private ComboBox CbVerticalGeodeticParameters;
		private Button buttonPropertiesVertical;
		private Button buttonPropertiesProjected;
		private Label labelVertical;
		private TableLayoutPanel tableLayoutPanel1;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Only components is released here; the child controls in Controls are disposed by
			// base.Dispose.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(SelectGeodeticParametersUserControl));
			tableLayoutPanel1 = new TableLayoutPanel();
			panelSortMode = new Panel();
			label2 = new Label();
			radioButtonSortByCodes = new RadioButton();
			radioButtonSortByNames = new RadioButton();
			tableLayoutPanelCrs = new TableLayoutPanel();
			label3 = new Label();
			labelProjected = new Label();
			CbCompoundGeodeticParameters = new ComboBox();
			CbProjectedGeodeticParameters = new ComboBox();
			labelCompound = new Label();
			CbVerticalGeodeticParameters = new ComboBox();
			buttonPropertiesProjected = new Button();
			labelVertical = new Label();
			buttonPropertiesCompound = new Button();
			buttonPropertiesVertical = new Button();
			labelWaitInfo = new Label();
			panelSelectionTypes = new Panel();
			label4 = new Label();
			radioButtonSelectByCompoundValue = new RadioButton();
			radioButtonSelectValuesIndependently = new RadioButton();
			tableLayoutPanel1.SuspendLayout();
			panelSortMode.SuspendLayout();
			tableLayoutPanelCrs.SuspendLayout();
			panelSelectionTypes.SuspendLayout();
			SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
			tableLayoutPanel1.Controls.Add(panelSortMode, 0, 1);
			tableLayoutPanel1.Controls.Add(tableLayoutPanelCrs, 0, 3);
			tableLayoutPanel1.Controls.Add(labelWaitInfo, 0, 0);
			tableLayoutPanel1.Controls.Add(panelSelectionTypes, 0, 2);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// panelSortMode
			// 
			resources.ApplyResources(panelSortMode, "panelSortMode");
			panelSortMode.Controls.Add(label2);
			panelSortMode.Controls.Add(radioButtonSortByCodes);
			panelSortMode.Controls.Add(radioButtonSortByNames);
			panelSortMode.Name = "panelSortMode";
			// 
			// label2
			// 
			resources.ApplyResources(label2, "label2");
			label2.Name = "label2";
			// 
			// radioButtonSortByCodes
			// 
			resources.ApplyResources(radioButtonSortByCodes, "radioButtonSortByCodes");
			radioButtonSortByCodes.Checked = true;
			radioButtonSortByCodes.Name = "radioButtonSortByCodes";
			radioButtonSortByCodes.TabStop = true;
			radioButtonSortByCodes.UseVisualStyleBackColor = true;
			radioButtonSortByCodes.CheckedChanged += radioButtonSortMode_CheckedChanged;
			// 
			// radioButtonSortByNames
			// 
			resources.ApplyResources(radioButtonSortByNames, "radioButtonSortByNames");
			radioButtonSortByNames.Name = "radioButtonSortByNames";
			radioButtonSortByNames.TabStop = true;
			radioButtonSortByNames.UseVisualStyleBackColor = true;
			radioButtonSortByNames.CheckedChanged += radioButtonSortMode_CheckedChanged;
			// 
			// tableLayoutPanelCrs
			// 
			resources.ApplyResources(tableLayoutPanelCrs, "tableLayoutPanelCrs");
			tableLayoutPanelCrs.Controls.Add(label3, 0, 0);
			tableLayoutPanelCrs.Controls.Add(labelProjected, 0, 1);
			tableLayoutPanelCrs.Controls.Add(CbCompoundGeodeticParameters, 0, 6);
			tableLayoutPanelCrs.Controls.Add(CbProjectedGeodeticParameters, 0, 2);
			tableLayoutPanelCrs.Controls.Add(labelCompound, 0, 5);
			tableLayoutPanelCrs.Controls.Add(CbVerticalGeodeticParameters, 0, 4);
			tableLayoutPanelCrs.Controls.Add(buttonPropertiesProjected, 1, 2);
			tableLayoutPanelCrs.Controls.Add(labelVertical, 0, 3);
			tableLayoutPanelCrs.Controls.Add(buttonPropertiesCompound, 1, 6);
			tableLayoutPanelCrs.Controls.Add(buttonPropertiesVertical, 1, 4);
			tableLayoutPanelCrs.Name = "tableLayoutPanelCrs";
			// 
			// label3
			// 
			resources.ApplyResources(label3, "label3");
			label3.Name = "label3";
			// 
			// labelProjected
			// 
			resources.ApplyResources(labelProjected, "labelProjected");
			labelProjected.BackColor = Color.Transparent;
			tableLayoutPanelCrs.SetColumnSpan(labelProjected, 2);
			labelProjected.Name = "labelProjected";
			// 
			// CbCompoundGeodeticParameters
			// 
			resources.ApplyResources(CbCompoundGeodeticParameters, "CbCompoundGeodeticParameters");
			CbCompoundGeodeticParameters.DropDownStyle = ComboBoxStyle.DropDownList;
			CbCompoundGeodeticParameters.FormattingEnabled = true;
			CbCompoundGeodeticParameters.Name = "CbCompoundGeodeticParameters";
			CbCompoundGeodeticParameters.SelectedIndexChanged += CompoundGeodeticParameters_SelectedIndexChanged;
			CbCompoundGeodeticParameters.Enter += CompoundGeodeticParameters_Enter;
			// 
			// CbProjectedGeodeticParameters
			// 
			resources.ApplyResources(CbProjectedGeodeticParameters, "CbProjectedGeodeticParameters");
			CbProjectedGeodeticParameters.DropDownStyle = ComboBoxStyle.DropDownList;
			CbProjectedGeodeticParameters.FormattingEnabled = true;
			CbProjectedGeodeticParameters.Name = "CbProjectedGeodeticParameters";
			CbProjectedGeodeticParameters.SelectedIndexChanged += ProjectedGeodeticParameters_SelectedIndexChanged;
			CbProjectedGeodeticParameters.Enter += ProjectedGeodeticParameters_Enter;
			// 
			// labelCompound
			// 
			resources.ApplyResources(labelCompound, "labelCompound");
			labelCompound.BackColor = Color.Transparent;
			tableLayoutPanelCrs.SetColumnSpan(labelCompound, 2);
			labelCompound.Name = "labelCompound";
			// 
			// CbVerticalGeodeticParameters
			// 
			resources.ApplyResources(CbVerticalGeodeticParameters, "CbVerticalGeodeticParameters");
			CbVerticalGeodeticParameters.DropDownStyle = ComboBoxStyle.DropDownList;
			CbVerticalGeodeticParameters.FormattingEnabled = true;
			CbVerticalGeodeticParameters.Name = "CbVerticalGeodeticParameters";
			CbVerticalGeodeticParameters.SelectedIndexChanged += VerticalGeodeticParameters_SelectedIndexChanged;
			CbVerticalGeodeticParameters.Enter += VerticalGeodeticParameters_Enter;
			// 
			// buttonPropertiesProjected
			// 
			resources.ApplyResources(buttonPropertiesProjected, "buttonPropertiesProjected");
			buttonPropertiesProjected.Name = "buttonPropertiesProjected";
			buttonPropertiesProjected.UseVisualStyleBackColor = true;
			buttonPropertiesProjected.Click += buttonPropertiesProjected_Click;
			// 
			// labelVertical
			// 
			resources.ApplyResources(labelVertical, "labelVertical");
			labelVertical.BackColor = Color.Transparent;
			tableLayoutPanelCrs.SetColumnSpan(labelVertical, 2);
			labelVertical.Name = "labelVertical";
			// 
			// buttonPropertiesCompound
			// 
			resources.ApplyResources(buttonPropertiesCompound, "buttonPropertiesCompound");
			buttonPropertiesCompound.Name = "buttonPropertiesCompound";
			buttonPropertiesCompound.UseVisualStyleBackColor = true;
			buttonPropertiesCompound.Click += buttonPropertiesCompound_Click;
			// 
			// buttonPropertiesVertical
			// 
			resources.ApplyResources(buttonPropertiesVertical, "buttonPropertiesVertical");
			buttonPropertiesVertical.Name = "buttonPropertiesVertical";
			buttonPropertiesVertical.UseVisualStyleBackColor = true;
			buttonPropertiesVertical.Click += buttonPropertiesVertical_Click;
			// 
			// labelWaitInfo
			// 
			resources.ApplyResources(labelWaitInfo, "labelWaitInfo");
			labelWaitInfo.Name = "labelWaitInfo";
			// 
			// panelSelectionTypes
			// 
			panelSelectionTypes.Controls.Add(label4);
			panelSelectionTypes.Controls.Add(radioButtonSelectByCompoundValue);
			panelSelectionTypes.Controls.Add(radioButtonSelectValuesIndependently);
			resources.ApplyResources(panelSelectionTypes, "panelSelectionTypes");
			panelSelectionTypes.Name = "panelSelectionTypes";
			// 
			// label4
			// 
			resources.ApplyResources(label4, "label4");
			label4.Name = "label4";
			// 
			// radioButtonSelectByCompoundValue
			// 
			resources.ApplyResources(radioButtonSelectByCompoundValue, "radioButtonSelectByCompoundValue");
			radioButtonSelectByCompoundValue.Checked = true;
			radioButtonSelectByCompoundValue.Name = "radioButtonSelectByCompoundValue";
			radioButtonSelectByCompoundValue.TabStop = true;
			radioButtonSelectByCompoundValue.UseVisualStyleBackColor = true;
			radioButtonSelectByCompoundValue.CheckedChanged += radioButtonSelectionType_CheckedChanged;
			// 
			// radioButtonSelectValuesIndependently
			// 
			resources.ApplyResources(radioButtonSelectValuesIndependently, "radioButtonSelectValuesIndependently");
			radioButtonSelectValuesIndependently.Name = "radioButtonSelectValuesIndependently";
			radioButtonSelectValuesIndependently.TabStop = true;
			radioButtonSelectValuesIndependently.UseVisualStyleBackColor = true;
			radioButtonSelectValuesIndependently.CheckedChanged += radioButtonSelectionType_CheckedChanged;
			// 
			// SelectGeodeticParametersUserControl
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Dpi;
			BackColor = SystemColors.ControlLightLight;
			Controls.Add(tableLayoutPanel1);
			Name = "SelectGeodeticParametersUserControl";
			Load += SelectGeodeticParametersUserControl_Load;
			tableLayoutPanel1.ResumeLayout(false);
			tableLayoutPanel1.PerformLayout();
			panelSortMode.ResumeLayout(false);
			panelSortMode.PerformLayout();
			tableLayoutPanelCrs.ResumeLayout(false);
			tableLayoutPanelCrs.PerformLayout();
			panelSelectionTypes.ResumeLayout(false);
			panelSelectionTypes.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion
	}
}
