#nullable disable annotations

using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriPort: the port as its net element holds it in the project's database.
    /// </summary>
    public partial class QuadriPort
    {
        /// <summary>
        /// A port of a reference link or of a node, after the net element it belongs to.
        /// </summary>
        public QuadriPortType PortType
        {
            get
            {
                return NetElement is QuadriRefLink ? QuadriPortType.LinkPort : QuadriPortType.NodePort;
            }
        }

        /// <summary>
        /// Where the port lies along its reference link (0 at the start, 1 at the end).
        /// </summary>
        public double Location
        {
            get
            {
                return NativePort.Location;
            }
        }

        /// <summary>
        /// The net element the port belongs to.
        /// </summary>
        public QuadriNetElementItem NetElement
        {
            get
            {
                EnsureNotDisposed();
                return m_QuadriPortSet.OwnerNetElement;
            }
        }

        /// <summary>
        /// The port of another net element this port connects to, or null.
        /// </summary>
        public QuadriPort ConnectedPort
        {
            get
            {
                nvdb.PortData port = NativePort;
                if (0 == port.ConnectedNetElementId)
                {
                    return null;
                }
                QuadriNetElementItem connected = NetElement.GetNetElement(port.ConnectedNetElementId);
                return null == connected ? null : connected.Ports.GetItemFromNumber(port.ConnectedPortNumber);
            }
        }

        internal QuadriPort(QuadriPortSet portSet, int portNumber)
            : this(portSet.Model, portSet.Project, portNumber)
        {
            m_QuadriPortSet = portSet;
        }

        private nvdb.PortData NativePort
        {
            get
            {
                EnsureNotDisposed();
                return m_QuadriPortSet.GetNativePort(m_portNumber);
            }
        }
    }

    /// <summary>
    /// The rest of QuadriPortSet: the ports of a net element as the project's database holds them.
    /// </summary>
    public partial class QuadriPortSet
    {
        internal unsafe QuadriPortSet(QuadriModel quadriModel, QuadriProjectBase project, nvdb.ObjectPool* objectPool, nvdb.PortSet* portSet, QuadriNetElementItem ownerNetElement)
            : base(quadriModel, project, objectPool, (nvdb.GenericSet*)portSet)
        {
            m_PortSet = portSet;
            m_ownerNetElement = ownerNetElement;
            m_Items = new Dictionary<int, QuadriPort>();
        }

        /// <summary>
        /// The ports <paramref name="ports"/> of <paramref name="ownerNetElement"/>, with a pool of their own.
        /// </summary>
        internal static unsafe QuadriPortSet Create(QuadriNetElementItem ownerNetElement, List<nvdb.PortData> ports)
        {
            nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
            return new QuadriPortSet(ownerNetElement.Model, ownerNetElement.Project, objectPool, nvdb.ObjectPool.Allocate<nvdb.PortSet>(objectPool, ports), ownerNetElement);
        }

        /// <summary>
        /// The net element the ports belong to.
        /// </summary>
        public QuadriNetElementItem OwnerNetElement
        {
            get
            {
                EnsureNotDisposed();
                return m_ownerNetElement;
            }
        }

        /// <summary>
        /// The port at <paramref name="index"/>.
        /// </summary>
        public new QuadriPort GetItem(int index)
        {
            List<nvdb.PortData> ports = NativeData;
            if (index < 0 || index >= ports.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            return GetWrapper(ports[index].Number);
        }

        /// <summary>
        /// The port numbered <paramref name="portNumber"/>, or null when the net element has none.
        /// </summary>
        public QuadriPort GetItemFromNumber(int portNumber)
        {
            return null == NativeData.Find(p => p.Number == portNumber) ? null : GetWrapper(portNumber);
        }

        /// <summary>
        /// Adds a port of <paramref name="portType"/> to the owner, with the next free number: a node port, or a link
        /// port at the start of its reference link when the link has no port yet, else at its end.
        /// </summary>
        public QuadriPort Create(QuadriPortType portType)
        {
            if (!HasOnwerNetElement())
            {
                throw new InvalidOperationException("The port set has no net element to add ports to");
            }
            if ((portType == QuadriPortType.LinkPort) != (m_ownerNetElement is QuadriRefLink))
            {
                throw new ArgumentException(string.Format("A {0} can not be added to this net element", portType), "portType");
            }
            List<nvdb.PortData> ports = NativeData;
            nvdb.PortData port = new nvdb.PortData();
            foreach (nvdb.PortData existing in ports)
            {
                port.Number = Math.Max(port.Number, existing.Number);
            }
            port.Number++;
            port.Location = portType == QuadriPortType.LinkPort && ports.Count > 0 ? 1.0 : 0.0;
            ports.Add(port);
            MarkChanged();
            return GetWrapper(port.Number);
        }

        internal nvdb.PortData GetNativePort(int portNumber)
        {
            nvdb.PortData port = NativeData.Find(p => p.Number == portNumber);
            if (null == port)
            {
                throw new InvalidOperationException(string.Format("Port {0} is not in the net element", portNumber));
            }
            return port;
        }

        /// <summary>
        /// Marks the owner changed since it was saved.
        /// </summary>
        internal void MarkChanged()
        {
            nvdb.NetElementData netElement;
            if (null != m_ownerNetElement && Project.NativeData.NetElements.TryGetValue(m_ownerNetElement.NetElementId, out netElement))
            {
                netElement.IsDirty = true;
            }
        }

        private bool HasOnwerNetElement()
        {
            return null != m_ownerNetElement;
        }

        private unsafe List<nvdb.PortData> NativeData
        {
            get
            {
                EnsureNotDisposed();
                return nvdb.NativeStore.Get<List<nvdb.PortData>>(m_PortSet);
            }
        }

        private QuadriPort GetWrapper(int portNumber)
        {
            QuadriPort port;
            if (!m_Items.TryGetValue(portNumber, out port))
            {
                port = new QuadriPort(this, portNumber);
                m_Items.Add(portNumber, port);
            }
            return port;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !IsDisposed())
            {
                foreach (QuadriPort port in m_Items.Values)
                {
                    port.Dispose();
                }
                m_Items.Clear();
            }
            base.Dispose(disposing);
        }

        private readonly Dictionary<int, QuadriPort> m_Items;
    }
}
