/*
 * Decides whether import commands may run. Every check needs a current binder, an active model in
 * the data manager and no active comprehensive tool, tested in that order and returning false at
 * the first failure. The format-specific checks also ask the service manager for an
 * ImExAdapterManager and need it to hold an adapter for the format's file-dialog filter string.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Action utilities specific for this assembly
    /// </summary>
    public class ImportActions
    {
        #region Private static fields
        /// <summary>
        /// The logger is named after the declaring type, found by reflection from the current
        /// method.
        /// </summary>
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        #endregion

        #region Private const fields
        /// <summary>
        /// Each filter uses the file dialog form of description|pattern, with several patterns
        /// separated by semicolons; the string is passed as it stands to FindAdapterWithFilter.
        /// </summary>
        private const string FILTER_QUADRI = "QuadriG1 (*.tmg;*.gdd)|*.tmg;*.gdd";
        private const string FILTER_DWG = "DWG (*.dwg)|*.dwg";
        private const string FILTER_SOSI = "SOSI (*.sos)|*.sos";
        private const string FILTER_ASCII = "Delimited Text (*.txt)|*.txt";
        private const string FILTER_LASER = "Laser data (*.las)|*.las";
        #endregion

        #region Public static methods
        public static bool CanImport()
        {
            if (HasCurrentBinder == false)
            {
                return false;
            }

            if (HasActiveModel == false)
            {
                return false;
            }

            // A running comprehensive tool blocks import even when a binder and a model exist.
            if (ApplicationBase.Instance.ToolManager.ActiveComprehensiveTool != null)
            {
                return false;
            }

            return true;
        }

        public static bool CanImportQuadri()
        {
            return CanImport(FILTER_QUADRI);
        }

        public static bool CanImportDWG()
        {
            return CanImport(FILTER_DWG);
        }

        public static bool CanImportSOSI()
        {
            return CanImport(FILTER_SOSI);
        }
        #endregion

        #region Private static methods
        private static bool CanImport(string filter)
        {
            if (HasCurrentBinder == false)
            {
                return false;
            }

            if (HasActiveModel == false)
            {
                return false;
            }

            if (ApplicationBase.Instance.ToolManager.ActiveComprehensiveTool != null)
            {
                return false;
            }

            // The "as" cast gives null if the service is missing or of another type, so the null
            // check returns false instead of throwing.
            ImExAdapterManager manager = ServiceManager.Instance.GetService(typeof(ImExAdapterManager)) as ImExAdapterManager;
            return (manager != null && manager.FindAdapterWithFilter(filter) != null);
        }

        public static Cyvovo.Novapoint.Core.Binder FindCurrentBinder()
        {
            // A null result means there is no current binder; HasCurrentBinder tests exactly that.
            return Cyvovo.Novapoint.Novapoint.CurrentBinder;
        }

        public static bool HasCurrentBinder
        {
            get
            {
                return FindCurrentBinder() != null;
            }
        }

        public static bool HasActiveModel
        {
            get
            {
                return Cyvovo.Core.Application.ApplicationBase.DataManager.ActiveModel != null;
            }
        }
        #endregion
    }
}
