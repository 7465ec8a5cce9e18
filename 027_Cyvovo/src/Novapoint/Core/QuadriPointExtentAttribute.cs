using System.Reflection;
using System.Resources;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// A PointExtentAttribute holds one PointExtent. A PointExtent defines a location in a NetElement. This value is given as a double when the PointExtentAttribute is created.
	/// </summary>
	public partial class QuadriPointExtentAttribute : QuadriBaseLocationalAttribute
	{
		/// <summary>
		/// Override of the ToString() function
		/// </summary>
		/// <returns>returns "value location : reflink ID" as a string</returns>
		public override string ToString()
		{
			// Checked first, so a disposed attribute can still be logged or shown without reading
			// RefLink.
			if (this.IsDisposed())
			{
				// Just return a standard text
				return "QuadriPointExtentAttribute (Disposed)";
			}

			string thisReflinkId, thisMeterStr;
			Assembly thisAssembly = Assembly.GetExecutingAssembly();
			// A new ResourceManager is made on each call. ShortMeter is looked up for the current
			// UI culture, and a missing key gives null, which adds nothing to the text.
			ResourceManager resourceManager = new ResourceManager("Cyvovo.Novapoint.Core.Resources.Strings", thisAssembly);

			thisMeterStr = resourceManager.GetString("ShortMeter");

			// A point with no ref link still prints, with "Missing" in place of the ID.
			if (null == this.RefLink)
				thisReflinkId = "Missing";
			else
				thisReflinkId = this.RefLink.NetElementId.ToString();

			// For example, LocationMeter 12.34, ShortMeter "m" and net element 7 give "12.3m @ 7".
			// F1 uses the current culture's decimal separator.
			return LocationMeter.ToString("F1") + thisMeterStr + " @ " + thisReflinkId;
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
		internal unsafe QuadriPointExtentAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.LocationalAttributeSet* locationalAttributeSet, EnsureLocationalAttributeCurrent ensureLocationalAttributeCurrent)
			: base(quadriModel, project, locationalAttributeSet, ensureLocationalAttributeCurrent)
		{
		}
		#endregion

		#region Public constructor
		#endregion
	}
}
