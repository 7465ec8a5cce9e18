/*
 * Copies CrsData into a QuadriModel project's CRS through SetEqual. Receivers other than
 * QuadriModel are ignored, but a QuadriModel paired with non-CrsData data raises a generic
 * exception.
 */
namespace Cyvovo.Novapoint.Wizard
{
    using Cyvovo.Core;
    using Cyvovo.Core.Templates;
    using Cyvovo.Novapoint.Core;

    public class CrsApplier :
        DataApplier
    {
        public override void Apply(object data, object receiver)
        {
            var crsNodeData = data as CrsData;
            var args = receiver as QuadriModel;

            if (args != null)
            {
                if (crsNodeData != null)
                {
                    args.Project.CRS.SetEqual(crsNodeData);
                    return;
                }
                var message = @"An error occurred, check the template.";
                throw new System.Exception(message);
            }
        }
    }
}
