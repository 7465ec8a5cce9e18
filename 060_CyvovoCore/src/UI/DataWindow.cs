using System.Collections.Generic;
using Cyvovo.Core.IO;
using Cyvovo.Core.UI.Forms;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Base of the windows that show model data: the object sets in <see cref="Data"/>, each with the query it was
    /// made from and how it is displayed. Tools find the model or project they work on from the active data window.
    /// </summary>
    public class DataWindow : UiWindowBase
    {
        private readonly List<SourceDisplayDataPair> m_Data = new List<SourceDisplayDataPair>();

        /// <summary>Gets the object sets the window shows, each with how it is displayed.</summary>
        public List<SourceDisplayDataPair> Data
        {
            get { return m_Data; }
        }
    }
}
