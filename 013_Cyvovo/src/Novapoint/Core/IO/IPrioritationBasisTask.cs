namespace Cyvovo.Novapoint.Core.IO
{
	/// <summary>
	/// Interface forprioritationbasistask
	/// </summary>
    public interface IPrioritationBasisTask
    {
		/// <summary>
		/// Property indicating the list of features used in overlapping task prioritation
		/// </summary>
		string UserDefinedOrderForOverlappingTaskBasis { get; set; }

		/// <summary>
		/// Property indicating if prioritation should be redone
		/// </summary>
        bool RepriotizeFeatureListTaskBasis { get; set; }
    }
}
