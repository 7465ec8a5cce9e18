/*
 * Binds one QuadriSelection query to a query control, turning check-box edits on feature types and
 * single features, location shape edits, a date of interest and a select-all switch into changes
 * on the query's FeatureQuery. Each edit runs between BeginUpdateQuery and EndUpdateQuery, which
 * wrap the query's own update bracket and raise a nesting counter. While that counter or
 * m_SelectionUpdating is set, the query's Changed event is swallowed, and the editing method calls
 * NotifyChange itself. OnChanged recomputes FeatureQuery.SelectAll before the base raises the
 * change. The handler is hooked in the constructor and unhooked in Dispose.
 */
using System;
using Cyvovo.Core.CoordinateOperations;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core;
using Cyvovo.Core.Math;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    ///   Selection query expression in the FeatureQueryControl
    /// </summary>
    internal abstract class FeatureQuerySelectionControllerBase : QueryControllerBase
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Instance variables

        /// <summary>
        /// Indeterminate means the SelectAll setter has not been used yet; after that it holds the
        /// last value set, which UpdateSelectAll prefers over its own guess.
        /// </summary>
        private CheckState m_ExplicitSelectAll = CheckState.Indeterminate;
        private readonly ICrsData m_Crs;
        /// <summary>
        /// Nesting depth of BeginUpdateQuery/EndUpdateQuery pairs; while above zero,
        /// SelectionQueryChanged ignores query events.
        /// </summary>
        private int m_UpdateQueryCount;

        /// <summary>
        /// True only while UpdateSelectAll runs, so that the SelectAll flag it writes is not echoed
        /// back as another change notification.
        /// </summary>
        protected bool m_SelectionUpdating;

        #endregion

        #region Construction

        protected FeatureQuerySelectionControllerBase(QuadriSelection selectionQuery, ICrsData crs, bool processBasedQuery, bool readOnly) : base(processBasedQuery, readOnly)
        {
            if (selectionQuery == null) throw new ArgumentNullException("selectionQuery");
            if (crs == null) throw new ArgumentNullException("crs");
            SelectionQuery = selectionQuery;
            m_Crs = crs;

            // Keeps this controller subscribed to the query until Dispose removes the handler.
            SelectionQuery.Changed += SelectionQueryChanged;
        } 
        #endregion

        #region Properties

        public QuadriSelection SelectionQuery { get; private set; }
        #endregion

        #region Overrides of QueryControllerBase

        public override CheckState GetFeatureTypeCheckState(QuadriFeatureTypeItem featureTypeItem)
        {
            if (featureTypeItem == null) throw new ArgumentNullException("featureTypeItem");

            // With SelectAll on, every type reads Unchecked, so the type boxes show only an
            // explicit selection.
            if (SelectionQuery.FeatureQuery.SelectAll)
			    return CheckState.Unchecked;

            // The query reads a type it does not hold as None (listed with no mode): such a type is not selected.
            if (!FeatureTypeSelection.Contains(featureTypeItem.FeatureTypeId))
                return CheckState.Unchecked;

            // Include maps to Checked; IncludeOnlySelectedFeatures and None map to Indeterminate,
            // as a partial pick; Exclude and any other mode map to Unchecked.
            switch (FeatureTypeSelection.GetSelectionMode(featureTypeItem.FeatureTypeId))
                {
                    case FeatureTypeSelectionMode.Include:
                        return CheckState.Checked;
                    case FeatureTypeSelectionMode.IncludeOnlySelectedFeatures:
                    case FeatureTypeSelectionMode.None:
                        return CheckState.Indeterminate;
                    default:
                        return CheckState.Unchecked;
                
            }
        }

        public override void SetFeatureTypeChecked(QuadriFeatureTypeItem featureTypeItem, bool checkedValue)
        {
            EnsureNotReadOnly();

            if (featureTypeItem == null) throw new ArgumentNullException("featureTypeItem");

            var mode = FeatureTypeSelection.GetSelectionMode(featureTypeItem.FeatureTypeId);

            // These early returns skip the update bracket and notification when the mode already
            // matches; unchecking a type in IncludeOnlySelectedFeatures mode still sets it to
            // Exclude.
            if (checkedValue && mode == FeatureTypeSelectionMode.Include)
                return;

            if (!checkedValue && mode == FeatureTypeSelectionMode.Exclude)
                return;

            BeginUpdateQuery();

            FeatureTypeSelection.SetSelectionMode(featureTypeItem. FeatureTypeId, checkedValue ? FeatureTypeSelectionMode.Include : FeatureTypeSelectionMode.Exclude);

            NotifyChange();

			EndUpdateQuery();
        }

        public override bool FeaturesSelectionInUse
        {
            // True only when select-all is off and the type selection holds an effective choice.
            get { return SelectionQuery.FeatureQuery.SelectAll == false && FeatureTypeSelection.ContainsEffectiveSelection(); }
        }
        public override bool LocationSelectionUnUse
        {
             // True when the query is limited to its location shapes rather than all locations.
             get { return SelectionQuery.FeatureQuery.SelectAllLocations == false; }
        }

        public override CheckState GetFeatureCheckState(QuadriFeatureItem featureItem)
        {
            if (featureItem == null) throw new ArgumentNullException("featureItem");

            if (FeatureTypeSelection.Contains(featureItem.FeatureTypeId))
            {
                SelectedFeatureType selectedFeatureType = FeatureTypeSelection[featureItem.FeatureTypeId];

                // A feature counts as checked only under IncludeOnlySelectedFeatures with its id
                // listed; features of a type in Include mode read Unchecked.
                if ((selectedFeatureType.SelectionMode == FeatureTypeSelectionMode.IncludeOnlySelectedFeatures) &&
                    selectedFeatureType.FeatureInstanceIDs.Contains(featureItem.FeatureId))
                {
                    return CheckState.Checked;
                }
            }

            return CheckState.Unchecked;
        }

        public override void SetFeatureChecked(QuadriFeatureItem featureItem, bool checkedValue)
        {
            EnsureNotReadOnly();

            if (featureItem == null) throw new ArgumentNullException("featureItem");

            // What does the item currently look like?
            bool currentValue = GetFeatureCheckState(featureItem) == CheckState.Checked;

            // Any needed updates?
            if (checkedValue == currentValue) return;

            BeginUpdateQuery();

            // The indexer in the else branch is reached only when the feature read Checked, which
            // requires its type to be in the selection.
            if (checkedValue)
                FeatureTypeSelection.Add(featureItem.FeatureTypeId).FeatureInstanceIDs.Add(featureItem.FeatureId);
            else
                FeatureTypeSelection[featureItem.FeatureTypeId].FeatureInstanceIDs.Remove(featureItem.FeatureId);

            NotifyChange();
			EndUpdateQuery();
        }

        public override void AddLocationFreeShape(Polygon2D freeShape, bool exclude)
        {
            // The polygon is tagged with the controller's CRS; duplicate and read-only checks then
            // happen in AddLocationShape.
            QuadriLocationFreeShape shape = new QuadriLocationFreeShape(freeShape, m_Crs){Exclude = exclude};
            AddLocationShape(shape);
        }

        public override void EditLocationFreeShape(QuadriLocationFreeShape locationFreeShape, Polygon2D newFreeShape, bool exclude)
        {
            if (locationFreeShape == null) throw new ArgumentNullException("locationFreeShape");
            if (newFreeShape == null) throw new ArgumentNullException("newFreeShape");

            // Only shapes already held by the query may be edited.
            if (LocationShapes.Contains(locationFreeShape) == false)
            {
                throw new ArgumentException(string.Format("The specified QuadriLocationFreeShape doesn't exist in current query."), "locationFreeShape");
            }

            EnsureNotReadOnly();
            BeginUpdateQuery();

            locationFreeShape.SetShape(newFreeShape);
            // The CRS is reset to the controller's, matching shapes created by
            // AddLocationFreeShape.
            locationFreeShape.CRS = m_Crs;
			locationFreeShape.Exclude = exclude;

            NotifyChange();
            
            NotifyLocationChanged();
            EndUpdateQuery();
        }


        public override void EditLocationRefLinkSection(QuadriLocationRefLinkSection locationRefLinkSection, double newStartPos, double newEndPos, QuadriDirection newDirection)
        {
            if (locationRefLinkSection == null) throw new ArgumentNullException("locationRefLinkSection");

            if (LocationShapes.Contains(locationRefLinkSection) == false)
            {
                throw new ArgumentException(string.Format("The specified QuadriLocationRefLinkSection doesn't exist in current query."), "locationRefLinkSection");
            }

            EnsureNotReadOnly();
            BeginUpdateQuery();

            // The finally keeps the update bracket balanced if a setter throws; a counter left
            // above zero would make SelectionQueryChanged drop every later query event.
            try
            {
            
                locationRefLinkSection.StartPosition    = newStartPos;
                locationRefLinkSection.EndPosition      = newEndPos;
                locationRefLinkSection.Direction        = newDirection;

                m_Log.Debug(string.Format("EditLocationRefLinkSection [RefLinkSection:{0}, direction:{1}]", locationRefLinkSection, newDirection));

                NotifyChange();
                NotifyLocationChanged();
            }
            finally
            {
            
                EndUpdateQuery();
            }
        }

        public override void AddLocationShape(QuadriLocationShapeBase shape)
        {
            if (shape == null) throw new ArgumentNullException("shape");

            EnsureNotReadOnly();

            QuadriLocationShapeCollection selectedLocations = LocationShapes;

            // A shape equal to an existing one by IsEqualLocationShape is ignored, with no update
            // bracket and no notification.
            if (selectedLocations.Any(shape.IsEqualLocationShape))
            {
                m_Log.Debug(string.Format("AddLocationShape [shape:{0}] ignored. Equalent shape already exists", shape));

                return;
            }

            BeginUpdateQuery();

            selectedLocations.Add(shape);

            m_Log.Debug(string.Format("AddLocationShape [shape:{0}]", shape));

            // Adding any shape switches off all-locations so the new shape restricts the query.
            SelectionQuery.FeatureQuery.SelectAllLocations = false;

            NotifyChange();
            NotifyLocationChanged();
            EndUpdateQuery();
        }

        public override void RemoveLocationShape(QuadriLocationShapeBase shape)
        {
            EnsureNotReadOnly();
		    BeginUpdateQuery();
		    LocationShapes.Remove(shape);

		    // Removing the last shape puts the query back to all locations.
		    if (LocationShapes.Count == 0)
			SelectionQuery.FeatureQuery.SelectAllLocations = true;

		    NotifyChange();
		    NotifyLocationChanged();
		    EndUpdateQuery();
        }

        public override ICollection<QuadriLocationShapeBase> AllLocationShapes
        {
            // Same collection as LocationShapes, exposed as a plain ICollection.
            get { return SelectionQuery.FeatureQuery.LocationShapes; }
        }


        public override DateTime? DateOfInterest
        {
            // Reads StartDate only, while the setter writes all three dates.
            get { return SelectionQuery.FeatureQuery.StartDate; }
            set
            {
                EnsureNotReadOnly();

                QuadriFeatureQuery q = SelectionQuery.FeatureQuery;

                // Returns early only when all three dates already equal the value; for example,
                // Start set with End still null means setting Start's value rewrites End and
                // RefDate too.
                if (q.StartDate == value &&
                    q.EndDate == value &&
                    q.RefDate == value) return;

                BeginUpdateQuery();

                try
                {
                    q.StartDate = q.EndDate = q.RefDate = value;
                    NotifyChange();
                }
                finally
                {
                    EndUpdateQuery();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Unhooks only on explicit disposal and only once, so the query stops calling back
            // into a disposed controller.
            if (!Disposed && disposing)
            {
                SelectionQuery.Changed -= SelectionQueryChanged;
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Convenience Accessors

        protected SelectedFeatureTypeCollection FeatureTypeSelection
        {
            get { return SelectionQuery.FeatureQuery.SelectedFeatureTypes; }
        }

        protected QuadriLocationShapeCollection LocationShapes
        {
            get { return SelectionQuery.FeatureQuery.LocationShapes; }
        }

        #endregion 

        #region SelectAll
        public override bool SelectAll
        {
            get
            {
                // True only when no feature type, location, date, type group or task definition
                // restriction is present.
                return SelectionQuery.FeatureQuery.SelectAll &&
                       SelectionQuery.FeatureQuery.SelectAllLocations &&
                       DateOfInterest.HasValue == false &&
                       SelectionQuery.ChoosenFeatureTypeGroupIds.Count == 0 &&
                       SelectionQuery.ChoosenTaskDefinitionIds.Count == 0;
            }
            set
            {
                EnsureNotReadOnly();

                if (value && ProcessBasedQuery)
                {
                    throw new InvalidOperationException("Selection controller is in ProcessBasedQuery mode. Can not set SelectAll = true.");
                }

                // Recorded before the no-change test, so even a setting that changes nothing is
                // remembered for UpdateSelectAll.
                m_ExplicitSelectAll = value ? CheckState.Checked : CheckState.Unchecked;

                if (value == SelectAll)
                    return;

                // Clearing only lowers the FeatureQuery flag; location, date, group and task
                // restrictions stay as they are.
                if (value == false)
                {
                    SelectionQuery.FeatureQuery.SelectAll = false;
                    return;
                }

                // Uses the query's bracket directly, not BeginUpdateQuery, so the counter stays at
                // zero and a Changed event raised by the query can still reach
                // SelectionQueryChanged.
                SelectionQuery.BeginUpdate();
                SelectionQuery.ChoosenFeatureTypeGroupIds.Clear();
                SelectionQuery.ChoosenTaskDefinitionIds.Clear();
                SelectionQuery.FeatureQuery.SelectAll = true;
                SelectionQuery.FeatureQuery.SelectAllLocations = true;
                SelectionQuery.FeatureQuery.StartDate = default(DateTime?);
                SelectionQuery.FeatureQuery.EndDate = default(DateTime?);
                SelectionQuery.FeatureQuery.RefDate = default(DateTime?);
                FeatureTypeSelection.Clear();
                SelectionQuery.EndUpdate();
            }
        }

        #endregion SelectAll

        #region QueryControllerBase implementation

        //to be called inside try-finally
        protected void BeginUpdateQuery()
        {
            // Every call must be paired with EndUpdateQuery, or later query events stay
            // suppressed.
            m_UpdateQueryCount++;
            SelectionQuery.BeginUpdate();
        }

        protected void EndUpdateQuery()
        {
            // The query's bracket closes before the counter drops, so a Changed event raised while
            // closing still finds the counter above zero and is ignored; callers notify through
            // NotifyChange instead.
            SelectionQuery.EndUpdate();
            m_UpdateQueryCount--;
        }

        /// <summary>
        /// Empty hook, called by the location edits after NotifyChange.
        /// </summary>
        protected virtual void NotifyLocationChanged()
        {
        }

        protected override void OnChanged(EventArgs e)
        {
            // SelectAll is brought up to date before listeners see the change.
            UpdateSelectAll();

            base.OnChanged(e);
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Autoselect all
        /// </summary>
        private void UpdateSelectAll()
        {
            m_SelectionUpdating = true;
            
            try
            {
                // An effective type selection wins and turns SelectAll off; otherwise an explicit
                // Checked from the setter turns it on; otherwise CheckIfSelectAll decides.
                if (FeatureTypeSelection.ContainsEffectiveSelection())
                {
                    SelectionQuery.FeatureQuery.SelectAll = false;
                }
                else if (m_ExplicitSelectAll == CheckState.Checked)
                {
                    SelectionQuery.FeatureQuery.SelectAll = true;
                }
                else
                {
                    // Turns SelectAll on when some other restriction exists; for example, with one
                    // location shape and no type chosen, every feature type is queried inside that
                    // shape, while with no restriction at all it stays off.
                    SelectionQuery.FeatureQuery.SelectAll = CheckIfSelectAll();

                    bool CheckIfSelectAll()
                    {
                        if (SelectionQuery.ChoosenFeatureTypeGroupIds.Count > 0)
                            return true;

                        if (SelectionQuery.ChoosenTaskDefinitionIds.Count > 0)
                            return true;

                        if (!SelectionQuery.FeatureQuery.SelectAllLocations)
                            return true;

                        if (DateOfInterest.HasValue)
                            return true;

                        return false;
                    }
                }
            }
            finally
            {
                // Cleared in finally so a throwing query setter cannot leave the flag on and
                // silence SelectionQueryChanged.
                m_SelectionUpdating = false;
            }
        }


        /// <summary>
        /// Pushes the query change to controller clients (GeoFilter, Query Control).
        /// </summary>
        private void SelectionQueryChanged(object sender, EventArgs e)
        {
            // Events raised by the controller's own edits or by UpdateSelectAll are skipped;
            // changes made to the query from elsewhere are passed on through NotifyChange.
            if (m_SelectionUpdating || m_UpdateQueryCount > 0)
            {
                return; // no handling until return to the normal query operation mode
            }

            NotifyChange();
        } 
        #endregion
    }
}
