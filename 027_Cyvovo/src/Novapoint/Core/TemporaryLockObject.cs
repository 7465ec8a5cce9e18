using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Represents an area that has been temporary exclusively locked by a user
    /// </summary>
    public class TemporaryLockObject : TempBoundaryObject
    {
        #region Private properties
        private bool m_InConflict;
        private bool m_HasUpdateableFeatures;
        private Collection<int> m_LockedFeatureTypeIDs;
        #endregion

        #region Public constuctors
        /// <summary>
        /// Creates a temporary lock inside a <see cref="QuadriModel"/>.
        /// </summary>
        /// <param name="model">The parent in the featuretree.</param>
        /// <param name="polygon">The boundary polygon of the lock.</param>
        public TemporaryLockObject(QuadriModel model, Cyvovo.Core.Math.Polygon2D polygon) : base(model, polygon)
        {
            // If SetDefault throws, the base object is disposed before the exception leaves the
            // constructor, so a half-built lock does not keep base resources.
            bool initialized = false;
            try
            {
                this.SetDefault();
                initialized = true;
            }
            finally
            {
                if (!initialized)
                {
                    base.Dispose(true);
                }
            }
            return;
        }

        /// <summary>
        /// Creates a temporary lock inside a <see cref="QuadriModel"/>. The <see cref="QuadriModel.BoundaryPolygon"/> coordinates are used as lock boundary.
        /// </summary>
        /// <param name="model">The parent in the featuretree.</param>
        public TemporaryLockObject(QuadriModel model) : base(model)
        {
            bool initialized = false;
            try
            {
                this.SetDefault();
                initialized = true;
            }
            finally
            {
                if (!initialized)
                {
                    base.Dispose(true);
                }
            }
            return;
        }

        /// <summary>
        /// Creates a temporary lock.
        /// </summary>
        public TemporaryLockObject()
            : base()
        {
            bool initialized = false;
            try
            {
                this.SetDefault();
                initialized = true;
            }
            finally
            {
                if (!initialized)
                {
                    base.Dispose(true);
                }
            }
            return;
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Indicates wether the temporary lock is in conflict with another temporary lock or a permanent lock.
        /// </summary>
        public bool InConflict
        {
            get
            {
                return this.m_InConflict;
            }
            set
            {
                // NotifyChange fires only when the flag actually flips, so repeated conflict
                // checks that give the same result do not cause updates.
                if (value != this.m_InConflict)
                {
                    this.m_InConflict = value;
                    this.NotifyChange();
                }
            }
        }

        /// <summary>
        /// Indicates if there exist any features in the database with vector data that could be updated in some way.
        /// </summary>
        public bool HasUpdateableFeatures
        {
            get
            {
                return this.m_HasUpdateableFeatures;
            }
            set
            {
                if (value != this.m_HasUpdateableFeatures)
                {
                    this.m_HasUpdateableFeatures = value;
                    this.NotifyChange();
                }
            }
        }

        /// <summary>
        /// List of feature types (FDB type id) that are locked within this lock.
        /// </summary>
        public Collection<int> LockedFeatureTypeIDs
        {
            // Returns the live collection; callers add type ids directly and the change affects
            // later conflict checks.
            get { return this.m_LockedFeatureTypeIDs; }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Used to check if the temporary lock is in conflict with another temporary lock
        /// </summary>
        /// <param name="otherLock">instance of another temporary lock</param>
        /// <returns>returns true if conflicts, false if not</returns>
        public bool CheckIfInConflict(TemporaryLockObject otherLock)
        {
            bool isInConflict = false;

            // A null lock is treated as no conflict rather than an error.
            if (null == otherLock)
            {
                // This must mean that there are no other temporary locks
                return false;
            }

            // First check the local temporary locks
            IEnumerator<int> tempFeatureTypesLocked = this.m_LockedFeatureTypeIDs.GetEnumerator();
            // An empty list on either lock means no type in common, so such a lock never
            // conflicts.
            bool hasFeaturesInCommon = false;
            while (tempFeatureTypesLocked.MoveNext())
            {
                int currentFeatureTypeId = tempFeatureTypesLocked.Current;

                // We need to see if there are features with the same feature type locked that are to be locked.
                if (otherLock.LockedFeatureTypeIDs.Contains(currentFeatureTypeId))
                {
                    // Yes there exist features to be locked inside the selection which are of same type as the temporary selection.
                    hasFeaturesInCommon = true;
                    // One shared feature type is enough; the rest of the list is not scanned.
                    break;
                }
            }

            // The type check comes first so the more costly polygon intersection runs only for
            // locks that share a type.
            if (true == hasFeaturesInCommon)
            {
                // Now check if the polygons are touching, if not then don't include
                List<Cyvovo.Core.Math.Polygon2D> lockPolygons = new List<Cyvovo.Core.Math.Polygon2D>();

                // Only a result of exactly 1 from PolygonPolygon counts as a conflict; any other
                // return value leaves the locks free of conflict. The intersection polygons
                // collected in the list are not used.
                if (Cyvovo.Core.Math.Intersection.PolygonPolygon(this.Boundary, otherLock.Boundary, lockPolygons) == 1)
                {
                    isInConflict = true;
                }
            }

            return isInConflict;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Sets the default values
        /// </summary>
        private void SetDefault()
        {
            this.m_InConflict = false;
            this.m_HasUpdateableFeatures = false;
            // Every lock starts with an empty list of feature type ids that is never null.
            this.m_LockedFeatureTypeIDs = new Collection<int>();
        }
        #endregion
    }
}
