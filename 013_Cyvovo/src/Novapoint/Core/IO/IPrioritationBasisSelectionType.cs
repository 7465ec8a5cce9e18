namespace Cyvovo.Novapoint.Core.IO
{
	/// <summary>
	/// Interface for prioritation basis interface
	/// </summary>
	public interface IPrioritationBasisSelectionType
	{
		/// <summary>
		/// Property indication if prioritation basis should be used in a selection type
		/// </summary>
		bool PrioritySelectionTypeBasis { get; set; }
	}
}
