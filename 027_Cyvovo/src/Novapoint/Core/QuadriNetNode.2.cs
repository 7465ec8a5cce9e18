#nullable disable annotations

using System;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriNetNode: the date the node's version ended, its connections, and deleting it.
    /// </summary>
    public partial class QuadriNetNode
    {
        /// <summary>
        /// The date the node's version ended, or null while it is valid.
        /// </summary>
        public DateTime? EndDate
        {
            get
            {
                return NativeNetElement.EndDate;
            }
        }

        /// <summary>
        /// Deletes the node.
        /// </summary>
        public void Delete()
        {
            EnsureNotDisposed();
            DeleteNetElement();
        }

        /// <summary>
        /// The net elements connected to the node through their ports or its own.
        /// </summary>
        public QuadriNetElementSet GetConnectedNetElements()
        {
            nvdb.NetElementData node = NativeNetElement;
            System.Collections.Generic.List<nvdb.NetElementData> connected = new System.Collections.Generic.List<nvdb.NetElementData>();
            foreach (nvdb.NetElementData other in Project.NativeData.NetElements.Values)
            {
                if (other != node && (other.Ports.Exists(port => port.ConnectedNetElementId == node.Id) || node.Ports.Exists(port => port.ConnectedNetElementId == other.Id)))
                {
                    connected.Add(other);
                }
            }
            return QuadriNetElementSet.Create(Model, Project, connected);
        }

        private bool AnyConnectedReflinkOutside()
        {
            return AnyConnectedNetElementOutside();
        }
    }
}
