using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using nvdb;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Collections;
using Cyvovo.Core;
using Cyvovo.Core.Math;
using Cyvovo.Core.Exceptions;
using System.Runtime.CompilerServices;
using log4net;
using System.Resources;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// A class that represents a port of a node or a link
    /// </summary>
    public partial class QuadriPort : QuadriBase, IComparable
    {
        private int m_portNumber;
        private QuadriPortSet m_QuadriPortSet;
        private QuadriPortSet m_connectedPortSet;

        /// <summary>
        /// A string representing the type
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            string res = "Port";

            // For example, port 3 gives "Port (3)".
            return string.Format("{0} ({1})", res, m_portNumber);
        }

        #region IComparable Members

        /// <summary>
        /// Compares this object to another QuadriPort
        /// </summary>
        /// <param name="other">The QuadriPort to compare with</param>
        /// <returns>The relative value</returns>
		public virtual int CompareTo(object other)
        {
            // A non-port or null compares as equal rather than throwing.
            QuadriPort otherPort = other as QuadriPort;

            if(otherPort == null)
            {
                return 0;
            }

            // Link ports order by Location and node ports by PortNumber; ports of mixed types
            // compare as equal.
            if (PortType == QuadriPortType.LinkPort && otherPort.PortType == QuadriPortType.LinkPort)
            {
                if (Location < otherPort.Location)
                {
                    return -1; 
                }
         
                if (Location == otherPort.Location)
                {
                    return 0;
                }
         
                return 1;
            }
            else if (PortType == QuadriPortType.NodePort && otherPort.PortType == QuadriPortType.NodePort)
            {
                if (PortNumber < otherPort.PortNumber) 
                {
                    return -1; 
                }
         
                if (PortNumber == otherPort.PortNumber) 
                {
                    return 0;
                }

                return 1;
            }
            return 0;
        }

        #endregion

        /// <summary>
        /// Checks two objects for equality
        /// </summary>
        /// <param name="other">The object to compare with</param>
        /// <returns>True if the objects are equal</returns>
        public override bool Equals(object other)
        {
            // The hard cast throws for non-port arguments, and NetElement must not be null.
            QuadriPort otherPort = (QuadriPort)other;
            
            // Equality uses NetElement and PortNumber while CompareTo uses Location for link
            // ports, so the two can disagree.
            return ((NetElement.Equals(otherPort.NetElement)) && this.PortNumber == otherPort.PortNumber);
        }

        /// <summary>
        /// The portnumber of this port
        /// </summary>
        public int PortNumber
        {
            get
            {
                EnsureNotDisposed();
                return m_portNumber;
            }
        }
        
        
        /// <summary>
        /// Creates a new instance.
        /// For internal use only
        /// </summary>
		/// <param name="quadriModel">The model to create the port object in</param>
		/// <param name="project">The project to create the port object in</param>
        /// <param name="portNumber">The number of the port</param>
        internal QuadriPort (QuadriModel quadriModel, QuadriProjectBase project, int portNumber)
            : base(quadriModel, project)
        {
            m_portNumber = portNumber;
        }
    }

    /// <summary>
    /// A collection of <see cref="QuadriPort"/> objects
    /// </summary>
    public partial class QuadriPortSet : QuadriBaseSet
    {
        unsafe private nvdb.PortSet* m_PortSet;

        private QuadriNetElementItem m_ownerNetElement;

        /// <summary>
        /// Gets the pointer as a native integer
        /// </summary>
        unsafe public nint PortSetPtr
        {
            get
            {
                EnsureNotDisposed();
                // Returns zero once the native set has been released.
                nint retVal = new IntPtr(m_PortSet);
                return retVal;
            }
        }

        ///<summary>
        /// Creates a <see cref="QuadriPort"/> object depending on the owner net element.
        /// </summary>
        /// <returns>QuadriPort object</returns>
        public QuadriPort Create()
        {
            if (HasOnwerNetElement())
            {
                // The port type follows the owner: a ref link owner gives link ports, any other
                // owner gives node ports.
                QuadriPortType portType = (m_ownerNetElement as QuadriRefLink) == null ? QuadriPortType.NodePort : QuadriPortType.LinkPort;

                return Create(portType);
            }
            // Without an owner net element no port is created, so callers must check for null.
            return null;
        }

        /// <summary>
        /// Function gets called when managed part is begin released.
        /// </summary>
        protected override unsafe void ReleasingNative()
        {
            // Only clears the pointer; later access through the pointer properties goes through
            // EnsureNotDisposed.
            m_PortSet = (PortSet*)null;
        }

        unsafe internal nvdb.PortSet* NativePortSet
        {
            get
            {
                EnsureNotDisposed();
                return m_PortSet;
            }
        }
    }
}
