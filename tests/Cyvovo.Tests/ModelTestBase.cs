using System;
using System.IO;
using System.Threading;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Tests on models made in a folder of their own: the model is configured for each test (unless an earlier one
    /// left it configured) and let go again after it, and the test's folder is deleted.
    /// </summary>
    public abstract class ModelTestBase : IDisposable
    {
        private readonly bool m_Configured;

        /// <summary>The test's folder in the temporary folder, named after its class.</summary>
        protected readonly string m_Folder;

        protected ModelTestBase()
        {
            m_Folder = Path.Combine(Path.GetTempPath(), GetType().Name + "_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_Folder);
            if (!QuadriModel.IsConfigured)
            {
                QuadriModel.Configure(new QuadriConfigurationParams { ApplicationVersion = new Version(1, 0), ApplicationName = GetType().Name, MainThread = Thread.CurrentThread, TaskPerformerRegistry = new TaskPerformerRegistry() });
                m_Configured = true;
            }
        }

        public virtual void Dispose()
        {
            if (m_Configured)
            {
                QuadriModel.Unconfigure();
            }
            if (Directory.Exists(m_Folder))
            {
                Directory.Delete(m_Folder, true);
            }
        }
    }
}
