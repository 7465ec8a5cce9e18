/*
 * Holds the file paths that FileConnectorTool attaches to features.
 */
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Tools.AttachFiles
{
    public class FileConnectorToolOptions : ToolOptions
    {
        public FileConnectorToolOptions()
        {

        }

        public sealed override void Reset() 
        {
            // Clears in place without NotifyChange; only the setter notifies, and edits made
            // through the returned list do not notify either.
            m_SelectedFiles.Clear();
        }

        private List<string> m_SelectedFiles = new List<string>();

        public List<string> SelectedFiles
        {
            get
            {
                return m_SelectedFiles;
            }
            set
            {
                m_SelectedFiles = value;
                NotifyChange();
            }
        }
    }
}
