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

        private bool AnyConnectedReflinkOutside()
        {
            return AnyConnectedNetElementOutside();
        }
    }
}
