/*
 * Reads a land use planning template element. The inherited ParseDesignProject fills the file and
 * extension fields, ParsePlanStandards adds each PlanStandard found under PlanStandards, and
 * TemplatePath records the template's folder. A standard is kept only if it has at least one valid
 * plan type and its version number is not already present. Rejected entries are logged as warnings
 * rather than raised. Writing is inherited from the base handler.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml;
using Cyvovo.Core.Configuration;
using log4net;
using System.Reflection;

namespace Cyvovo.Novapoint.Extensions.Design.Templates
{
    public class LandUsePlanningProjectFileSectionHandler : DesignProjectFileSectionHandler
    {
        #region Private static variables
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private const string TAG_PLAN_STANDARDS = "PlanStandards";
        private const string TAG_PLAN_STANDARD = "PlanStandard";
        private const string TAG_POSSIBLE_PLAN_TYPES = "PossiblePlanTypes";
        private const string TAG_PLAN_TYPE = "PlanType";
        private const string ATTR_VERSION = "Version";
        private const string ATTR_STANDARD = "Standard";
        private const string ATTR_CONVERSION_FILE_TO_MAKE_RESULT = "ConversionFileToMakeResult";
        private const string ATTR_CONVERSION_FILE_TO_GET_INPUT = "ConversionFileToGetInput";
        private const string ATTR_ID = "Id";
        private const string ATTR_VALUE = "Value";
        #endregion

        /// <summary>
        /// Overrides without calling the base, so this handler registers only
        /// LandUsePlanningProjectFileInfo; the DesignProject tag is inherited.
        /// </summary>
        protected override void RegisterSupportedObjectTypes()
        {
            m_SupportedObjectTypes.Add(typeof(LandUsePlanningProjectFileInfo));
        }

        #region Read
        /// <summary>
        /// Also reached through the inherited one-argument Read, which calls this overload.
        /// </summary>
        public override object Read(XmlNode xNode, SectionReadArgs args)
        {
            if (xNode == null)
                throw new ArgumentNullException(nameof(xNode));

            XmlElement element = xNode as XmlElement;
            if (element == null || element.LocalName != TAG_DESIGN_PROJECT)
            {
                m_Log.ErrorFormat("XML node is not a {0} element. Template file: {1}", TAG_DESIGN_PROJECT, CurrentFilename);
                return null;
            }

            LandUsePlanningProjectFileInfo projectInfo = new LandUsePlanningProjectFileInfo();

            ParseDesignProject(element, projectInfo);
            ParsePlanStandards(element, projectInfo);
            // Set after parsing; the applier combines conversion file names with this folder.
            projectInfo.TemplatePath = CurrentFilenameFolder;

            return projectInfo;
        }

        private void ParsePlanStandards(XmlElement designProjectElement, LandUsePlanningProjectFileInfo info)
        {
            // Only PlanStandard elements directly under a PlanStandards child of the DesignProject
            // element are read.
            XmlNodeList xPlanStandardNodes = designProjectElement.SelectNodes(TAG_PLAN_STANDARDS + "/" + TAG_PLAN_STANDARD);
            if (xPlanStandardNodes != null)
            {
                foreach (XmlElement xPlanStandardNode in xPlanStandardNodes.Cast<XmlElement>())
                {
                    LandUsePlanningProjectFileInfo.PlanStandardInfo planStandard = ParsePlanStandard(xPlanStandardNode);
                    if (planStandard != null)
                    {
                        // On duplicate versions the first standard wins and later ones are only
                        // logged.
                        if (!info.PlanStandards.Contains(planStandard.Version))
                        {
                            info.PlanStandards.Add(planStandard);
                        }
                        else
                        {
                            m_Log.WarnFormat("Land use planning template '{0}' contains duplicate plan standard entries", CurrentFilename);
                        }
                    }
                }
            }
        }

        private LandUsePlanningProjectFileInfo.PlanStandardInfo ParsePlanStandard(XmlElement planStandardElement)
        {
            CultureInfo ci = CultureInfo.InvariantCulture;
            string versionString = planStandardElement.GetAttribute(ATTR_VERSION);
            // Dots are removed before conversion: "1.2" becomes 12, so "1.2" and "12" share a key
            // and the later one is dropped as a duplicate; VersionString keeps the dotless text. A
            // missing Version attribute gives an empty string, on which Convert.ToInt32 throws a
            // FormatException that escapes Read.
            versionString = versionString.Replace(".", "");
            int version = Convert.ToInt32(versionString);

            LandUsePlanningProjectFileInfo.PlanStandardInfo planStandard = new LandUsePlanningProjectFileInfo.PlanStandardInfo
                (version)
            {
                VersionString = versionString,
                Standard = planStandardElement.GetAttribute(ATTR_STANDARD),
                ConversionFileToMakeResult = planStandardElement.GetAttribute(ATTR_CONVERSION_FILE_TO_MAKE_RESULT),
                ConversionFileToGetInput = planStandardElement.GetAttribute(ATTR_CONVERSION_FILE_TO_GET_INPUT)
            };

            // Parse possible plan types
            XmlNodeList xPlanTypeNodes = planStandardElement.SelectNodes(TAG_POSSIBLE_PLAN_TYPES + "/" + TAG_PLAN_TYPE);
            if (xPlanTypeNodes != null)
            {
                foreach (XmlElement planTypeNode in xPlanTypeNodes.Cast<XmlElement>())
                {
                    int id;
                    // Example: entries Id="1" Value="A", Id="1" Value="B", Id="x" and Id="2"
                    // Value=" " leave only 1 mapped to "A", with three warnings logged.
                    if (Int32.TryParse(planTypeNode.GetAttribute(ATTR_ID), out id))
                    {
                        string value = planTypeNode.GetAttribute(ATTR_VALUE);
                        if (planStandard.PossiblePlanTypes.ContainsKey(id))
                            m_Log.WarnFormat("Duplicate Plan Type id {0} specified in Land Use Planning Template '{1}'",
                                id, CurrentFilename);
                        else if (string.IsNullOrWhiteSpace(value))
                            m_Log.WarnFormat(
                                "No value specified for Plan Type with id {0} in Land Use Planning Template '{1}'",
                                id, CurrentFilename);
                        else
                            planStandard.PossiblePlanTypes.Add(id, value);
                    }
                    else
                    {
                        m_Log.WarnFormat("Invalid Plan Type id {0} specified in Land Use Planning Template '{1}'",
                            planTypeNode.GetAttribute(ATTR_ID), CurrentFilename);
                    }
                }
            }

            // A standard without any valid plan type is dropped entirely, and ParsePlanStandards
            // skips the null.
            if (planStandard.PossiblePlanTypes.Count == 0)
            {
                m_Log.WarnFormat("No valid Possible Plan Types found in Land Use Planning Template '{0}'", CurrentFilename);
                return null;
            }
            else
                return planStandard;
        }

        #endregion
    }
}
