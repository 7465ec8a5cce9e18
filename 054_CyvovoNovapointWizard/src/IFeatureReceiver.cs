using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Wizard
{
	/// <summary>
	/// Represents a class that holds features.
	/// </summary>
	public interface IFeatureReceiver
	{
		#region Properties

		/// <summary>
		/// Gets the QuadriModel object.
		/// </summary>
		QuadriModel QuadriModel { get; }

		/// <summary>
		/// Gets or sets the IDs of added features.
		/// </summary>
		int[] IdsOfAddedFeatures { get; set; }

		#endregion Properties
	}
}
