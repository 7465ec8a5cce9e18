/*
 * Contract for an editor of one cleanup method's parameters within a parent control.
 */
namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp
{
    public interface ICleanupParameterEditor
    {
        void Edit(ICleanupParameters paramters, ICleanupParameterParentControl parent);
        void UpdateToOption();
        void ParameterBeingRemoved();
    }
}
