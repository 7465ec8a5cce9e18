/*
 * Wraps one network element, identified by an integer id, as an object item. Equality, hashing and
 * ordering use only that id. ToString builds a localized label through a resource manager that is
 * created on first use and shared by all instances. IsInsideQuery unwraps a sub-model query, then
 * tests the native element set against a net element query or a selection's net element query.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;

using log4net;

using Cyvovo.Core.Exceptions;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// An item in the network.
	/// </summary>
	public abstract partial class QuadriNetElementItem : QuadriBaseObjectItem
	{
		#region constructor

		internal QuadriNetElementItem(QuadriModel quadriModel, QuadriProjectBase project, int netElementId)
			: base(quadriModel, project)
		{
			m_NetElementId = netElementId;
			m_netElementTypeId = -1;
		}

		internal QuadriNetElementItem(QuadriModel quadriModel, QuadriProjectBase project, int netElementId, [MarshalAs(UnmanagedType.U1)] bool isDeleted)
			: base(quadriModel, project)
		{
			m_NetElementId = netElementId;
			m_netElementTypeId = -1;
			var deleteOnError = false;

			// deleteOnError becomes true only after the assignment succeeds, so the finally block
			// disposes the half-built item only when an exception leaves it false.
			try
			{
				m_IsDeleted = isDeleted;
				deleteOnError = true;
			}
			finally
			{
				if (!deleteOnError)
					Dispose(true);
			}
		}

		#endregion constructor

		#region public properties

		public int NetElementId
		{
			get
			{
				EnsureNotDisposed();
				return m_NetElementId;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool IsInsideQuery(IQuery query)
		{
			unsafe
			{
				// The native set is fetched before any type test, so it is requested even when the
				// query matches neither type and false is returned.
				var wrappedNetElement = EnsureNativeNetElementSet();

				var completeQuery = query;
				// Only one level of sub-model wrapping is removed before the type tests.
				var subSetQuery = completeQuery as QuadriSubModelQuery;
				if (null != subSetQuery)
					completeQuery = subSetQuery.WrappedQuery;

				var netOSelectQuery = completeQuery as QuadriNetElementQuery;
				if (null != netOSelectQuery)
					return IsInNetElementQuery(wrappedNetElement, netOSelectQuery);

				var selection = completeQuery as QuadriSelection;
				// Any other query type, and a null query (every as-cast yields null), is treated
				// as not matching.
				if (null == selection)
					return false;
				return IsInNetElementQuery(wrappedNetElement, selection.NetElementQuery);
			}
		}

		public override string ToString()
		{
			// Disposed is tested before liveness, and both of these labels use the raw id without
			// localization.
			if (IsDisposed())
				return m_NetElementId + " (Disposed)";

			if (!IsAlive)
				return m_NetElementId + " (Removed)";

			string nodeOrLink = ResourceManager.GetString("Node");

			if (NetElementType == QuadriNetElementItemType.Link)
				nodeOrLink = ResourceManager.GetString("Link");

			// Example with id 42: a Link with a "Link" resource gives "Link (42)"; if the lookup
			// returns null or empty, only "42" is returned.
			if (!string.IsNullOrEmpty(nodeOrLink))
				return string.Format("{0} ({1})", nodeOrLink, m_NetElementId);

			return "" + m_NetElementId;
		}

		public override ulong RuntimeId
		{
			get { return ObjectItemUtils.MakeRuntimeId((IObjectItem)this, m_NetElementId); }
		}

		#endregion public properties

		public unsafe IntPtr EnsureNetElementSetPtr()
		{
			var ptrWrappedNetElementSet = new IntPtr(EnsureNativeNetElementSet());
			return ptrWrappedNetElementSet;
		}

		#region public methods

		/// <summary>
		/// Determines if net element can be deleted in the GUI.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool CanBeDeleted()
		{
			if (!IsAlive)
				return false;
			// Deletion needs a live element that is neither outside nor incomplete; then only
			// ReadOnly refuses, and Normal, New or any other state allows it.
			if (!IsOutside && !IsIncomplete)
			{
				switch (NetElementState)
				{
					case QuadriItemServerState.ReadOnly:
						return false;
					case QuadriItemServerState.Normal:
					case QuadriItemServerState.New:
					default:
						return true;
				}
			}
			return false;
		}

		#endregion public methods

		protected override int GetLocalHashCode()
		{
			return m_NetElementId.GetHashCode();
		}

		protected override int LocalCompareTo(IObjectBase other)
		{
			// The cast throws InvalidCastException if other is not a QuadriNetElementItem.
			var otherItem = (QuadriNetElementItem)other;

			return (m_NetElementId.CompareTo(otherItem.NetElementId));
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected override bool LocalEquals(IObjectBase other)
		{
			var on = (QuadriNetElementItem)other;
			return (m_NetElementId == on.m_NetElementId);
		}

		private int m_NetElementId;
		private int m_netElementTypeId;

		// holds the resource manager
		internal static ResourceManager m_manager = null;

		// a logger for this class
		protected static ILog m_Log = LogManager.GetLogger(typeof(QuadriNetElementItem));

		#region ResourceManager

		internal static ResourceManager ResourceManager
		{
			get
			{
				// Created on first use and then reused by every instance, because the field is
				// static.
				if (m_manager == null)
				{
					m_manager = new ResourceManager("Cyvovo.Novapoint.Core.Resources.Strings",
						Assembly.GetExecutingAssembly());
				}

				return m_manager;
			}
		}

		#endregion ResourceManager
	}
}
