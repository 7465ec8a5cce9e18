using System;
using NUnit.Framework;
using System.Resources;

namespace Cyvovo.Beldalio.Core.IO.FeatureConverterTest
{
    ///<summary>
    /// This class focus on testing the checking mechanisms of the rules in the profile as they decide how rules are to be fired based 
    /// on the sourcedata.
    /// 
    /// The focus is on testing regular expressions in tags and values describing features.
    ///
    ///</summary>
    ///
    [TestFixture]
    public class TestRegExpression : IDisposable
    {
        public TestRegExpression()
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
            // This runs before any rule test, so the native libraries the rules depend on can be
            // found on PATH.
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
                // Managed cleanup belongs here, reached only through the public Dispose.
                this.ResourceRelease();
            }
        }

        /// <summary>
        ///Default dispose functionality. Calls internal dispose function.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // After an explicit Dispose, nothing is left for a finalizer to do.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
