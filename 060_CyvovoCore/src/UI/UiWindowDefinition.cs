using System;
using System.Collections.Generic;
using System.Drawing;
using Cyvovo.Core.UI.Forms;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// A kind of window the configuration defines: its class, text, image and plugins. Windows of
    /// the kind are made from it.
    /// </summary>
    public class UiWindowDefinition
    {
        public UiWindowDefinition(string id)
        {
            ID = id;
        }

        public UiWindowDefinition(string id, Type windowType)
            : this(id)
        {
            WindowType = windowType;
        }

        public string ID { get; }

        public string Text { get; set; }

        public string Tooltip { get; set; }

        public Image Image { get; set; }

        /// <summary>
        /// The window class (a <see cref="UiWindowBase"/>).
        /// </summary>
        public Type WindowType { get; set; }

        public List<Type> PluginTypes { get; } = new List<Type>();

        /// <summary>
        /// A new window of the kind, with the definition's id, text, image and plugins.
        /// </summary>
        public UiFormBase CreateInstance()
        {
            var window = (UiFormBase)Activator.CreateInstance(WindowType);
            window.ID = ID;
            window.Text = Text;
            window.Image = Image;
            window.Tooltip = Tooltip;
            window.PluginTypes.AddRange(PluginTypes);
            window.InitializePlugins();
            return window;
        }
    }
}
