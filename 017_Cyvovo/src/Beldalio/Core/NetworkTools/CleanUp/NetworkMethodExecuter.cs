/*
 * Base for cleanup methods that act on a set of net elements.
 */
namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp
{
        public abstract class NetworkMethodExecuter : MethodExecuter
        {
            public abstract void RunCleanup(QuadriNetElementSet netElementsToClean);
        }
}
