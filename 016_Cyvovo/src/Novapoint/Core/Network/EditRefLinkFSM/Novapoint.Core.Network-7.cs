/*
 * A pair of integer indexes locates one point of a reference-link part: which part, and which
 * point in that part's own point list. Beyond the constructor nothing acts on the pair, and both
 * values are kept as given.
 */
namespace Cyvovo.Novapoint.Core.Network.EditRefLinkFSM
{
	using System.Windows.Forms;
	using System.Resources;
	using System.Xml.Serialization;
	using Cyvovo.Core.Application;
	using Cyvovo.Core.Model;
	using Cyvovo.Core.Selection;
	using Cyvovo.Core.FSM;
	using Cyvovo.Core.UI.ObjectRenderSystem;
	using Cyvovo.Novapoint.Core.UI.OSG;
	using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
	using Cyvovo.Novapoint.Core.Network.OsgEditingBaseFSM;
	using Cyvovo.Core.Math;
	using Cyvovo.Novapoint.Core.Network;
	using Cyvovo.Core.Exceptions;
	using System.Windows;
	
	#region	Generated code

#region	Contract Header for class: RefLinkPartPointInfo
	
internal
	class RefLinkPartPointInfo 
	{
		#region Variables
		
		/// <summary>
		/// Public, writable and never checked here, so whoever looks a part up with it must keep it
		/// within the part list's bounds.
		/// </summary>
		public int RefLinkPartIndex;

		public int PointIndex;

		
		#endregion
		#region Constructor
		

	 
	/// <summary>
	/// Store indexes for each RefLinkPart and indexes for orignal Points instad of scaled points
	/// </summary>
	public RefLinkPartPointInfo(int _RefLinkPartIndex,int _PointIndex) :base()
	{
		// Both arguments are copied unchanged, so any int, negatives included, can be stored.
		RefLinkPartIndex = _RefLinkPartIndex;
		PointIndex = _PointIndex;
	}
		#endregion
		#region Properties

	
		#endregion
		#region External Methods
		
		#endregion
		#region Method Overrides
		
	
		#endregion
		#region Internal Methods
		
		#endregion
		#region Private Methods
		
		#endregion
#region Contract Filler for State Factory class
#endregion
#region Contract Filler for FSM class
#endregion
#region Contract Filler for Class: RefLinkPartPointInfo
        #region Public Members (properties and methods only, no variables)
#endregion
#endregion
	}//class RefLinkPartPointInfo
#endregion
#endregion
}//namespace
