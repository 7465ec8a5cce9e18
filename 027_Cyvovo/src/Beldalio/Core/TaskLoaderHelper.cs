/*
 * Opens a task tree from a model file with the requested file access: the constructor stores the
 * file name and access, Execute performs the open, and Result then returns the tree.
 */
using Ionic.Zip;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core
{
    internal class TaskLoaderHelper
    {
        public TaskLoaderHelper(string modelFileName, System.IO.FileAccess access)
        {
            m_modelFileName = modelFileName;
            m_access = access;
        }

        public void Execute()
        {
            m_result = global::Module1.OpenQuadriTaskTree(m_modelFileName, m_access, true);
        }

        /// <summary>
        /// Null until Execute has run; calling Execute again replaces the stored tree.
        /// </summary>
        public QuadriTaskTree Result
        {
            get
            {
                return m_result;
            }
        }

        string m_modelFileName;
        System.IO.FileAccess m_access;
        QuadriTaskTree m_result;
    }
}
