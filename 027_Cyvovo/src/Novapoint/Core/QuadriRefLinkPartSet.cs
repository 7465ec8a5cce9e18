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

        /// <summary>
        /// Makes a new version of the part numbered <paramref name="refLinkPartNumber"/> valid from
        /// <paramref name="startDate"/>: the part's current version ends at that date, and a new part (the next
        /// number of the link) takes over its type, ports, measurement, lanes and attributes from then on.
        /// Returns the new part, or null when the set does not hold the part.
        /// </summary>
        public QuadriRefLinkPart CreateVersion(int refLinkPartNumber, DateTime startDate)
        {
            List<nvdb.RefLinkPartData> parts = NativeData;
            nvdb.RefLinkPartData current = parts.Find(p => p.Number == refLinkPartNumber);
            if (null == current)
            {
                return null;
            }
            nvdb.RefLinkPartData version = new nvdb.RefLinkPartData();
            version.Number = 1;
            foreach (nvdb.RefLinkPartData part in parts)
            {
                version.Number = Math.Max(version.Number, part.Number + 1);
            }
            version.TypeId = current.TypeId;
            version.StartPort = current.StartPort;
            version.EndPort = current.EndPort;
            version.StartDate = startDate;
            version.EndDate = current.EndDate;
            version.MeasurementMethod = current.MeasurementMethod;
            version.DateOfMeasurement = current.DateOfMeasurement;
            version.MeasuredLength = current.MeasuredLength;
            version.Lanes = new List<string>(current.Lanes);
            foreach (KeyValuePair<int, object> attribute in current.Attributes)
            {
                version.Attributes[attribute.Key] = QuadriModel.CopyValue(attribute.Value);
            }
            current.EndDate = startDate;
            parts.Add(version);
            m_QuadriRefLink.MarkChanged();
            return GetWrapper(version.Number);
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
