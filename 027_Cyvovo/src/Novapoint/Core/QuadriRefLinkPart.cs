#nullable disable annotations

using System;
using System.Collections.Generic;
using System.Resources;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriRefLinkPart: a part of a reference link as the link holds it in the project's database: its
    /// part type, the ports it runs between, the dates its version is valid between, its attributes and its
    /// locational attributes.
    /// </summary>
    public partial class QuadriRefLinkPart
    {
        internal QuadriRefLinkPart(QuadriRefLink refLink, int refLinkPartNumber)
            : base(refLink.Model, refLink.Project)
        {
            m_quadriRefLink = refLink;
            m_RefLinkPartNumber = refLinkPartNumber;
        }

        /// <summary>
        /// The kind of part, after its reference link part type (a plain part when the type registry does not hold
        /// its type).
        /// </summary>
        public QuadriRefLinkPartType RefLinkPartType
        {
            get
            {
                nvdb.RefLinkPartTypeData partType;
                if (Project.NativeData.TypeRegistry.RefLinkPartTypes.TryGetValue(NativePart.TypeId, out partType))
                {
                    return (QuadriRefLinkPartType)partType.PartKind;
                }
                return QuadriRefLinkPartType.Part;
            }
        }

        /// <summary>
        /// The port of the reference link the part starts at.
        /// </summary>
        public QuadriPort StartPort
        {
            get
            {
                return m_quadriRefLink.Ports.GetItemFromNumber(NativePart.StartPort);
            }
        }

        /// <summary>
        /// The port of the reference link the part ends at.
        /// </summary>
        public QuadriPort EndPort
        {
            get
            {
                return m_quadriRefLink.Ports.GetItemFromNumber(NativePart.EndPort);
            }
        }

        /// <summary>
        /// Length of the stretch of the reference link the part runs along, in metres: the measured length when one
        /// was set, else the length along the link.
        /// </summary>
        public double Length
        {
            get
            {
                double? measured = NativePart.MeasuredLength;
                return measured.HasValue ? measured.Value : Math.Abs(EndPort.Location - StartPort.Location) * m_quadriRefLink.Length;
            }
            set
            {
                NativePart.MeasuredLength = value;
                m_quadriRefLink.MarkChanged();
            }
        }

        /// <summary>
        /// True when the part's reference link is locked read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                EnsureNotDisposed();
                return m_quadriRefLink.IsReadOnly;
            }
        }

        /// <summary>
        /// The date the part's version is valid from, or null.
        /// </summary>
        public DateTime? StartDate
        {
            get
            {
                return NativePart.StartDate;
            }
            set
            {
                NativePart.StartDate = value;
                m_quadriRefLink.MarkChanged();
            }
        }

        /// <summary>
        /// How the part's length was measured: a value of the catalogue's measurement methods.
        /// </summary>
        public int MeasurementMethod
        {
            get
            {
                return NativePart.MeasurementMethod;
            }
            set
            {
                NativePart.MeasurementMethod = value;
                m_quadriRefLink.MarkChanged();
            }
        }

        /// <summary>
        /// The date the part's length was measured, or null.
        /// </summary>
        public DateTime? DateOfMeasurement
        {
            get
            {
                return NativePart.DateOfMeasurement;
            }
            set
            {
                NativePart.DateOfMeasurement = value;
                m_quadriRefLink.MarkChanged();
            }
        }

        /// <summary>
        /// The lanes of the part.
        /// </summary>
        public List<string> Lanes
        {
            get
            {
                return NativePart.Lanes;
            }
            set
            {
                NativePart.Lanes = value ?? new List<string>();
                m_quadriRefLink.MarkChanged();
            }
        }

        /// <summary>
        /// The date the part's version ended, or null while it is valid.
        /// </summary>
        public DateTime? EndDate
        {
            get
            {
                return NativePart.EndDate;
            }
            set
            {
                NativePart.EndDate = value;
                m_quadriRefLink.MarkChanged();
            }
        }

        /// <summary>
        /// The state of the part against the model server: that of its reference link.
        /// </summary>
        public QuadriItemServerState ServerState
        {
            get
            {
                return m_quadriRefLink.NetElementState;
            }
        }

        /// <summary>
        /// The attributes of the part, of the attribute types of its reference link part type.
        /// </summary>
        public unsafe QuadriAttributeSet Attributes
        {
            get
            {
                EnsureNotDisposed();
                if (null == m_QuadriAttributeSet)
                {
                    nvdb.RefLinkPartData part = NativePart;
                    nvdb.RefLinkPartTypeData partType;
                    SortedDictionary<int, nvdb.AttributeTypeData> types = Project.NativeData.TypeRegistry.RefLinkPartTypes.TryGetValue(part.TypeId, out partType)
                        ? partType.AttributeTypes
                        : new SortedDictionary<int, nvdb.AttributeTypeData>();
                    nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
                    nvdb.AttributeSetData data = new nvdb.AttributeSetData(part.Attributes, types);
                    m_QuadriAttributeSet = new QuadriAttributeSet(Model, Project, objectPool,
                        nvdb.ObjectPool.Allocate<nvdb.AttributeSet>(objectPool, data),
                        nvdb.ObjectPool.Allocate<nvdb.AttributeTypeSet>(objectPool, types));
                }
                return m_QuadriAttributeSet;
            }
        }

        /// <summary>
        /// The plain attribute types of the part, those of its reference link part type.
        /// </summary>
        public QuadriAttributeTypeSet AttributeTypes
        {
            get
            {
                EnsureNotDisposed();
                SortedDictionary<int, nvdb.AttributeTypeData> types = new SortedDictionary<int, nvdb.AttributeTypeData>();
                nvdb.RefLinkPartTypeData partType;
                if (Project.NativeData.TypeRegistry.RefLinkPartTypes.TryGetValue(NativePart.TypeId, out partType))
                {
                    foreach (nvdb.AttributeTypeData attributeType in partType.AttributeTypes.Values)
                    {
                        if (!attributeType.IsSpatial)
                        {
                            types.Add(attributeType.Id, attributeType);
                        }
                    }
                }
                return QuadriAttributeTypeSet.Create(Model, Project, types);
            }
        }

        /// <summary>
        /// The spatial attributes (geometry) of the part, of the spatial attribute types of its reference link part
        /// type.
        /// </summary>
        public unsafe QuadriSpatialAttributeSet SpatialAttributes
        {
            get
            {
                EnsureNotDisposed();
                nvdb.RefLinkPartData part = NativePart;
                nvdb.RefLinkPartTypeData partType;
                SortedDictionary<int, nvdb.AttributeTypeData> types = Project.NativeData.TypeRegistry.RefLinkPartTypes.TryGetValue(part.TypeId, out partType)
                    ? partType.AttributeTypes
                    : new SortedDictionary<int, nvdb.AttributeTypeData>();
                nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
                nvdb.AttributeSetData data = new nvdb.AttributeSetData(part.Attributes, types);
                return new QuadriSpatialAttributeSet(Model, Project, objectPool,
                    nvdb.ObjectPool.Allocate<nvdb.SpatialAttributeSet>(objectPool, data),
                    nvdb.ObjectPool.Allocate<nvdb.SpatialAttributeTypeSet>(objectPool, types));
            }
        }

        /// <summary>
        /// The locational attributes of the part: where a part of a detailed link lies on the links above it.
        /// </summary>
        public QuadriLocationalAttributeSet LocationalAttributes
        {
            get
            {
                EnsureNotDisposed();
                if (null == m_QuadriLocationalAttributeSet)
                {
                    m_QuadriLocationalAttributeSet = QuadriLocationalAttributeSet.Create(Model, Project, NativePart.LocationalAttributes,
                        new SortedDictionary<int, nvdb.LocationalAttributeTypeData>(), null);
                }
                return m_QuadriLocationalAttributeSet;
            }
        }

        /// <summary>
        /// The box around the stretch of the reference link the part runs along.
        /// </summary>
        public override BoundingBox3D BoundingBox
        {
            get
            {
                BoundingBox3D box = null;
                foreach (double[] point in m_quadriRefLink.GetPoints(StartPort.Location, EndPort.Location))
                {
                    Point3D p = new Point3D(point[0], point[1], point.Length > 2 ? point[2] : 0.0);
                    BoundingBox3D pointBox = new BoundingBox3D(p, p);
                    box = null == box ? pointBox : box + pointBox;
                }
                return box;
            }
        }

        /// <summary>
        /// Deletes the part: its version ends today.
        /// </summary>
        public void Delete()
        {
            if (!CanBeDeleted())
            {
                throw new InvalidOperationException(string.Format("Part {0} of reference link {1} can not be deleted", m_RefLinkPartNumber, m_quadriRefLink.NetElementId));
            }
            NativePart.EndDate = DateTime.Today;
            m_quadriRefLink.MarkChanged();
        }

        protected override DateTime? GetStartDate()
        {
            return NativePart.StartDate;
        }

        private nvdb.RefLinkPartData NativePart
        {
            get
            {
                EnsureNotDisposed();
                return m_quadriRefLink.GetNativePart(m_RefLinkPartNumber);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (null != m_QuadriAttributeSet)
                {
                    m_QuadriAttributeSet.Dispose();
                    m_QuadriAttributeSet = null;
                }
                if (null != m_QuadriLocationalAttributeSet)
                {
                    m_QuadriLocationalAttributeSet.Dispose();
                    m_QuadriLocationalAttributeSet = null;
                }
            }
            base.Dispose(disposing);
        }

        private static ResourceManager m_manager;
        private readonly int m_RefLinkPartNumber;
        private readonly QuadriRefLink m_quadriRefLink;
        private QuadriAttributeSet m_QuadriAttributeSet;
        private QuadriLocationalAttributeSet m_QuadriLocationalAttributeSet;
    }
}
