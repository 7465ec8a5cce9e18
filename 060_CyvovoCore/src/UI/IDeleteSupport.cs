/*
 * Declares a delete action paired with a bool query, CanDelete.
 */
namespace Cyvovo.Core.UI
{
    public interface IDeleteSupport
    {
        void Delete();
        bool CanDelete();
    }
}
