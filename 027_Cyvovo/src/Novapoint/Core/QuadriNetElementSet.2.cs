#nullable disable annotations

using System;
using System.Collections.Generic;
using log4net;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriNetElementSet: net elements (reference links and nodes) of a project on the engine's net
    /// element set, read by position or id, copied, made from features and validated.
    /// </summary>
    public partial class QuadriNetElementSet
    {
        internal unsafe QuadriNetElementSet(QuadriModel quadriModel, QuadriProjectBase project, nvdb.ObjectPool* objectPool, nvdb.NetElementSet* netElementSet)
            : base(quadriModel, project, objectPool, (nvdb.GenericSet*)netElementSet)
        {
            m_NetElementSet = netElementSet;
            m_Items = new Dictionary<int, QuadriNetElementItem>();
        }

        /// <summary>
        /// A set of <paramref name="netElements"/> of <paramref name="project"/>, with a pool of its own.
        /// </summary>
        internal static unsafe QuadriNetElementSet Create(QuadriModel quadriModel, QuadriProjectBase project, IEnumerable<nvdb.NetElementData> netElements)
        {
            nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
            nvdb.NetElementSetData data = new nvdb.NetElementSetData(project.NativeData, netElements);
            return new QuadriNetElementSet(quadriModel, project, objectPool, nvdb.ObjectPool.Allocate<nvdb.NetElementSet>(objectPool, data));
        }

        /// <summary>
        /// The number of bytes each net element of the set takes in the model's file, in the set's order.
        /// </summary>
        public List<ulong> GetAllStreamSizes()
        {
            return NativeData.ConvertAll<ulong>(nvdb.ProjectData.GetStreamSize);
        }

        /// <summary>
        /// True while the set can still be read (it is not disposed).
        /// </summary>
        public bool IsAlive
        {
            get
            {
                return !IsDisposed();
            }
        }

        /// <summary>
        /// The ids of the features the net elements of the set were made from, each once, in the set's order.
        /// </summary>
        public List<int> GetFeatureIDs()
        {
            List<int> ids = new List<int>();
            foreach (nvdb.NetElementData netElement in NativeData)
            {
                if (0 != netElement.FeatureId && !ids.Contains(netElement.FeatureId))
                {
                    ids.Add(netElement.FeatureId);
                }
            }
            return ids;
        }

        /// <summary>
        /// The box around the net elements, or null when they have no points.
        /// </summary>
        public override BoundingBox3D BoundingBox
        {
            get
            {
                BoundingBox3D box = null;
                foreach (nvdb.NetElementData netElement in NativeData)
                {
                    foreach (double[] point in netElement.Points)
                    {
                        Point3D p = new Point3D(point[0], point[1], point.Length > 2 ? point[2] : 0.0);
                        BoundingBox3D pointBox = new BoundingBox3D(p, p);
                        box = null == box ? pointBox : box + pointBox;
                    }
                }
                return box;
            }
        }

        /// <summary>
        /// The net element at <paramref name="index"/>.
        /// </summary>
        public new QuadriNetElementItem GetItem(int index)
        {
            List<nvdb.NetElementData> data = NativeData;
            if (index < 0 || index >= data.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            return GetWrapper(data[index]);
        }

        /// <summary>
        /// Adds a net element of the same project to the set.
        /// </summary>
        public override void AddItem(IObjectBase objectItem)
        {
            QuadriNetElementItem netElement = objectItem as QuadriNetElementItem;
            if (null == netElement)
            {
                throw new ArgumentException("Only net elements can be added to a net element set", "objectItem");
            }
            nvdb.NetElementSetData data = NativeData;
            if (null == GetItemFromID(netElement.NetElementId))
            {
                data.Add(data.Project.NetElements[netElement.NetElementId]);
            }
        }

        /// <summary>
        /// True when a net element of the set is locked read-only.
        /// </summary>
        public bool ContainsAnyReadOnlyItems()
        {
            return NativeData.Exists(netElement => netElement.IsReadOnly);
        }

        /// <summary>
        /// The net element <paramref name="netElementId"/> of the set, or null when the set does not hold it.
        /// </summary>
        public QuadriNetElementItem GetItemFromID(int netElementId)
        {
            nvdb.NetElementData netElement = NativeData.Find(n => n.Id == netElementId);
            return null == netElement ? null : GetWrapper(netElement);
        }

        /// <summary>
        /// The ids of the net elements of the set none of whose points lies in <paramref name="window"/>.
        /// </summary>
        public List<int> FindNetElementIdsOutsideWindow(BoundingBox2D window)
        {
            List<int> ids = new List<int>();
            foreach (nvdb.NetElementData netElement in NativeData)
            {
                if (netElement.Points.Length > 0 && !Array.Exists(netElement.Points, point => IsInWindow(point, window)))
                {
                    ids.Add(netElement.Id);
                }
            }
            return ids;
        }

        /// <summary>
        /// True when the point (x, y, z) lies in <paramref name="window"/>.
        /// </summary>
        internal static bool IsInWindow(double[] point, BoundingBox2D window)
        {
            return point[0] >= window.MinPoint.X && point[0] <= window.MaxPoint.X && point[1] >= window.MinPoint.Y && point[1] <= window.MaxPoint.Y;
        }

        /// <summary>
        /// The ids of the net elements of the set, in the set's order.
        /// </summary>
        public List<int> GetNetElementIds()
        {
            List<int> ids = new List<int>();
            foreach (nvdb.NetElementData netElement in NativeData)
            {
                ids.Add(netElement.Id);
            }
            return ids;
        }

        /// <summary>
        /// Copies the net elements of <paramref name="source"/> into this set's project, listing each old id with
        /// its new one in <paramref name="netElementIdList"/>: their geometry, level, dates, ports (connected to the
        /// copies of the net elements they were connected to, else to none) and reference link parts (with their
        /// attributes and their locational attributes on copied net elements). Each copy keeps the id of the feature
        /// it was made from until that feature is copied too.
        /// </summary>
        public void CopyFrom(QuadriNetElementSet source, QuadriNetElementIdList netElementIdList)
        {
            nvdb.NetElementSetData data = NativeData;
            List<nvdb.NetElementData> copies = new List<nvdb.NetElementData>();
            foreach (nvdb.NetElementData from in source.NativeData)
            {
                nvdb.NetElementData copy = new nvdb.NetElementData();
                copy.Id = data.Project.NextNetElementId--;
                copy.NetElementTypeId = from.NetElementTypeId;
                copy.IsNode = from.IsNode;
                copy.FeatureId = from.FeatureId;
                copy.TopologyLevel = from.TopologyLevel;
                copy.StartDate = from.StartDate;
                copy.EndDate = from.EndDate;
                copy.Points = Array.ConvertAll(from.Points, p => (double[])p.Clone());
                copy.IsDirty = true;
                data.Project.NetElements.Add(copy.Id, copy);
                data.Add(copy);
                netElementIdList.Add(from.Id, copy.Id);
                copies.Add(copy);
            }
            int index = 0;
            foreach (nvdb.NetElementData from in source.NativeData)
            {
                nvdb.NetElementData copy = copies[index++];
                foreach (nvdb.PortData port in from.Ports)
                {
                    nvdb.PortData portCopy = new nvdb.PortData();
                    portCopy.Number = port.Number;
                    portCopy.Location = port.Location;
                    portCopy.ConnectedNetElementId = netElementIdList.GetNewId(port.ConnectedNetElementId);
                    portCopy.ConnectedPortNumber = 0 == portCopy.ConnectedNetElementId ? 0 : port.ConnectedPortNumber;
                    copy.Ports.Add(portCopy);
                }
                foreach (nvdb.RefLinkPartData part in from.Parts)
                {
                    nvdb.RefLinkPartData partCopy = new nvdb.RefLinkPartData();
                    partCopy.Number = part.Number;
                    partCopy.TypeId = part.TypeId;
                    partCopy.StartPort = part.StartPort;
                    partCopy.EndPort = part.EndPort;
                    partCopy.StartDate = part.StartDate;
                    partCopy.EndDate = part.EndDate;
                    partCopy.MeasurementMethod = part.MeasurementMethod;
                    partCopy.DateOfMeasurement = part.DateOfMeasurement;
                    partCopy.Lanes = new List<string>(part.Lanes);
                    foreach (KeyValuePair<int, object> attribute in part.Attributes)
                    {
                        partCopy.Attributes[attribute.Key] = QuadriModel.CopyValue(attribute.Value);
                    }
                    QuadriModel.CopyLocationalAttributes(part.LocationalAttributes, partCopy.LocationalAttributes, netElementIdList);
                    copy.Parts.Add(partCopy);
                }
            }
        }

        /// <summary>
        /// Copies the net element <paramref name="source"/> into this set's project as <see
        /// cref="CopyFrom(QuadriNetElementSet, QuadriNetElementIdList)"/> does, and returns the copy.
        /// </summary>
        public QuadriNetElementItem CopyFrom(QuadriNetElementItem source)
        {
            QuadriNetElementIdList netElementIdList = new QuadriNetElementIdList();
            CopyFrom(Create(source.Model, source.Project, new[] { source.Project.NativeData.NetElements[source.NetElementId] }), netElementIdList);
            nvdb.NetElementSetData data = NativeData;
            return GetWrapper(data[data.Count - 1]);
        }

        /// <summary>
        /// Makes a reference link of <paramref name="netElementTypeId"/> along the first curve of
        /// <paramref name="feature"/> and adds it to the set: a top level link with ports at its start and end and
        /// one part between them (of the type registry's first reference link part type). The engine keeps curves as
        /// lines of points, so the step and chord heights that would divide arcs change nothing.
        /// </summary>
        public QuadriNetElementItem CreateFromFeature(QuadriFeatureItem feature, int netElementTypeId, bool useStep, double horizontalChordHeightOrStep, double verticalChordHeight)
        {
            if (null == feature)
            {
                throw new ArgumentNullException("feature");
            }

            double[][] points = FirstCurve(feature);
            if (null == points)
            {
                throw new ArgumentException("The feature has no curve to make a reference link along", "feature");
            }

            nvdb.NetElementSetData data = NativeData;
            nvdb.NetElementData link = new nvdb.NetElementData();
            link.Id = data.Project.NextNetElementId--;
            link.NetElementTypeId = netElementTypeId;
            link.FeatureId = feature.FeatureId;
            link.Points = Array.ConvertAll(points, p => (double[])p.Clone());
            link.IsDirty = true;
            nvdb.PortData startPort = new nvdb.PortData();
            startPort.Number = 1;
            nvdb.PortData endPort = new nvdb.PortData();
            endPort.Number = 2;
            endPort.Location = 1.0;
            link.Ports.Add(startPort);
            link.Ports.Add(endPort);
            nvdb.RefLinkPartData part = new nvdb.RefLinkPartData();
            part.Number = 1;
            foreach (int partTypeId in data.Project.TypeRegistry.RefLinkPartTypes.Keys)
            {
                part.TypeId = partTypeId;
                break;
            }
            part.StartPort = startPort.Number;
            part.EndPort = endPort.Number;
            link.Parts.Add(part);
            data.Project.NetElements.Add(link.Id, link);
            data.Add(link);
            return GetWrapper(link);
        }

        /// <summary>
        /// The points of the first curve of <paramref name="feature"/> (of two points or more), or null when it has none.
        /// </summary>
        internal static double[][] FirstCurve(QuadriFeatureItem feature)
        {
            foreach (object value in feature.Project.NativeData.Features[feature.FeatureId].Attributes.Values)
            {
                double[][][] geometry = value as double[][][];
                if (null != geometry && geometry.Length > 0 && geometry[0].Length >= 2)
                {
                    return geometry[0];
                }
            }
            return null;
        }

        /// <summary>
        /// Deletes every net element of the set from the project (a link frees the features on it first).
        /// </summary>
        public void DeleteNetElements()
        {
            List<nvdb.NetElementData> data = NativeData;
            foreach (QuadriNetElementItem item in data.ConvertAll(GetWrapper))
            {
                if (item.IsAlive)
                {
                    ((Cyvovo.Core.Model.IDeletableObject)item).Delete();
                }
            }
            data.Clear();
        }

        /// <summary>
        /// Locks every net element of the set read-only (the result of a read-only task), or releases the lock.
        /// </summary>
        public void DebugSetReadOnly(bool readOnly)
        {
            foreach (nvdb.NetElementData netElement in NativeData)
            {
                netElement.IsReadOnly = readOnly;
            }
        }

        /// <summary>
        /// Checks the net elements: a reference link needs two points or more. With <paramref name="dirtyOnly"/> only
        /// changed ones are checked. Returns true when all are valid.
        /// </summary>
        public bool ValidateNetElements(bool dirtyOnly, bool updateFlags, bool includeReadOnly, out bool foundFatal)
        {
            foundFatal = false;
            bool valid = true;
            foreach (nvdb.NetElementData netElement in NativeData)
            {
                if (dirtyOnly && !netElement.IsDirty)
                {
                    continue;
                }
                if (!netElement.IsNode && netElement.Points.Length < 2)
                {
                    valid = false;
                }
            }
            return valid;
        }

        /// <summary>
        /// Id of the net element a wrapper is being made for.
        /// </summary>
        internal int CurrentNetElementId
        {
            get
            {
                return m_CurrentNetElementId;
            }
        }

        private unsafe nvdb.NetElementSetData NativeData
        {
            get
            {
                EnsureNotDisposed();
                return nvdb.NativeStore.Get<nvdb.NetElementSetData>(m_NetElementSet);
            }
        }

        private QuadriNetElementItem GetWrapper(nvdb.NetElementData netElement)
        {
            QuadriNetElementItem item;
            if (!m_Items.TryGetValue(netElement.Id, out item))
            {
                m_CurrentNetElementId = netElement.Id;
                item = netElement.IsNode ? (QuadriNetElementItem)new QuadriNetNode(this) : new QuadriRefLink(this);
                m_Items.Add(netElement.Id, item);
            }
            return item;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !IsDisposed())
            {
                foreach (QuadriNetElementItem item in m_Items.Values)
                {
                    item.Dispose();
                }
                m_Items.Clear();
            }
            base.Dispose(disposing);
        }

        private static ILog m_Log;
        private unsafe nvdb.NetElementSet* m_NetElementSet;
        private readonly Dictionary<int, QuadriNetElementItem> m_Items;
        private int m_CurrentNetElementId;
    }
}
