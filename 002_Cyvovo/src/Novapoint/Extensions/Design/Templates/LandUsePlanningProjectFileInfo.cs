/*
 * Extends the design project file data with the plan standards read from a land use planning
 * template, keyed by version. It also holds the chosen standard and plan type, plus the template
 * folder against which the applier resolves conversion files.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

namespace Cyvovo.Novapoint.Extensions.Design.Templates
{
    public class LandUsePlanningProjectFileInfo : DesignProjectFileInfo
    {
        private readonly PlanStandardDictionary m_PlanStandards = new PlanStandardDictionary();

        public LandUsePlanningProjectFileInfo()
        {
        }

        public LandUsePlanningProjectFileInfo(FileInfo fileInfo) : base(fileInfo)
        {
        }

        public LandUsePlanningProjectFileInfo(string fileName) : base(fileName)
        {
        }

        public PlanStandardDictionary PlanStandards
        {
            get { return m_PlanStandards; }
        }

        /// <summary>
        /// LandUsePlanningProjectFileApplier throws when this is null and the project file exists.
        /// </summary>
        public PlanStandardInfo SelectedPlanStandard { get; set; }

        public string SelectedPlanType { get; set; }

        /// <summary>
        /// Set by the section handler's Read to the folder of the template file.
        /// </summary>
        public string TemplatePath { get; set; }

        #region Data Types

        public class PlanStandardInfo
        {
            public PlanStandardInfo(int version)
            {
                Version = version;
                // Maps plan type id to its text; the initial capacity of 4 only sizes the
                // dictionary and is not a limit.
                PossiblePlanTypes = new Dictionary<int, string>(4);
            }

            public int Version { get; private set; }
            public string VersionString { get; set; }
            public string Standard { get; set; }
            public string ConversionFileToMakeResult { get; set; }
            public string ConversionFileToGetInput { get; set; }
            public Dictionary<int, string> PossiblePlanTypes { get; private set; }
        }

        /// <summary>
        /// Keyed by Version, so Add throws on a second standard with the same version; the section
        /// handler checks Contains first.
        /// </summary>
        public class PlanStandardDictionary : KeyedCollection<int, PlanStandardInfo>
        {
            protected override int GetKeyForItem(PlanStandardInfo item)
            {
                return item.Version;
            }
        }

        #endregion
    }
}
