/*
 * Links a reader file adapter to a remote service URL and a feature selection. Enter copies the
 * URL and any selection held in the reader options into this tool's options and into a selection
 * sub-tool. Confirm writes the edited URL back as the only file name and into the reader options.
 * It also assigns the sub-tool's query to the reader's selection and re-serializes the reader
 * options as XML through the adapter. SetupSubTools must run before Enter or Confirm, since both
 * use the sub-tool without a null check.
 */
using log4net;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Core.IO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using Cyvovo.Novapoint.Service;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Tools;
using ApplicationException = System.ApplicationException;
using Cyvovo.Beldalio.Tools;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// 	A tool in charge to read project information from a Quadri DCM service.
    /// </summary>
    /// <remarks>
    /// 	This tool derives from <see cref="ComprehensiveTool"/>. It uses a sub-tool for selecting Quadri elements in a remote project.
    /// </remarks>
    public class QuadriDcmConnectionTool : ComprehensiveTool
    {
        #region privatedata
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
        #region Constructors

        /// <summary>
        /// 	Initializes a new instance of <see cref="QuadriDcmConnectionTool"/> class.
        /// </summary>
        /// <seealso cref="Tool"/>
        public QuadriDcmConnectionTool()
            : base(true, new QuadriDcmConnectionToolOptions())
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// The cast relies on the base holding the options object passed by the constructor; any
        /// other options type would make it throw InvalidCastException.
        /// </summary>
        internal QuadriDcmConnectionToolOptions Options
        {
            get { return (QuadriDcmConnectionToolOptions) base.Options; }
        }
        #endregion

        #region SubTools

        /// <summary>
        /// Holds the query edited by the user; Enter seeds it from the reader options and Confirm
        /// reads it back.
        /// </summary>
        private ServerFeatureQueryTool m_ServerFeatureQueryTool;

        #endregion
        #region Overrides of AbstractTool

        /// <summary>
        /// A whitespace-only URL still enables confirmation, because only null and empty are
        /// rejected.
        /// </summary>
        protected override bool CanConfirm()
        {
            if (Options != null)
            {
                if (string.IsNullOrEmpty(Options.Url))
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        protected override void Confirm()
        {
            var activeAdapter = default(ImExFormatAdapterBase);
            // If FileOptions is null, the adapter stays null and Confirm changes nothing.
            var fileOptions = Options.FileOptions;

            if (fileOptions != null)
            {
                activeAdapter = fileOptions.Adapter;
                if (fileOptions.Filenames != null)
                {
                    // The file list is reduced to the single URL, so the reader is pointed at the
                    // service rather than at local files.
                    fileOptions.Filenames.Clear();
                    fileOptions.Filenames.Add(Options.Url);
                }
            }

            if (activeAdapter != null)
            {
                // Reaching this point implies fileOptions is not null, because the adapter was
                // taken from it.
                var urlRefFileOptions = fileOptions.ReaderOptions as IUrl;
                if (urlRefFileOptions != null)
                {
                    urlRefFileOptions.Url = Options.Url;
                }

                var selectionOptions = fileOptions.ReaderOptions as ISelectionOption;
                var query = m_ServerFeatureQueryTool.Options.Query;
                // The selection is written only when the reader supports selection and a query
                // exists; otherwise the serialized options stay as they were.
                if (selectionOptions != null && query != null)
                {
                    selectionOptions.Selection.Assign(query);
                    // The XML is regenerated after the assignment, and the changed flag is set, so
                    // that the stored options reflect the new selection.
                    fileOptions.SerializedAdapterOptions = activeAdapter.OptionsAsXml(fileOptions.ReaderOptions);
                    fileOptions.IsOptionsChanged = true;
                }
            }

            return;
        }
        
        public override bool CanActivate(ToolActivationArgs args)
        {
            var activeAdapter = default(ImExFormatAdapterBase);
            var fileOptions = Options.FileOptions;
            if (fileOptions != null)
            {
                activeAdapter = fileOptions.Adapter;
            }
            // The base check runs only after a read-type adapter has been found, because of
            // short-circuit evaluation.
            return activeAdapter != null && activeAdapter.AdapterType == ImExType.Read && base.CanActivate(args);
        }

        protected override void Enter()
        {
            base.Enter();

            var fileOptions = Options.FileOptions;
            // Unlike Confirm, Enter does not tolerate missing file options and throws here.
            if (fileOptions == null)
                throw new ArgumentNullException(nameof(fileOptions));

            var urlRefFileOptions = fileOptions.ReaderOptions as IUrl;
            if (urlRefFileOptions != null)
            {
                // The dialog then starts with the URL already stored in the reader.
                Options.Url = urlRefFileOptions.Url;
            }

            m_ServerFeatureQueryTool.Options.CurrentModel = Options.CurrentModel;
            var selectionOptions = fileOptions.ReaderOptions as ISelectionOption;
            if (selectionOptions != null)
            {
                // Assign fills the sub-tool's existing query object instead of replacing it.
                m_ServerFeatureQueryTool.Options.Query.Assign(selectionOptions.Selection);
                m_ServerFeatureQueryTool.Options.FeatureTypeIdsOfInterest = selectionOptions.FeatureTypesOfInterest;
            }
        }

        protected override void OnBeforeEnter(ToolActivationArgs args, ref bool cancel)
        {
            base.OnBeforeEnter(args, ref cancel);

            var options = Options?.FileOptions?.ReaderOptions as IQuadriOptions;
        }

        protected override void Exit()
        {
            base.Exit();
        }

        protected override void SetupSubTools(IList<ToolBase> subTools)
        {
            // Created once per setup and registered as a child, so it becomes available to Enter
            // and Confirm.
            m_ServerFeatureQueryTool = new ServerFeatureQueryTool("Selection", true);
            
            subTools.Add(m_ServerFeatureQueryTool);
        }
        #endregion

        private void FeatureQueryToolOptions_Changed(object sender, EventArgs e)
        {
        }
    }
}
