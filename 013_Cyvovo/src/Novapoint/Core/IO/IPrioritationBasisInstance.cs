namespace Cyvovo.Novapoint.Core.IO
{
	/// <summary>
	/// Interface for prioritation basis instance interface
	/// </summary>
    public interface IPrioritationBasisInstance
    {
		/// <summary>
		/// Property indicating the list of features used in overlapping instances prioritation
		/// </summary>
        string UserDefinedOrderForOverlappingInstancesBasis { get; set; }

		/// <summary>
		/// Property indicating if prioritation should be redone
		/// </summary>
        bool RepriotizeFeatureListInstanceBasis { get; set; }
    }
}
