using Cyvovo.Novapoint.Core.Toolkits;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Converts the active model for an export to NVDB: the result is the temporary NVDB export model in
    /// the binder's folder.
    /// </summary>
    public class ConvertExportNvdbModelTool : ConvertExportModelTool
    {
        /// <summary>
        /// Creates the temporary NVDB export model as result (once, in the current binder), then converts.
        /// </summary>
        public override bool doConvert()
        {
            if (Options.ResultModel == null)
            {
                Options.ResultModel = ExportModelPolicies.CreateTemporaryModelForNVDBExport();
                if (Options.ResultModel != null && !Novapoint.CurrentBinder.Models.Contains(Options.ResultModel))
                {
                    Novapoint.CurrentBinder.Models.Add(Options.ResultModel);
                }
            }

            return base.doConvert();
        }
    }
}
