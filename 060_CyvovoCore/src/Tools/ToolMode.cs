namespace Cyvovo.Core.Tools
{
	/// <summary>
	/// Enumeration to be used by tools to indicate their operating mode. If the mode is Create or Edit
	/// than it is modifiable. If the mode is Edit or Delete, the tool is type sensitive and only operators
	/// on items of specific type.
	/// </summary>
	public enum ToolMode
	{
		/// <summary>
		/// Indicating that the tool has not performed any processing.
		/// </summary>
		Inactive = 0,
		/// <summary>
		/// Indicating that the tools processed items will enlarge the model and possibly modify other
		/// items directly or indirectly.
		/// </summary>
		Create = 1,
		/// <summary>
		/// Indicating that the tools processed items will modify the model and possibly modify other
		/// items directly or indirectly.
		/// </summary>
		Edit = 2,
		/// <summary>
		/// Indicating that the tools processed items will remove items from the model and possibly
		/// modify other items directly or indirectly.
		/// </summary>
		Delete = 3,
		/// <summary>
		/// Indicating that the tools processed items will have an inspecting operation on the items.
		/// </summary>
		Select = 4,

		// Files of other versions name some values by other names: those stand for the same value.
		Normal = Create,
		New = Create,
		MainMode = Create,
		Execute = Create,
		Modify = Edit,
		Read = Select,
		// A tool set up to perform a task edits that task.
		Init = Edit,
		Prepare = Init
	}
}
