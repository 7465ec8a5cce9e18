#nullable disable annotations

using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Base of the sets of locational attributes (of a feature, of a reference link part, or in a list extent): the
    /// attributes on the engine's locational attribute set, each wrapped after its kind of extent.
    /// </summary>
    public abstract class QuadriBaseLocationalAttributeSet : QuadriBaseSet
    {
        internal unsafe QuadriBaseLocationalAttributeSet(QuadriModel quadriModel, QuadriProjectBase project,
            nvdb.ObjectPool* objectPool, nvdb.LocationalAttributeSet* locationalAttributeSet, nvdb.LocationalAttributeTypeSet* locationalAttributeTypeSet)
            : base(quadriModel, project, objectPool, (nvdb.GenericSet*)locationalAttributeSet)
        {
            m_LocationalAttributeTypeSet = locationalAttributeTypeSet;
        }

        /// <summary>
        /// Number of locational attributes.
        /// </summary>
        public override int Count
        {
            get
            {
                return NativeData.Items.Count;
            }
        }

        /// <summary>
        /// The locational attribute at <paramref name="index"/>.
        /// </summary>
        public abstract QuadriBaseLocationalAttribute GetLocationalAttributeAt(int index);

        /// <summary>
        /// The locational attributes of the set, each followed by those in its list (for a list extent), and theirs
        /// in turn.
        /// </summary>
        public List<QuadriBaseLocationalAttribute> GetThisAndSubLocationalAttributes()
        {
            List<QuadriBaseLocationalAttribute> locationalAttributes = new List<QuadriBaseLocationalAttribute>();
            for (int i = 0; i < Count; i++)
            {
                QuadriBaseLocationalAttribute locationalAttribute = GetLocationalAttributeAt(i);
                locationalAttributes.Add(locationalAttribute);
                QuadriListExtentAttribute listExtent = locationalAttribute as QuadriListExtentAttribute;
                if (null != listExtent)
                {
                    locationalAttributes.AddRange(listExtent.List.GetThisAndSubLocationalAttributes());
                }
            }
            return locationalAttributes;
        }

        ///<summary>
        /// Returns a pointer to the native locational attribute set.
        /// For internal use only.
        ///</summary>
        internal unsafe nvdb.LocationalAttributeSet* NativeLocationalAttributeSet
        {
            get
            {
                EnsureNotDisposed();
                return (nvdb.LocationalAttributeSet*)NativeSet;
            }
        }

        /// <summary>
        /// The locational attributes as the project's database holds them.
        /// </summary>
        private protected unsafe nvdb.LocationalAttributeSetData NativeData
        {
            get
            {
                return nvdb.NativeStore.Get<nvdb.LocationalAttributeSetData>(NativeLocationalAttributeSet);
            }
        }

        /// <summary>
        /// Adds a locational attribute of <paramref name="type"/> at the end of the set, on no net element yet, and
        /// points the set at it; a list extent holds the types of the extents it may contain.
        /// </summary>
        private protected void AddNativeLocationalAttribute(nvdb.LocationalAttributeTypeData type)
        {
            nvdb.LocationalAttributeSetData data = NativeData;
            nvdb.LocationalAttributeData locationalAttribute = new nvdb.LocationalAttributeData();
            locationalAttribute.TypeId = type.Id;
            locationalAttribute.ExtentType = type.ExtentType;
            data.Items.Add(locationalAttribute);
            data.Current = data.Items.Count - 1;
            if (null != data.Feature)
            {
                data.Feature.IsDirty = true;
            }
        }

        /// <summary>
        /// Wraps the locational attribute <paramref name="locationalAttributeSet"/> points at, after its kind of extent.
        /// </summary>
        private protected unsafe QuadriBaseLocationalAttribute CreateLocationalAttribute(nvdb.LocationalAttributeSet* locationalAttributeSet)
        {
            nvdb.LocationalAttributeSetData data = nvdb.NativeStore.Get<nvdb.LocationalAttributeSetData>(locationalAttributeSet);
            QuadriBaseLocationalAttribute.EnsureLocationalAttributeCurrent ensureCurrent = EnsureLocationalAttributeIsCurrentInSet;
            switch (data.CurrentItem.ExtentType)
            {
                case nvdb.ExtentType.Point:
                    return new QuadriPointExtentAttribute(Model, Project, locationalAttributeSet, ensureCurrent);
                case nvdb.ExtentType.Line:
                    return new QuadriLineExtentAttribute(Model, Project, locationalAttributeSet, ensureCurrent);
                case nvdb.ExtentType.List:
                    return new QuadriListExtentAttribute(Model, Project, locationalAttributeSet, ensureCurrent);
                case nvdb.ExtentType.NetNode:
                    return new QuadriNetNodeExtentAttribute(Model, Project, locationalAttributeSet, ensureCurrent);
                case nvdb.ExtentType.Turn:
                    return new QuadriTurnExtentAttribute(Model, Project, locationalAttributeSet, ensureCurrent);
                default:
                    throw new NotSupportedException(string.Format("Locational attributes of kind {0} are not supported", data.CurrentItem.ExtentType));
            }
        }

        private unsafe void EnsureLocationalAttributeIsCurrentInSet(QuadriBaseLocationalAttribute sender, nvdb.LocationalAttributeSet** locationalAttributeSet)
        {
            *locationalAttributeSet = NativeLocationalAttributeSet;
        }

        /// <summary>
        /// Must be implemented by derived classes: all the locational attributes the set has wrapped.
        /// </summary>
        private protected abstract IEnumerable<QuadriBaseLocationalAttribute> GetOwnedQuadriLocationalAttributes();

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing && !IsDisposed())
            {
                try
                {
                    foreach (QuadriBaseLocationalAttribute locationalAttribute in GetOwnedQuadriLocationalAttributes())
                    {
                        if (null != locationalAttribute)
                        {
                            locationalAttribute.Dispose();
                        }
                    }
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(disposing);
            }
        }

        private unsafe nvdb.LocationalAttributeTypeSet* m_LocationalAttributeTypeSet;
    }
}
