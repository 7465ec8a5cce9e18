using System.Resources;
using System.Runtime.InteropServices;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// A NetNodeExtentAttribute holds one NetNodeExtent. A NetNodeExtent refers to a node in
	/// the road network. This value is given as a reference to a node when the
	/// NetNodeExtentAttribute is created.
	/// </summary>
	public partial class QuadriNetNodeExtentAttribute : QuadriBaseLocationalAttribute
	{
		[return: MarshalAs(UnmanagedType.U1)]
		public override unsafe bool Equals(QuadriBaseLocationalAttribute other)
		{
			// Two node extents are equal when they refer to the same node ID. Any other attribute
			// type, or null, gives false.
			QuadriNetNodeExtentAttribute otherInstance = other as QuadriNetNodeExtentAttribute;
			if (otherInstance != null)
				return NetNode.NetElementId == otherInstance.NetNode.NetElementId ? true : false;

			return false;
		}
		/// <summary>
		/// Override of the ToString() function
		/// </summary>
		/// <returns>returns the node as a string</returns>
		public override string ToString()
		{
			// Checked first, so a disposed attribute can still be shown without reading NetNode.
			if (this.IsDisposed())
			{
				// Just return a standard text
				return "QuadriNetNodeExtentAttribute (Disposed)";
			}

			return NetNode.ToString();
		}

		#region Data members

		#endregion

		#region Private functions
		#endregion

		#region Internal functions
		#endregion

		#region Public functions
		#endregion

		#region Properties
		#endregion

		#region Internal constructor/destructor
		// Concstructor
		internal unsafe QuadriNetNodeExtentAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.LocationalAttributeSet* locationalAttributeSet, EnsureLocationalAttributeCurrent ensureLocationalAttributeCurrent)
			: base(quadriModel, project, locationalAttributeSet, ensureLocationalAttributeCurrent)
		{
		}
		#endregion

		#region Public constructor
		#endregion
	}
}
