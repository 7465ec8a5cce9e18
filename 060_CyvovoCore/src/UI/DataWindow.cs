using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.Forms;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Base of the windows that show model data: the object sets in <see cref="Data"/>, each with the query it was
    /// made from and how it is displayed. Tools find the model or project they work on from the active data window.
    /// A window closes when a model its queries read leaves the data manager (its binder closed).
    /// </summary>
    public class DataWindow : UiWindowBase
    {
        private readonly List<SourceDisplayDataPair> m_Data = new List<SourceDisplayDataPair>();
        private readonly IDataManager m_DataManager = ApplicationBase.Instance != null ? ApplicationBase.DataManager : null;

        public DataWindow()
        {
            if (m_DataManager != null)
            {
                m_DataManager.ModelRemoved += DataManager_ModelRemoved;
            }
        }

        /// <summary>Gets the object sets the window shows, each with how it is displayed.</summary>
        public List<SourceDisplayDataPair> Data
        {
            get { return m_Data; }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (m_DataManager != null)
            {
                m_DataManager.ModelRemoved -= DataManager_ModelRemoved;
            }
            base.OnFormClosed(e);
        }

        private void DataManager_ModelRemoved(object sender, ModelEventArgs e)
        {
            // A model replaced by one of its id (reloaded) is still shown.
            if (e.Model != null && m_DataManager.FindModel(e.Model.ModelId) == null && m_Data.Any(pair => pair.Source?.Query != null && pair.Source.Query.ModelId == e.Model.ModelId))
            {
                Close();
            }
        }
    }
}
