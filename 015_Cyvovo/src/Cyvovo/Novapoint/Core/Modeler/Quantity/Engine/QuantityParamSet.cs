/*
 * Carries the settings for a quantity export: a template path, a task name, a progress item and
 * the list of report information entries.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Core.UI.Progress;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    public class QuantityParamSet
    {
        #region Constructors

        /// <summary>
        /// Strings start empty rather than null, while the progress item and the report list stay
        /// null until a caller sets them.
        /// </summary>
        public QuantityParamSet()
            : base()
        {
            QuantityTemplatePath = string.Empty;
            TaskName = string.Empty;
            ProgressItem = null;
            ReportInfomations = null;
        }

        #endregion

        #region Class properties

        public string QuantityTemplatePath;

        /// <summary>
        /// Name of task for exporting quantity for task.
        /// </summary>
        public string TaskName;

        /// <summary>
        /// Progress
        /// </summary>
        public IProgressItem ProgressItem;

        /// <summary>
        /// Report information.
        /// </summary>
        public List<QuantityReportInfo> ReportInfomations;

        #endregion //Class properties
    }
}
