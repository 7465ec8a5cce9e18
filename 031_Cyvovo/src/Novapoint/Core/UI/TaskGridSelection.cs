/*
 * Lets a caller-supplied set of tasks act as the whole selection: a task is checked when it is in
 * the set, and checking or unchecking it adds it to or removes it from that same set, so the
 * caller's set changes directly. Feature, feature-type and location members either do nothing or
 * return fixed values. The in-use flags report only task selection as active. Task edits first
 * pass through EnsureNotReadOnly, so the read-only flag given to the constructor governs them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.UI
{
    internal class TaskGridSelection : QueryControllerBase
    {
        /// <summary>
        /// Held by reference, not copied, so it is shared with whoever passed it in; the
        /// constructor guarantees it is never null.
        /// </summary>
        private readonly HashSet<QuadriTaskDefinition> m_SelectedTasks;

        public TaskGridSelection(HashSet<QuadriTaskDefinition> selectedTasks, bool readOnly) : base(false, readOnly)
        {
            if (selectedTasks == null)
            {
                throw new ArgumentNullException("selectedTasks");
            }

            m_SelectedTasks = selectedTasks;
        }

        /// <summary>
        /// The selection is its set of tasks, never the whole model, so it never selects all;
        /// assigned values are discarded as for the date of interest.
        /// </summary>
        public override bool SelectAll
        {
            get { return false; }
            set { }
        }

        public override bool TaskSelectionInUse
        {
            get { return true; }
        }

        public override bool FeaturesSelectionInUse
        {
            get { return false; }
        }

        public override bool LocationSelectionUnUse
        {
            get { return false; }
        }

        public override CheckState GetTaskCheckState(QuadriTaskDefinition taskDefinition)
        {
            if (taskDefinition == null)
            {
                throw new ArgumentNullException("taskDefinition");
            }

            // Membership follows the set's equality comparer, so a task only ever reports Checked
            // or Unchecked, never Indeterminate.
            if (m_SelectedTasks.Contains(taskDefinition))
            {
                return CheckState.Checked;
            }
            return CheckState.Unchecked;
        }

        public override void SetTaskChecked(QuadriTaskDefinition taskDefinition, bool checkedValue)
        {
            if (taskDefinition == null)
            {
                throw new ArgumentNullException("taskDefinition");
            }

            // Comes after the null test, so a null task throws ArgumentNullException even on a
            // read-only selection; the set is touched only once this call returns.
            this.EnsureNotReadOnly();

            // Adding a task already present, or removing one that is absent, leaves the set
            // unchanged.
            if (checkedValue)
            {
                m_SelectedTasks.Add(taskDefinition);
            }
            else
            {
                m_SelectedTasks.Remove(taskDefinition);
            }
        }

        public override CheckState GetFeatureTypeCheckState(QuadriFeatureTypeItem featureTypeItem)
        {
            // Feature types take no part in this selection, so they report Indeterminate rather
            // than a definite state.
            return CheckState.Indeterminate;
        }

        public override void SetFeatureTypeChecked(QuadriFeatureTypeItem featureTypeItem, bool checkedValue)
        {
            
        }

        public override int GetFilteredFeatureCount(QuadriFeatureTypeItem featureTypeItem)
        {
            // A negative value rather than a real count of filtered features.
            return -1;
        }

        public override bool IsFeatureInFilter(QuadriFeatureItem featureItem)
        {
            return false;
        }

        public override CheckState GetFeatureCheckState(QuadriFeatureItem featureItem)
        {
            return CheckState.Unchecked;
        }

        public override void SetFeatureChecked(QuadriFeatureItem featureItem, bool checkedValue)
        {
            
        }

        public override void AddLocationFreeShape(Polygon2D freeShape, bool exclude)
        {
            
        }

        public override void AddLocationShape(QuadriLocationShapeBase shape)
        {
            
        }

        public override void EditLocationFreeShape(QuadriLocationFreeShape locationFreeShape, Polygon2D newFreeShape, bool exclude)
        {
            
        }

        public override void EditLocationRefLinkSection(QuadriLocationRefLinkSection locationRefLinkSection, double newStartPos, double newEndPos, QuadriDirection newDirection)
        {
            
        }

        public override void RemoveLocationShape(QuadriLocationShapeBase shape)
        {
            
        }

        public override ICollection<QuadriLocationShapeBase> AllLocationShapes
        {
            // A new empty array on each call, so nothing is shared, and calling Add on it throws
            // NotSupportedException.
            get { return new QuadriLocationShapeBase[0]; }
        }

        public override DateTime? DateOfInterest
        {
            // Always null; assigned values are dropped.
            get { return default(DateTime?); }
            set { }
        }
    }
}
