using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// The TurnExtentAttribute holds a TurnExtent. A TurnExtent defines a turn from one
	/// refLinkSection to another refLinkSection going through a node in a road
	/// network. It is defined by a reference to the source refLinkSection, a reference to
	/// the destination refLinkSection and a passage track in the middle section of the
	/// node.
	/// </summary>
	public partial class QuadriTurnExtentAttribute : QuadriBaseLocationalAttribute
	{
		/// <summary>
		/// Override of the ToString() function
		/// </summary>
		/// <returns>returns "entry reflink ID - node ID - exit reflink ID" as a string</returns>
		public override string ToString()
		{
			// Checked first, so a disposed turn can still be logged without reading its sections
			// or node.
			if (this.IsDisposed())
			{
				// Just return a standard text
				return "QuadriTurnExtentAttribute (Disposed)";
			}

			string thisMeterStr;
			Assembly thisAssembly = Assembly.GetExecutingAssembly();
			ResourceManager resourceManager = new ResourceManager("Cyvovo.Novapoint.Core.Resources.Strings", thisAssembly);

			thisMeterStr = resourceManager.GetString("ShortMeter");

			// For example, entry section on element 10, node 20 and exit section on element 30
			// give "10 - 20 - 30".
			return GetEntryRefLinkSection().NetElementId + " - " + Node.NetElementId + " - " + GetExitRefLinkSection().NetElementId;
		}

		/// <summary>
		/// Check if the value for this locAtt is locked and if the value may be edited
		/// </summary>
		/// <returns>true if the value is locked otherwise false</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public override unsafe bool IsInLockSection()
		{
			// A turn is locked only when both the entry and exit sections are locked. The exit
			// section is not queried when the entry section is not locked.
			this.EnsureNotDisposed();
			QuadriLocationRefLinkSection entrySection = this.GetEntryRefLinkSection();
			if (!this.Project.IsInLockSection(entrySection.NetElementId, entrySection.StartPosition, entrySection.EndPosition))
			{
				return false;
			}
			QuadriLocationRefLinkSection exitSection = this.GetExitRefLinkSection();
			return this.Project.IsInLockSection(exitSection.NetElementId, exitSection.StartPosition, exitSection.EndPosition);
		}

		#region Data members

		#endregion

		#region Private/Internal functions
		/// <summary>
		/// Check if this turn extent overlaps with a specified refLink and positions.
		/// </summary>		
		[return: MarshalAs(UnmanagedType.U1)]
        internal bool OverlapsWithNetElement(QuadriLocationRefLinkSection reflinkSection, int netElementId, double location1, double location2)
		{
			// The section must be on the same net element. It then overlaps when either its start
			// or its end passes IsBetweenOrEqual against location1 and location2. For example,
			// section 5–15 on element 3 against 10–20 on element 3 is true through its end.
			if (reflinkSection.NetElementId == netElementId)
			{
				if (IsBetweenOrEqual(reflinkSection.StartPosition, location1, location2) ||
				IsBetweenOrEqual(reflinkSection.EndPosition, location1, location2))
				{
					return true;
				}
			}

			return (false);
		}
		#endregion

		#region Internal constructor/destructor
		// Concstructor
		internal unsafe QuadriTurnExtentAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.LocationalAttributeSet* locationalAttributeSet, EnsureLocationalAttributeCurrent ensureLocationalAttributeCurrent)
			: base(quadriModel, project, locationalAttributeSet, ensureLocationalAttributeCurrent)
		{
		}
		#endregion

		#region Public constructor
		#endregion

	}
}
