namespace Cyvovo.Core.Interaction
{
	/// <summary>
	/// A command that can be executed and undone.
	/// </summary>
	public interface ICommand
	{
		/// <summary>
		/// Executes the command.
		/// </summary>
		void Execute ();

		/// <summary>
		/// Undoes the command.
		/// </summary>
		void Undo ();
	}
}
