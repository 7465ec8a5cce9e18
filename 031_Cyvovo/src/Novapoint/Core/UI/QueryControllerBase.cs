/*
 * Abstract base for a controller holding a query's selection of tasks, task types, feature types,
 * features and location shapes, reported to Windows Forms controls as CheckState values. Derived
 * classes call NotifyChange after each change, and BeginUpdate/EndUpdate calls, which may nest,
 * batch those notices. Changed is then raised once, when the outermost EndUpdate finds a change
 * pending. EnsureNotReadOnly is a guard that derived classes can call before altering the
 * selection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.UI
{
    internal abstract class QueryControllerBase : IDisposable
    {
        /// <summary>
        /// Depth of nested BeginUpdate calls. While it is above zero, notices are held back.
        /// </summary>
        private int m_UpdateCount;
        /// <summary>
        /// Set by NotifyChange during a batch and read by the EndUpdate call that brings the depth
        /// back to zero.
        /// </summary>
        private bool m_ChangesPending;

        protected QueryControllerBase(bool processBasedQuery, bool readOnly)
        {
            ProcessBasedQuery = processBasedQuery;
            ReadOnly = readOnly;
        }

        public abstract bool SelectAll { get; set; }
        public abstract bool TaskSelectionInUse { get; }
        public abstract bool FeaturesSelectionInUse { get; }
        public abstract bool LocationSelectionUnUse { get; }

        public abstract CheckState GetTaskCheckState(QuadriTaskDefinition taskDefinition);
        public abstract void SetTaskChecked(QuadriTaskDefinition taskDefinition, bool checkedValue);

        /// <summary>
        /// Task-type state is optional: by default every type reads as Unchecked and setting it
        /// does nothing.
        /// </summary>
        public virtual CheckState GetTaskTypeCheckState(QuadriTaskType taskType) { return CheckState.Unchecked; }
        public virtual void SetTaskTypeChecked(QuadriTaskType taskType, bool checkedValue) { }

        public abstract CheckState GetFeatureTypeCheckState(QuadriFeatureTypeItem featureTypeItem);
        public abstract void SetFeatureTypeChecked(QuadriFeatureTypeItem featureTypeItem, bool checkedValue);

        public abstract int GetFilteredFeatureCount(QuadriFeatureTypeItem featureTypeItem);
        
        public abstract bool IsFeatureInFilter(QuadriFeatureItem featureItem);
        public abstract CheckState GetFeatureCheckState(QuadriFeatureItem featureItem);
        public abstract void SetFeatureChecked(QuadriFeatureItem featureItem, bool checkedValue);

        public abstract void AddLocationFreeShape(Polygon2D freeShape, bool exclude);
        public abstract void AddLocationShape(QuadriLocationShapeBase shape);

        public abstract void EditLocationFreeShape(QuadriLocationFreeShape locationFreeShape, Polygon2D newFreeShape, bool exclude);
        public abstract void EditLocationRefLinkSection(QuadriLocationRefLinkSection locationRefLinkSection, double newStartPos, double newEndPos, QuadriDirection newDirection);

        public abstract void RemoveLocationShape(QuadriLocationShapeBase shape);
        public abstract ICollection<QuadriLocationShapeBase> AllLocationShapes { get; }
        public event EventHandler Changed;

        public bool ProcessBasedQuery { get; private set; }
        public bool ReadOnly { get; }
        public abstract DateTime? DateOfInterest { get; set; }

        /// <summary>
        /// Example: BeginUpdate, BeginUpdate, two NotifyChange calls, EndUpdate, EndUpdate raises
        /// Changed once, at the second EndUpdate.
        /// </summary>
        public virtual void BeginUpdate()
        {
            m_UpdateCount++;
        }

        public virtual void EndUpdate()
        {
            // The counter never drops below zero; an unmatched EndUpdate throws instead.
            if (m_UpdateCount > 0)
            {
                m_UpdateCount--;

                if (m_UpdateCount == 0 && m_ChangesPending)
                {
                    // The depth is now zero, so this raises Changed at once. The pending flag is
                    // cleared only after handlers return.
                    NotifyChange();
                    m_ChangesPending = false;
                }

                return;
            }
            throw new InvalidOperationException("EndUpdate called without a prior call to BeginUpdate");
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void EnsureNotReadOnly()
        {
            if (ReadOnly)
            {
                throw new InvalidOperationException("Selection controller is in read only mode");
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the flag is set here, whatever the value of disposing. Overrides reach this
            // line only if they call the base method.
            Disposed = true;
        }

        protected virtual void OnChanged(EventArgs e)
        {
            // With no subscribers, nothing is invoked.
            Changed?.Invoke(this, e);
        }

        protected void NotifyChange()
        {
            // Inside a batch the change is only recorded, to be raised later by EndUpdate.
            if (m_UpdateCount > 0)
            {
                m_ChangesPending = true;
                return;
            }
            OnChanged(EventArgs.Empty);
        }

        protected bool Disposed { get; private set; }
    }
}
