#nullable disable annotations

using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriRefLinkPartSet: the parts of a reference link on the engine's part set, read by position or
    /// number.
    /// </summary>
    public partial class QuadriRefLinkPartSet
    {
        internal unsafe QuadriRefLinkPartSet(QuadriModel quadriModel, QuadriProjectBase project, nvdb.ObjectPool* objectPool, nvdb.RefLinkPartSet* refLinkPartSet, QuadriRefLink refLink)
            : base(quadriModel, project, objectPool, (nvdb.GenericSet*)refLinkPartSet)
        {
            m_RefLinkPartSet = refLinkPartSet;
            m_QuadriRefLink = refLink;
            m_Items = new Dictionary<int, QuadriRefLinkPart>();
        }

        /// <summary>
        /// The parts <paramref name="parts"/> of <paramref name="refLink"/>, with a pool of their own.
        /// </summary>
        internal static unsafe QuadriRefLinkPartSet Create(QuadriRefLink refLink, List<nvdb.RefLinkPartData> parts)
        {
            nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
            return new QuadriRefLinkPartSet(refLink.Model, refLink.Project, objectPool, nvdb.ObjectPool.Allocate<nvdb.RefLinkPartSet>(objectPool, parts), refLink);
        }

        /// <summary>
        /// The part at <paramref name="index"/>.
        /// </summary>
        public new QuadriRefLinkPart GetItem(int index)
        {
            List<nvdb.RefLinkPartData> parts = NativeData;
            if (index < 0 || index >= parts.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            return GetWrapper(parts[index].Number);
        }

        /// <summary>
        /// The part numbered <paramref name="refLinkPartNumber"/>, or null when the set does not hold it.
        /// </summary>
        public QuadriRefLinkPart GetItemFromID(int refLinkPartNumber)
        {
            return null == NativeData.Find(p => p.Number == refLinkPartNumber) ? null : GetWrapper(refLinkPartNumber);
        }

        private unsafe List<nvdb.RefLinkPartData> NativeData
        {
            get
            {
                EnsureNotDisposed();
                return nvdb.NativeStore.Get<List<nvdb.RefLinkPartData>>(m_RefLinkPartSet);
            }
        }

        private QuadriRefLinkPart GetWrapper(int refLinkPartNumber)
        {
            QuadriRefLinkPart part;
            if (!m_Items.TryGetValue(refLinkPartNumber, out part))
            {
                part = new QuadriRefLinkPart(m_QuadriRefLink, refLinkPartNumber);
                m_Items.Add(refLinkPartNumber, part);
            }
            return part;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !IsDisposed())
            {
                foreach (QuadriRefLinkPart part in m_Items.Values)
                {
                    part.Dispose();
                }
                m_Items.Clear();
            }
            base.Dispose(disposing);
        }

        private unsafe nvdb.RefLinkPartSet* m_RefLinkPartSet;
        private readonly QuadriRefLink m_QuadriRefLink;
        private readonly Dictionary<int, QuadriRefLinkPart> m_Items;
    }
}
