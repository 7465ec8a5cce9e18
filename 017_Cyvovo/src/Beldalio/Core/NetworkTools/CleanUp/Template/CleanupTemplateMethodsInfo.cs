/*
 * Carries the list of cleanup methods read from or written to a template section.
 */
namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp.Template
{
    using System.Collections.Generic;

    public class CleanupTemplateMethodsInfo
    {
        public CleanupTemplateMethodsInfo()
        {
            Methods = new List<MethodExecuter>();
        }

        public CleanupTemplateMethodsInfo(List<MethodExecuter> methods)
        {
            // Stores the given list as it is, so a null argument leaves Methods null.
            Methods = methods;
        }

        public List<MethodExecuter> Methods
        {
            get;
            set;
        }
    }
}
