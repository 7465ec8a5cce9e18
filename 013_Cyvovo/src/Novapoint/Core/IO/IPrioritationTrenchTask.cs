namespace Cyvovo.Novapoint.Core.IO
{
	/// <summary>
	/// Interface for prioritation trench task
	/// </summary>
    public interface IPrioritationTrenchTask
    {
		/// <summary>
		/// Property indicating the list of features used in overlapping task prioritation
		/// </summary>
		string UserDefinedOrderForOverlappingTaskTrench { get; set; }

		/// <summary>
		/// Property indicating if prioritation should be redone
		/// </summary>
        bool RepriotizeFeatureListTaskTrench { get; set; }
    }
}
