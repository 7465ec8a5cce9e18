#nullable disable annotations

using System;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Skelton base class for all classes that represents items in a project.
    /// </summary>
    public abstract class QuadriBaseObjectItem : QuadriBase, IObjectItem, ISelectableObject
    {
        /// <summary>
        /// Returns the bouding box of this item.
        /// </summary>
        public abstract BoundingBox3D BoundingBox
        {
            get;
        }

        /// <summary>
        /// Returns true if this item would be given in the result of a
        /// query to the owning model.
        /// </summary>
        /// <param name="query">Query to check for inside.</param>
        /// <returns>True if inside query. Otherwise false.</returns>
        public abstract Boolean IsInsideQuery(IQuery query);

        /// <summary>
        /// Returns a runtime id for this item that is garanteed to be unique for all
        /// other items in this class (not only project, class!) and consistent for the
        /// entire runtime period. (Should obviously be the same every time runtime is set
        /// up, but this is not garanteed in all usage.)
        /// </summary>
        public abstract UInt64 RuntimeId
        {
            get;
        }

        #region abstract protected methods

        /// <summary>
        /// Returns a hashcode based on the item type.
        /// </summary>
        /// <returns></returns>
        protected abstract Int32 GetLocalHashCode();

        /// <summary>
        /// Compare this two items when they refer to the same model and they have
        /// the same item type. Return less then, greater than or equal -1,1 or 0.
        /// </summary>
        /// <param name="other">The other item to compare with.</param>
        /// <returns>Less than, greater or equal -1,1,0.</returns>
        protected abstract Int32 LocalCompareTo(IObjectBase other);

        /// <summary>
        /// Compare this two items when they refer to the same model and they have
        /// the same item type for equality.
        /// </summary>
        /// <param name="other">The other item to compare with.</param>
        /// <returns>True if this two items are considered equal, otherwise false.</returns>
        protected abstract Boolean LocalEquals(IObjectBase other);

        #endregion

        #region Implementation of IModelBasedObject

        IModel IModelBasedObject.Model
        {
            get
            {
                EnsureNotDisposed();
                return this.Model;
            }
        }

        /// <summary>
        /// Is the object alive.
        /// </summary>
        public virtual bool IsAlive
        {
            get
            {
                if (IsDisposed() || null == (object)Model)
                {
                    return false;
                }

                return !m_IsDeleted && !Model.IsDisposed;
            }
        }
        #endregion

        #region override of Object
        private Int32 m_ModelHashCode;

        /// <summary>
        /// Generatesa hashcode for this instance.
        /// </summary>
        /// <returns>Hashcode for this instance.</returns>
        public override Int32 GetHashCode()
        {
            // The model hash is mixed in so items with the same local key in different models tend
            // to hash apart; equal items always share model and local hash.
            return GetLocalHashCode() ^ m_ModelHashCode;
        }
        #endregion

        #region Implementation of IComparable<IItemBase>

        /// <summary>
        /// Compares this instance with another item.
        /// </summary>
        /// <remarks>
        /// Always first checks whether this item has the same owning model. If so checks the
        /// item type of the other item. Only when both owning model and item type are the
        /// same LocalCompareTo will be called in the derived class.
        /// </remarks>
        /// <param name="other">Other item to compare with.</param>
        /// <returns>Returns less than or greater that or equal to 0.</returns>
        public virtual int CompareTo(IObjectBase other)
        {
            EnsureNotDisposed();

            // Ordering checks that the item is not disposed before anything else, so comparing a
            // disposed item throws instead of ordering it.
            if ((object)other == null && this == null)
            {
                return 0;
            }

            var otherAsItemBase = other as IObjectItem;
            if (null != (object)otherAsItemBase)
            {
                // Items from the same model are compared by type first; LocalCompareTo only ever
                // receives an item of this exact runtime type.
                if ((object)Model == (object)((IModelBasedObject)otherAsItemBase).Model)
                {
                    if (GetType() == (otherAsItemBase).GetType())
                    {
                        return LocalCompareTo(otherAsItemBase);
                    }

                    // Different types are ordered by type hash code, which gives a stable order
                    // within one run but not between runs.
                    return GetType().GetHashCode().CompareTo((otherAsItemBase).GetType().GetHashCode());
                }
                else
                {
                    // Items from different models are ordered by the text form of their model ids.
                    return Model.ModelId.ToString().CompareTo(
                        ((IModelBasedObject)otherAsItemBase).Model.ModelId.ToString());
                }
            }

            // Anything that is not an IObjectItem, null included, sorts before this item.
            return 1;
        }
        #endregion

        #region Implementation of IEquatable<IItemBase>

        public override Boolean Equals(Object obj)
        {
            return Equals(obj as IObjectBase);
        }

        /// <summary>
        /// Compares two items for equality.
        /// </summary>
        /// <remarks>
        /// Checks whether both items (this and other) have the same owning model and
        /// item type. If so calls LocalEquals() in derived class to complete check.
        /// </remarks>
        /// <param name="other">Item to check for equality.</param>
        /// <returns>True if model, item type and in derie class considered equal.</returns>
        public virtual Boolean Equals(IObjectBase other)
        {
            EnsureNotDisposed();

            if ((object)other == null && this == null)
            {
                return true;
            }

            var otherAsItemBase = other as IObjectItem;
            if (null != (object)otherAsItemBase)
            {
                // Only the same model instance and the exact same runtime type reach LocalEquals,
                // so derived classes may cast without checking.
                if ((object)Model == (object)((IModelBasedObject)otherAsItemBase).Model && GetType() == (otherAsItemBase).GetType())
                {
                    return LocalEquals(other);
                }
            }

            return false;
        }
        #endregion
        public virtual String GetAsJson()
        {
            return null;
        }

        /// <summary>
        /// True when the item is a version of a versioned object: it is valid from a start date.
        /// </summary>
        public Boolean IsVersion
        {
            get
            {
                return GetStartDate().HasValue;
            }
        }

        /// <summary>
        /// The date the item's version is valid from, or null for an item that is no version.
        /// </summary>
        protected virtual DateTime? GetStartDate()
        {
            return null;
        }

        #region Constructors
        internal QuadriBaseObjectItem(QuadriModel quadriModel, QuadriProjectBase project) :
            base(quadriModel, project)
        {
            m_IsDeleted = false;

            bool success = false;
            try
            {
                // Without a model a default Guid hash is used, so items that have no model all
                // share the same model hash part.
                if (null != (object)quadriModel)
                {
                    m_ModelHashCode = quadriModel.GetHashCode();
                    success = true;
                }
                else
                {
                    Guid guid = new Guid();
                    m_ModelHashCode = guid.GetHashCode();
                    success = true;
                }
            }
            finally
            {
                // If the constructor fails before the hash is set, the base part is disposed so
                // native resources are not left held.
                if (!success)
                {
                    // Dispose also in case of extraordinary exceptions
                    base.Dispose(true);
                }
            }
        }
        #endregion

        #region private member data
        /// <summary>
        /// True if the feature is deleted. Otherwise false.
        /// </summary>
        protected Boolean m_IsDeleted;

        #endregion
    }
}
