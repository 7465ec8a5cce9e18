namespace Cyvovo.Core.Model
{
    /// <summary>
    /// An object the user can select; the selection manager keeps it in the current selection.
    /// </summary>
    public interface ISelectableObject : IObjectBase
    {
    }
}
