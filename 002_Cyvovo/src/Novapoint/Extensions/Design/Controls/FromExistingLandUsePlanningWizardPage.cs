/*
 * A wizard page for existing land use plans that adds drawing-file checks on top of the base file
 * checks. After the base page accepts the file, it reads the drawing's dictionary data, matches
 * its SOSI version to a plan standard and its plan type to one of that standard's plan types. A
 * match is stored in the shared LandUsePlanningProjectFileInfo and shown as info text. IsValid
 * then depends only on those stored selections rather than rerunning validation.
 */
using System;
using Cyvovo.Novapoint.Extensions.Design.Templates;
using Cyvovo.Novapoint.ImportExport.DWG;
using log4net;

namespace Cyvovo.Novapoint.Extensions.Design.Controls
{
    public partial class FromExistingLandUsePlanningWizardPage : FromExistingDesignProjectWizardPage
    {
        /// <summary>
        /// One logger for the class, named after the declaring type.
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public FromExistingLandUsePlanningWizardPage()
        {
            InitializeComponent();
        }

        public override bool IsValid()
        {
            // Reports valid only if both a standard and a plan type were stored by an earlier
            // validation run.
            LandUsePlanningProjectFileInfo fileInfo = m_DesignProjectFileInfo as LandUsePlanningProjectFileInfo;
            if (fileInfo == null)
                return false;
            else
                return (fileInfo.SelectedPlanStandard != null) && (!string.IsNullOrEmpty(fileInfo.SelectedPlanType));
        }

        protected override void ValidateProjectFile(ref ValidationResult validationResult)
        {
            LandUsePlanningProjectFileInfo fileInfo = m_DesignProjectFileInfo as LandUsePlanningProjectFileInfo;
            // The shared object must be the land use planning kind; otherwise the template is
            // reported as invalid without touching the file.
            if (fileInfo == null)
            {
                m_Log.ErrorFormat("Selected task template uses {0} but doesn't include {1}", this.GetType().Name, typeof(LandUsePlanningProjectFileDataContainer));
                validationResult.ErrorMessage = Properties.Resources.ErrorMsgInvalidTemplate;
                return;
            }

            base.ValidateProjectFile(ref validationResult);
            // Stops at the first base error, so the drawing is only read when the file and all
            // companion files exist.
            if (validationResult.HasError)
                return;

            // The reader is disposed when the block ends, including on each early return.
            using (var dwgReader = DwgDictionaryReader.Create(validationResult.FileName))
            {
                if (dwgReader == null)
                {
                    m_Log.ErrorFormat("Couldn't read dictionary data from '{0}'", validationResult.FileName);
                    validationResult.ErrorMessage = Properties.Resources.ErrorMsgInvalidLandUsePlanFile;
                    return;
                }

                // Gets all needed info from the selected file.
                m_Log.InfoFormat("Existing Land Use Plan (dwg) selected: PlanId '{0}', SosiVersion {1}, PlanType {2}", dwgReader.PlanId, dwgReader.SosiVersion, dwgReader.PlanType);
                LandUsePlanningProjectFileInfo.PlanStandardInfo planStandard = GetPlanStandard(fileInfo, dwgReader);
                if (planStandard == null)
                {
                    m_Log.ErrorFormat("No matching plan standard found in dwg file '{0}'.", validationResult.FileName);
                    validationResult.ErrorMessage = Properties.Resources.ErrorMsgInvalidLandUsePlanFile;
                    return;
                }

                string planType;
                // Plan types are looked up by the integer value of the drawing's plan type; the
                // error text includes that value.
                if (!planStandard.PossiblePlanTypes.TryGetValue((int)dwgReader.PlanType, out planType))
                {
                    m_Log.ErrorFormat("No matching plan type found in dwg file '{0}'", validationResult.FileName);
                    validationResult.ErrorMessage = String.Format("{0} ({1})", Properties.Resources.ErrorMsgInvalidPlanType, dwgReader.PlanType);
                    return;
                }

                fileInfo.SelectedPlanStandard = planStandard;
                fileInfo.SelectedPlanType = planType;
                // Shown in the warning label as two lines when there is no error.
                validationResult.InfoMessage = planStandard.Standard + "\r\n" + planType;
            }
        }

        private LandUsePlanningProjectFileInfo.PlanStandardInfo GetPlanStandard(LandUsePlanningProjectFileInfo info, DwgDictionaryReader dwgReader)
        {
            // The version is turned into an integer key by dropping dots and commas. Example: 4.5
            // gives "45" and key 45.
            string sosiVersion = dwgReader.SosiVersion.ToString();
            sosiVersion = sosiVersion.Replace(".", "");
            sosiVersion = sosiVersion.Replace(",", "");

            int sosiKey = Convert.ToInt32(sosiVersion);

            // Returns null when no standard is stored under that key.
            return info.PlanStandards.Contains(sosiKey) ? info.PlanStandards[sosiKey] : null;
        }
    }
}
