namespace Cyvovo.Novapoint.Core.IO
{
	/// <summary>
	/// Interface for prioritation trench interface
	/// </summary>
	public interface IPrioritationTrenchSelectionType
	{
		/// <summary>
		/// Property indication if prioritation trench should be used in a selection type
		/// </summary>
		bool PrioritySelectionTypeTrench { get; set; }
	}
}
