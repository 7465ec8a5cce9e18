using Cyvovo.Core.Model;

namespace Cyvovo.Core.Model
{
	/// <summary>
	/// Interface for delete objects visible in the outliner window.
	/// Interface is used for objects of type ModelSet or ObjectModel.
	/// </summary>
	public interface IDeletableObject
	{
		/// <summary>
		/// Delete the object, e.g removes the model from the list of models in the OutlinerView.
		/// </summary>
		void Delete ();

    /// <summary>
    /// Tell if the object could be deleted. Usually check that the object is not currently used.
    /// </summary>
    /// <returns>If the object could be deletes.</returns>
    bool CanBeDeleted();
  }
}
