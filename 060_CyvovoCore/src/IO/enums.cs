namespace Cyvovo.Core.IO
{
	/// <summary>
	/// Import and export either go through a file or through a remote source.
	/// </summary>
	public enum ImExType
	{
		File,
		Remote,
		/// <summary>Writes only: nothing is opened through it.</summary>
		Write,
		/// <summary>Imports features into a model open in the program; it takes no reader settings.</summary>
		FEATUREIMPORT,
		/// <summary>Reads from a geodata database server; its import has a policy of its own.</summary>
		GudbServer,

		// The name the import tools use for the same value.
		FileBased = File,
		Read = File
	}

	/// <summary>
	/// Unknown is zero, so an unset status is neither Ok nor Error.
	/// </summary>
	public enum ImExProcessStatus
	{
		Unknown, 
		Ok,
		Error,
		UserCanceled,
		Fatal,
		/// <summary>Started, not finished yet.</summary>
		Pending,

		// Files of other versions name some values by other names: those stand for the same value.
		OK = Ok,
		Success = Ok,
		COMPLETED = Ok,
		Failed = Error,
		Fail = Error,
		Cancelled = UserCanceled,
		Cancel = UserCanceled,
		Broken = Fatal,
		FatalError = Fatal,
	}

	/// <summary>
	/// Specifying how a preprocessor should be used.
	/// </summary>
	public enum PreprocessFormState
	{
		Modal,			// Example for Import & ParameterEditor. // No interaction allowed in the ISDK environment.
		Modeless,		// Used by all FormatManagers.
		NotImplemented  // Specifying that a specific preprocessor has not been implemented.
	}

	/// <summary>
	/// Separator character type for Comma-separated value files
	/// </summary>
	public enum SeparatorType
	{
		Comma,
		Space,
		Tab,
		Semicolon,
		Colon,
		Other
	}


	/// <summary>
	/// The level of logging of the infolog, distribute according to log4net
	/// </summary>
	public enum InfoLogLevel
	{
		/// <summary>
		/// Info is fixed at zero, so an unset level is Info; Warning is 1 and Error is 2.
		/// </summary>
		Info = 0,
		Warning,
		Error
	};	
}
