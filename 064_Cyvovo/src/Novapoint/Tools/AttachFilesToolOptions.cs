/*
 * Holds the state AttachFilesTool edits: the model, the original and current feature sets, the
 * original and selected file names, and the link names to add and remove. The setters of
 * FeaturesInput, OriginalFiles and SelectedFiles call NotifyChange, while CurrentModel,
 * OriginalFeaturesInput, LinksAdded and LinksRemoved change without notification. The constructor
 * calls Reset, so a new instance starts with null sets and empty lists.
 */
namespace Cyvovo.Novapoint.Tools
{
    using System;
    using System.Collections.Generic;
    using Cyvovo.Core.Application;
    using Cyvovo.Core.Tools;
    using Cyvovo.Novapoint.Core;

    public sealed class AttachFilesToolOptions : ToolOptions
    {
        public AttachFilesToolOptions()
        {
            Reset();
        }

        /// <summary>
        /// Setting FeaturesInput to null notifies, but that change is bracketed by BeginUpdate and
        /// EndUpdate.
        /// </summary>
        public override void Reset()
        {
            BeginUpdate();

            CurrentModel = null;
            FeaturesInput = null;
            OriginalFeaturesInput = null;
            // Lists are cleared in place, not replaced, so any holder of the same list objects
            // sees them empty, and no NotifyChange is raised for them.
            SelectedFiles.Clear();
            m_OriginalFiles.Clear();

            LinksAdded.Clear();
            LinksRemoved.Clear();

            EndUpdate();
        }

        public QuadriModel CurrentModel { get; set; }
        private QuadriFeatureSet m_OriginalFeaturesInput;
        private QuadriFeatureSet m_FeaturesInput;
        private List<String> m_SelectedFiles = new List<String>();
        private List<String> m_LinksAdded = new List<String>();
        private List<String> m_LinksRemoved = new List<String>();
        private List<String> m_OriginalFiles = new List<string>();
        public QuadriFeatureSet OriginalFeaturesInput
        {
            get { return m_OriginalFeaturesInput; }
            set { m_OriginalFeaturesInput = value; }
        }

        public QuadriFeatureSet FeaturesInput
        {
            get { return m_FeaturesInput; }
            set
            {
                m_FeaturesInput = value;
                NotifyChange();
            }
        }

        public List<String> OriginalFiles
        {
            get { return m_OriginalFiles; }
            set
            {
                m_OriginalFiles = value;
                NotifyChange();
            }
        }

        public List<String> SelectedFiles
        {
            get { return m_SelectedFiles; }
            set
            {
                m_SelectedFiles = value;
                NotifyChange();
            }

        }

        /// <summary>
        /// No NotifyChange here; the tool assigns and appends to these lists while it handles
        /// link-connector events.
        /// </summary>
        public List<String> LinksAdded
        {
            get { return m_LinksAdded; }
            set
            {
                m_LinksAdded = value;
            }
        }

        public List<String> LinksRemoved
        {
            get { return m_LinksRemoved; }
            set
            {
                m_LinksRemoved = value;
            }
        }
    }
}
