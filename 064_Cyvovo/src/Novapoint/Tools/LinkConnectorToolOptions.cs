/*
 * Holds the link tool's state: the selected features, the working list of links and the links
 * first read from the features, plus two flags that record whether the features have been read and
 * whether the links came from them. Each setter calls NotifyChange on every assignment, even when
 * the value is the same, and the ribbon control reacts to that.
 */
using System.Collections.Generic;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Tools
{
    public class LinkConnectorToolOptions : ToolOptions
    {
        private QuadriFeatureSet m_SelectedFeatures;
        private List<string> m_Links = new List<string>();
        private List<string> m_OriginalLinks = new List<string>();

        public LinkConnectorToolOptions()
        {
            IsInitializedFromFeatures = false;
            IsLinksFromFeatures = false;
        }

        public List<string> OriginalLinks
        {
            get { return m_OriginalLinks; }
            set
            {
                m_OriginalLinks = value;
                NotifyChange();
            }
        }

        public List<string> Links
        {
            get { return m_Links; }
            set
            {
                m_Links = value;
                NotifyChange();
            }
        }

        public bool IsInitializedFromFeatures { get; set; }
        public bool IsLinksFromFeatures { get; set; }
        public QuadriFeatureSet Features
        {
            get { return m_SelectedFeatures; }
            set
            {
                m_SelectedFeatures = value; 
                NotifyChange();
            }
        }

        /// <summary>
        /// Clears the lists in place instead of replacing them and sets the feature field directly,
        /// so Reset itself raises no NotifyChange.
        /// </summary>
        public sealed override void Reset()
        {
            m_Links.Clear();
            m_OriginalLinks.Clear();
            m_SelectedFeatures = null;
            IsInitializedFromFeatures = false;
            IsLinksFromFeatures = false;
        }
    }
}
