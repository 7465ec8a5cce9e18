#nullable disable annotations

using System;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriBaseLocationalAttribute: the locational attribute as its feature (or reference link part)
    /// holds it in the project's database, and the net elements it refers to.
    /// </summary>
    public abstract partial class QuadriBaseLocationalAttribute
    {
        /// <summary>
        /// Takes the attribute <paramref name="locationalAttributeSet"/> points at as this one's.
        /// </summary>
        private unsafe void AttachNative(nvdb.LocationalAttributeSet* locationalAttributeSet)
        {
            m_NativeOwner = nvdb.NativeStore.Get<nvdb.LocationalAttributeSetData>(locationalAttributeSet);
            m_NativeAttribute = m_NativeOwner.CurrentItem;
        }

        /// <summary>
        /// The locational attribute as the project's database holds it.
        /// </summary>
        private protected nvdb.LocationalAttributeData NativeAttribute
        {
            get
            {
                EnsureNotDisposed();
                return m_NativeAttribute;
            }
        }

        /// <summary>
        /// The set of locational attributes that holds this one, as the project's database holds it.
        /// </summary>
        private protected nvdb.LocationalAttributeSetData NativeOwner
        {
            get
            {
                EnsureNotDisposed();
                return m_NativeOwner;
            }
        }

        /// <summary>
        /// Marks the feature that holds the attribute changed since it was saved.
        /// </summary>
        private protected void MarkChanged()
        {
            if (null != m_NativeOwner.Feature)
            {
                m_NativeOwner.Feature.IsDirty = true;
            }
        }

        /// <summary>
        /// The reference link <paramref name="netElementId"/> of the project, or null for none.
        /// </summary>
        private protected QuadriRefLink GetRefLink(int netElementId)
        {
            nvdb.NetElementData netElement;
            if (0 == netElementId || !Project.NativeData.NetElements.TryGetValue(netElementId, out netElement) || netElement.IsNode)
            {
                return null;
            }
            return new QuadriRefLink(Model, Project, netElementId);
        }

        /// <summary>
        /// Checks that a position along a net element is in the range 0 to 1.
        /// </summary>
        private protected static double CheckPosition(double position, string name)
        {
            if (position < 0.0 || position > 1.0)
            {
                throw new ArgumentOutOfRangeException(name, position, "Must be in the range 0 to 1");
            }
            return position;
        }

        private nvdb.LocationalAttributeSetData m_NativeOwner;
        private nvdb.LocationalAttributeData m_NativeAttribute;
    }
}
