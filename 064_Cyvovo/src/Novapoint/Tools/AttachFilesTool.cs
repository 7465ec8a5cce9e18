/*
 * Connects a selected set of features with file attachments and links, through three sub-tools: a
 * feature query, a file connector and a link connector. InitializeOptions rebuilds a saved task by
 * applying the stored selection query, running it for both the original and the current feature
 * set, and reading file names and link lists from semicolon-separated strings. While the tool is
 * active, selector changes re-run the query, and link-connector changes recompute LinksAdded and
 * LinksRemoved against OriginalLinks. Confirm swaps the attachments and applies link changes
 * inside one model update, then writes the state back into the serializer so the task can be
 * restored.
 */
namespace Cyvovo.Novapoint.Tools
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Reflection;
    using Cyvovo.Core.Application;
    using Cyvovo.Core.Tools;
    using Cyvovo.Novapoint.Tools.AttachFiles;
    using Cyvovo.Novapoint.Core;
    using Cyvovo.Novapoint.Core.IO;
    using Cyvovo.Novapoint.Core.Tools;
    using Cyvovo.Novapoint.Core.Tools.Utilities;
    using Cyvovo.Novapoint.Properties;

    /// <summary>
    /// Handles attaching <see cref="Core.IO.File"/>s to <see cref="QuadriFeature"/>s.
    /// </summary>
    public class AttachFilesTool : TaskPerformerComprehensiveTool
    {
        /// <summary>
        /// Set while either Changed handler runs; LinkConnectorOptions_Changed returns at once
        /// while it is set, so link-connector events raised by FeaturesSelectorOptions_Changed do
        /// not recompute the link lists.
        /// </summary>
        private bool m_Updating;
        private FeatureQueryTool m_FeaturesSelector;
        private LinkConnectorTool m_LinkConnector;
        private FileConnectorTool m_FileConnector;

        public AttachFilesTool()
            : base(new AttachFilesToolOptions())
        {
        }

        /// <summary>
        /// InitializeOptions and Confirm cast the task serializer to this type, so the two must
        /// stay in step.
        /// </summary>
        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return new AttachFilesTaskSerializer();
        }

        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            QuadriModel model = Helper.EnsureCurrentModel();

            // Delay firing of option changes until initial model setup is complete.
            Options.BeginUpdate();

            Options.CurrentModel = model;

            // The cast throws InvalidCastException if the serializer is not the one created by
            // CreateTaskSerializer.
            AttachFilesTaskSerializer ts = (AttachFilesTaskSerializer)taskSerializer;

            LinkConnectorToolOptions lco = m_LinkConnector.Options;
            lco.IsInitializedFromFeatures = false;
            lco.IsLinksFromFeatures = false;

            SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(ts.InputFeaturesSelection,
                                                                m_FeaturesSelector.Options,
                                                                model,
                                                                Helper.CurrentTaskDefinition);

            // OriginalFeaturesInput keeps the set restored with the task so Confirm can strip its
            // old attachments; FeaturesInput is replaced each time the selector changes.
            Options.OriginalFeaturesInput = m_FeaturesSelector.Options.RunCurrentQuery(true);
            Options.FeaturesInput = m_FeaturesSelector.Options.RunCurrentQuery(true);
            lco.Features = Options.FeaturesInput;
            Options.SelectedFiles = DeserializeStringList(ts.FileNames);
            // OriginalFiles holds the same list object as SelectedFiles, not a copy; Confirm
            // passes it to RemoveAttachments.
            Options.OriginalFiles = Options.SelectedFiles;
            m_FileConnector.Options.SelectedFiles = Options.SelectedFiles;
            Options.LinksAdded = DeserializeStringList(ts.LinksAdded);
            Options.LinksRemoved = DeserializeStringList(ts.LinksRemoved);
            // A read-only feature only logs an error here; CanConfirm is what blocks confirming
            // such a selection.
            if (Options.FeaturesInput != null && Options.FeaturesInput.ContainsAnyReadOnlyFeature())
            {
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Error(Resources.SelectionContainsReadOnlyFeatures);
            }
            // Matches the BeginUpdate above; the option changes made in between are fired here
            // together.
            Options.EndUpdate();
        }

        #region TaskPerformerComprehensiveTool Members

        public override TaskPerformerVerb Verb
        {
            get { return TaskPerformerVerb.Connect; }
        }

        /// <summary>
        /// Creates the sub-tools and registers them; InitializeOptions, Enter, Confirm and the
        /// handlers dereference these three fields and assume they are set.
        /// </summary>
        protected override void SetupSubTools(IList<ToolBase> subTools)
        {
            m_FeaturesSelector = new FeatureQueryTool("FeaturesSelector");
            subTools.Add(m_FeaturesSelector);

            m_FileConnector = new FileConnectorTool("FileConnector");
            subTools.Add(m_FileConnector);

            m_LinkConnector = new LinkConnectorTool("LinkConnector");
            subTools.Add(m_LinkConnector);
        }

        private void ResetOptions()
        {
            m_LinkConnector.Options.Reset();
            Options.Reset();
        }

        public override string ModusText
        {
            get { return Resources.ToolModus_AttachFilesTool; }
        }

        /// <summary>
        /// Handlers are attached only when a model exists. Exit detaches them unconditionally,
        /// which is harmless for a delegate that was never added.
        /// </summary>
        protected override void Enter()
        {
            base.Enter();
            QuadriModel model = Helper.EnsureCurrentModel();
            Options.CurrentModel = model;

            if (model != null)
            {
                m_FeaturesSelector.Options.CurrentModel = model;

                m_FeaturesSelector.Options.Changed += FeaturesSelectorOptions_Changed;
                m_LinkConnector.Options.Changed += LinkConnectorOptions_Changed;
            }
        }

        protected override void Exit()
        {
            m_FeaturesSelector.Options.Changed -= FeaturesSelectorOptions_Changed;
            m_LinkConnector.Options.Changed -= LinkConnectorOptions_Changed;
            base.Exit();
        }

        /// <summary>
        /// The null check comes first, so Count and ContainsAnyReadOnlyFeature are never reached on
        /// a null set.
        /// </summary>
        protected override bool CanConfirm()
        {
            return Options.FeaturesInput != null &&
                    Options.FeaturesInput.Count > 0 &&
                    base.CanConfirm() &&
                    !Options.FeaturesInput.ContainsAnyReadOnlyFeature();
        }

        protected override void Confirm()
        {
            try
            {
                Options.CurrentModel.BeginUpdate();
                // Old attachments are removed outside the FeaturesInput check, so they are
                // stripped even when the current selection is empty.
                m_FileConnector.RemoveAttachments(Options.OriginalFeaturesInput, Options.OriginalFiles);
                if (Options.FeaturesInput != null && Options.FeaturesInput.Count > 0)
                {
                    if (m_FileConnector.Options.SelectedFiles.Count > 0)
                    {
                        m_FileConnector.CreateAttachments(Options.FeaturesInput);
                    }

                    if (Options.LinksAdded.Count > 0)
                    {
                        m_LinkConnector.AddLinks(Options.LinksAdded);
                    }
                    if (Options.LinksRemoved.Count > 0)
                    {
                        m_LinkConnector.RemoveLinks(Options.LinksRemoved);
                    }
                }
            }
            finally
            {
                // In finally so the model update is closed even if attaching or linking throws.
                Options.CurrentModel.EndUpdate();
            }

            // Example: selected files ["a.pdf", "b.dwg"] are stored as "a.pdf;b.dwg;", which
            // DeserializeStringList reads back to the same two names.
            var exec = Helper.EnsureTaskExecution(true);
            exec.ResultQuery = QuadriFeatureQuery.CreateInstanceQuery(Options.FeaturesInput);

            AttachFilesTaskSerializer ts = (AttachFilesTaskSerializer)Helper.TaskSerializer;
            ts.InputFeaturesSelection = m_FeaturesSelector.Options.SelectionQuery;
            ts.FileNames = SerializeStringList(m_FileConnector.Options.SelectedFiles);
            ts.LinksAdded = SerializeStringList(Options.LinksAdded);
            ts.LinksRemoved = SerializeStringList(Options.LinksRemoved);
        }

        #endregion

        /// <summary>
        /// Return the options this instance operates upon.
        /// </summary>
        public new AttachFilesToolOptions Options
        {
            // Safe cast because the constructor always passes an AttachFilesToolOptions to the
            // base.
            get { return (AttachFilesToolOptions)base.Options; }
        }

        #region Event handling

        /// <summary>
        /// Re-runs the selection query against Model and hands the result to the link connector
        /// with IsInitializedFromFeatures cleared. m_Updating stays set until base.Options_Changed
        /// has returned, so link events triggered by these assignments are ignored.
        /// </summary>
        private void FeaturesSelectorOptions_Changed(object sender, EventArgs e)
        {
            m_Updating = true;
            Options.FeaturesInput = Model.RunQuery(m_FeaturesSelector.Options.SelectionQuery, true) as QuadriFeatureSet;
            m_LinkConnector.Options.Features = Options.FeaturesInput;
            m_LinkConnector.Options.IsInitializedFromFeatures = false;

            if (Options.FeaturesInput.ContainsAnyReadOnlyFeature())
            {
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Error(Resources.SelectionContainsReadOnlyFeatures);
            }

            base.Options_Changed(sender, e);
            m_Updating = false;
        }

        private void LinkConnectorOptions_Changed(Object sender, EventArgs e)
        {
            if (m_Updating)
            {
                return;
            }

            m_Updating = true;

            UpdateLinkLists();

            m_Updating = false;
        }

        /// <summary>
        /// When the connector had original links the lists are diffed; otherwise every current link
        /// counts as added and LinksAdded becomes the connector's own Links list. Example:
        /// OriginalLinks {A, B} and Links {B, C} add A to LinksRemoved and C to LinksAdded.
        /// </summary>
        private void UpdateLinkLists()
        {
            if (m_LinkConnector.Options.OriginalLinks.Count > 0)
            {
                updateLinksRemoved();
                updateLinksAdded();
            }
            else
            {
                Options.LinksAdded = m_LinkConnector.Options.Links;
            }
        }

        private void updateLinksRemoved()
        {
            foreach (String item in m_LinkConnector.Options.OriginalLinks)
            {
                if (!m_LinkConnector.Options.Links.Contains(item))
                {
                    Options.LinksRemoved.Add(item);
                }
            }
        }

        private void updateLinksAdded()
        {
            foreach (String item in m_LinkConnector.Options.Links)
            {
                if (!m_LinkConnector.Options.OriginalLinks.Contains(item))
                {
                    Options.LinksAdded.Add(item);
                }
            }
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Every entry gets a trailing ";", including the last; an empty list gives "".
        /// </summary>
        private String SerializeStringList(List<String> list)
        {
            StringBuilder sb = new StringBuilder();
            foreach (String str in list)
            {
                sb.Append(str + ";");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Null or "" gives a new empty list, so callers never receive null. Pieces are split on
        /// ";" with ordinal comparison and empty pieces are dropped. Example: "a;b;" and "a;;b"
        /// both give ["a", "b"].
        /// </summary>
        private List<String> DeserializeStringList(String serializedString)
        {
            List<String> list = new List<String>();

            if (serializedString == null || serializedString == String.Empty)
            {
                return list;
            }

            String value = String.Empty;

            while (serializedString.Length > 0)
            {
                int index = serializedString.IndexOf(";", StringComparison.Ordinal);
                // Without a further ";" the rest of the string is the last entry and the loop
                // ends.
                if (index > -1)
                {
                    value = serializedString.Substring(0, index);
                    serializedString = serializedString.Substring(index + 1);
                }
                else
                {
                    value = serializedString;
                    serializedString = String.Empty;
                }
                if (value.Length > 0)
                {
                    list.Add(value);
                }

            }
            return list;
        }

        #endregion
    }

}
