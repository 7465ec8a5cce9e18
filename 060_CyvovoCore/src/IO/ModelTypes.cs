namespace Cyvovo.Core.IO
{
	/// <summary>
	/// Class names of the object model types.
	/// </summary>
	internal static class ModelTypes
	{
		/// <summary>
		/// Type names are kept as strings, so renaming those types means updating these values.
		/// </summary>
		public const string OBJECT_MODEL = "Cyvovo.Core.Model.ObjectModel";
		public const string OBJECT_MODEL_FACTORY = "Cyvovo.Core.Model.IObjectModelFactory";
	}
}
