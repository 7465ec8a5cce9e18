using System.Reflection;
using System.Resources;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// A LineExtentAttribute holds one LineExtent. A LineExtent defines a location interval in a NetElement. This value is given as two doubles when the LineExtentAttribute is created.
	/// </summary>
	public partial class QuadriLineExtentAttribute : QuadriBaseLocationalAttribute
	{
		/// <summary>
		/// Override of the ToString() function
		/// </summary>
		/// <returns>returns "startValue - endValue : reflink ID" as a string</returns>
		public override string ToString()
		{
			// Checked first, so a disposed attribute can still be logged or shown without reading
			// RefLink or the meters.
			if (this.IsDisposed())
			{
				// Just return a standard text
				return "QuadriLineExtentAttribute (Disposed)";
			}

			string thisReflinkId, thisMeterStr;
			Assembly thisAssembly = Assembly.GetExecutingAssembly();
			// A new ResourceManager is made on each call. A missing ShortMeter key gives null,
			// which adds nothing.
			ResourceManager resourceManager = new ResourceManager("Cyvovo.Novapoint.Core.Resources.Strings", thisAssembly);

			thisMeterStr = resourceManager.GetString("ShortMeter");

			if (null == RefLink)
				thisReflinkId = "Missing";
			else
				thisReflinkId = RefLink.NetElementId.ToString();

			// For example, StartMeter 0, EndMeter 150.24, ShortMeter "m" and net element 7 give
			// "0.0m - 150.2m @ 7".
			return StartMeter.ToString("F1") + thisMeterStr + " - " + EndMeter.ToString("F1") + thisMeterStr + " @ " + thisReflinkId;
		}

		#region Data members
		#endregion //Data members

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
		internal unsafe QuadriLineExtentAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.LocationalAttributeSet* locationalAttributeSet, EnsureLocationalAttributeCurrent ensureLocationalAttributeCurrent)
			: base(quadriModel, project, locationalAttributeSet, ensureLocationalAttributeCurrent)
		{
		}
		#endregion

		#region Public constructor
		#endregion
	}
}
