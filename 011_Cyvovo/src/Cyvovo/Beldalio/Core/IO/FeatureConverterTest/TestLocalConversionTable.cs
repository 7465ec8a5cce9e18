using System;
using NUnit.Framework;
using System.Resources;
namespace Cyvovo.Beldalio.Core.IO.FeatureConverterTest
{
    /// <summary>
    /// This class contains tests related to the local conversion table, i.e, the mapping of strings representing objects tags and
    /// there remapping during current feature conversion.
    /// </summary>
    [TestFixture]
    public class TestLocalConversionTable :IDisposable
    {
        public TestLocalConversionTable()
        {
        }

        private void ResourceRelease()
        {
        }

        /// <summary>
        /// This method is called befor all tests.
        /// The path to binaries are set.
        /// </summary>
        [TestFixtureSetUp]
        public void FixtureSetup()
        {
            // The guard is static, so only the first fixture to run in this test domain extends
            // PATH; later calls return at once.
            EnvironmentSetup.SetEnvironmentPaths();
        }

        #region IDisposable Members
        /// <summary>
        /// Default dispose functionality.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // A call with false releases nothing.
            if (disposing)
            {
                this.ResourceRelease();
            }
        }

        /// <summary>
        ///Default dispose functionality. Calls internal dispose function.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // No finalizer has to run once resources are released here.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
