/*
 * Keeps the shared state of one doublet check in a single lazily created instance: the features to
 * compare against, the rules, the settings, the compared attribute types and the progress counts.
 * Reset empties the old instance and drops it, so the next Instance access builds a fresh one.
 */
using System.Collections.Generic;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.DoubletChecker;


namespace Cyvovo.Beldalio.DoubletChecker
{
    public class DoubletEnvironment
    {
        private static DoubletEnvironment _instance = null;

        public List<QuadriFeatureItem> ExistingFeatures = null;
        public CompareRules Rules = null;

        /// <summary>
        /// Which imports are checked for doublets, by which rules.
        /// </summary>
        public DoubletSettings Settings = new DoubletSettings();

        /// <summary>
        /// The attribute types the running check compares features by; null or empty: all of them.
        /// </summary>
        public IList<int> ComparedAttributeTypeIds;

        public IProgressItem ProgressItem;
        public int ProgressCount = 0;
        public int ProgressMax = 0;

        private DoubletEnvironment()
        {
            ExistingFeatures = new List<QuadriFeatureItem>();
            Rules = null;
        }

        public static DoubletEnvironment Instance
        {
	        get
	        {
                if (_instance == null)
		            _instance = new DoubletEnvironment();
                return _instance; 
	        }
        }

        public static void Reset()
        {
            if (_instance == null)
                return;

            // Emptying these before dropping the instance also affects any caller that still holds
            // the old instance.
            _instance.ExistingFeatures.Clear();
            if (_instance.Rules != null)
                _instance.Rules.Reset();

            // The next instance starts with new Settings and null Rules.
            _instance = null;
        }
    }
}
