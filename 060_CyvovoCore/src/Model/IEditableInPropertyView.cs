/*
 * Marks objects editable in a property view and asks whether they are tool dependent.
 */
namespace Cyvovo.Core.Model
{
	public interface IEditableInPropertyView
	{
		bool ToolDependent ();
	}
}
