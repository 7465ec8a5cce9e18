using System;
using NUnit.Framework;
using System.Resources;

namespace Cyvovo.Beldalio.Core.IO.FeatureConverterTest
{
    ///<summary>
    /// This class contains tests related to the multi-name value condition.
    /// The current implementation does not compare NameConditions, treating all NameConditions as name="NULL", value="NULL" 
    /// Even a single name-value condition will to multi-name name-value conditions.
    /// The multi-name name-value condition will only accept the contition if all the name-value conditions are matched with the
    /// the source neutral format files containing tags and strings.
    /// </summary>
    [TestFixture]
    public class TestMultiNameValueCondition : IDisposable
    {
        public TestMultiNameValueCondition()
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
            // This runs once before the tests in this fixture, so PATH is extended before any
            // native library is loaded.
            EnvironmentSetup.SetEnvironmentPaths();
        }

        #region IDisposable Members
        /// <summary>
        /// Default dispose functionality.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // ResourceRelease runs only when disposing is true, from the public Dispose.
                this.ResourceRelease();
            }
        }

        /// <summary>
        ///Default dispose functionality. Calls internal dispose function.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // Keeps the finalizer from running after an explicit Dispose.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
