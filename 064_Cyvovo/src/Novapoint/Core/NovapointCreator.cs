using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.IO;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Opens new windows from their window definitions, showing a model, a query, several models or
    /// given object sets. Each call makes a new window: it is registered with the window manager,
    /// which shows it.
    /// </summary>
    public class NovapointCreator
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static readonly NovapointCreator s_Instance = new NovapointCreator();

        /// <summary>Gets the creator of the running program.</summary>
        public static NovapointCreator Instance
        {
            get { return s_Instance; }
        }

        /// <summary>
        /// The model's default queries selecting all it holds, each as its own object set to show.
        /// </summary>
        public static IEnumerable<SourceDisplayDataPair> MakeQueriesFromModel(IModel model)
        {
            return model.CreateDefaultQueries(true).Select(query => new SourceDisplayDataPair(new QueryObjectSetPair(query)));
        }

        /// <summary>Opens a new window showing the model; its caption is the definition's.</summary>
        public UiWindowBase OpenNewWindow(UiWindowDefinition definition, IModel model)
        {
            return OpenNewWindow(definition, MakeQueriesFromModel(model).ToList(), null, null);
        }

        /// <summary>Opens a new window showing the model under the caption.</summary>
        public UiWindowBase OpenNewWindow(UiWindowDefinition definition, IModel model, string text)
        {
            return OpenNewWindow(definition, MakeQueriesFromModel(model).ToList(), text, null);
        }

        /// <summary>Opens a new window showing what the query finds, under the caption.</summary>
        public UiWindowBase OpenNewWindow(UiWindowDefinition definition, IQuery query, string text)
        {
            return OpenNewWindow(definition, new[] { new SourceDisplayDataPair(new QueryObjectSetPair(query)) }, text, null);
        }

        /// <summary>Opens a new window showing the models, the first one drawn first.</summary>
        public UiWindowBase OpenNewWindow(UiWindowDefinition definition, ICollection<IModel> models)
        {
            return OpenNewWindow(definition, models, null, null);
        }

        /// <summary>Opens a new window showing the models under the caption.</summary>
        public UiWindowBase OpenNewWindow(UiWindowDefinition definition, ICollection<IModel> models, string text)
        {
            return OpenNewWindow(definition, models, text, null);
        }

        /// <summary>Opens a new window showing the models under the caption, drawn with the drawing rule file.</summary>
        public UiWindowBase OpenNewWindow(UiWindowDefinition definition, ICollection<IModel> models, string text, string drawingRuleFile)
        {
            return OpenNewWindow(definition, models.Where(model => model != null).SelectMany(MakeQueriesFromModel).ToList(), text, drawingRuleFile);
        }

        /// <summary>
        /// Opens a new window showing the object sets under the caption (the definition's when null),
        /// drawn with the drawing rule file when one is named.
        /// </summary>
        /// <returns>The new window; null when there is no definition or it makes no window.</returns>
        public UiWindowBase OpenNewWindow(UiWindowDefinition definition, ICollection<SourceDisplayDataPair> data, string text, string drawingRuleFile)
        {
            if (definition == null)
            {
                m_Log.Error("No window definition to open a window from");
                return null;
            }

            var window = definition.CreateInstance() as UiWindowBase;
            if (window == null)
            {
                m_Log.Error("Could not create the window from the definition " + definition.ID);
                return null;
            }

            if (text != null)
            {
                window.Text = text;
            }

            var dataWindow = window as DataWindow;
            if (dataWindow != null)
            {
                dataWindow.Data.AddRange(data);
            }

            var graphicalWindow = window as GraphicalWindow;
            if (graphicalWindow != null && !string.IsNullOrEmpty(drawingRuleFile))
            {
                graphicalWindow.CurrentDrawingRule = new DrawingRuleItem(new FileInfo(drawingRuleFile), Path.GetDirectoryName(drawingRuleFile), DrawingRuleItemType.DrawingRule);
            }

            ApplicationBase.Instance.UI.WindowManager.Windows.Add(window);
            return window;
        }

        /// <summary>
        /// Opens a new window showing the model under the caption, with the window that
        /// <see cref="FormOpenEventArgs.BesideWindow"/> names kept open beside it.
        /// </summary>
        public UiWindowBase OpenNewWindowBeside(UiWindowDefinition definition, IModel model, string text, FormOpenEventArgs args)
        {
            UiWindowBase window = OpenNewWindow(definition, model, text);
            if (window != null && args.BesideWindow != null)
            {
                m_Log.DebugFormat("Opened {0} beside {1}", window.Text, args.BesideWindow.Text);
            }
            return window;
        }
    }
}
