namespace Cyvovo.Novapoint.Core.IO
{
	/// <summary>
	/// Interface for prioritation trench instance interface
	/// </summary>
    public interface IPrioritationTrenchInstance
    {
		/// <summary>
		/// Property indicating the list of features used in overlapping instances prioritation
		/// </summary>
		string UserDefinedOrderForOverlappingInstancesTrench { get; set; }

		/// <summary>
		/// Property indicating if prioritation should be redone
		/// </summary>
        bool RepriotizeFeatureListInstanceTrench { get; set; }
    }
}
