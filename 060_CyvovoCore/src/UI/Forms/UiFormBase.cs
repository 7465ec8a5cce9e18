using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Plugins;
using Cyvovo.Core.UI.Driver;

namespace Cyvovo.Core.UI.Forms
{
    /// <summary>
    /// Base of the windows (documents) and views (dockable panels) of the main window. The
    /// configuration gives each its id, text, icons, tool tip and plugins; the window driver
    /// places it and follows its changes through <see cref="Changed"/>.
    /// </summary>
    public class UiFormBase : Form
    {
        private Image m_Image;
        private string m_Tooltip;

        public UiFormBase()
        {
            TextChanged += (sender, e) => NotifyChange(ActionChangeType.Text);
            VisibleChanged += (sender, e) => NotifyChange(ActionChangeType.Visible);
        }

        /// <summary>
        /// The id the configuration knows the form under.
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// The small image shown on the form's tab or caption.
        /// </summary>
        public Image Image
        {
            get { return m_Image; }
            set
            {
                if (m_Image != value)
                {
                    m_Image = value;
                    NotifyChange(ActionChangeType.Image);
                }
            }
        }

        /// <summary>
        /// The icons of the form in all sizes.
        /// </summary>
        public IconHandler Icons { get; set; }

        public string Tooltip
        {
            get { return m_Tooltip; }
            set
            {
                if (m_Tooltip != value)
                {
                    m_Tooltip = value;
                    NotifyChange(ActionChangeType.ToolTipText);
                }
            }
        }

        public string TooltipTitle { get; set; }

        public string TooltipDescription { get; set; }

        public Image TooltipImage { get; set; }

        /// <summary>
        /// The driver that shows the form; set by the driver while it shows it.
        /// </summary>
        public UiDriver Driver { get; set; }

        /// <summary>
        /// Whether the form is open (shown by the driver, docked or floating): the window driver
        /// that holds it knows, as its Visible also says false while the main window is not shown.
        /// </summary>
        public bool IsOpen
        {
            get { return !IsDisposed && (Driver?.WindowDriver?.FindOpenStatus(this) ?? Visible); }
        }

        /// <summary>
        /// Opens the form: it is shown, and the driver places it.
        /// </summary>
        public void Open()
        {
            Show();
        }

        /// <summary>
        /// Tells <see cref="OnOpen"/> when the form opens and <see cref="OnClose"/> when it closes.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                OnOpen(new FormOpenEventArgs());
            }
            else
            {
                OnClose();
            }
        }

        /// <summary>
        /// Called when the form has opened.
        /// </summary>
        protected virtual void OnOpen(FormOpenEventArgs e)
        {
        }

        /// <summary>
        /// Called when the form has closed (hidden).
        /// </summary>
        protected virtual void OnClose()
        {
        }

        /// <summary>
        /// The plugin classes the configuration gives the form; made by <see cref="InitializePlugins"/>.
        /// </summary>
        public List<Type> PluginTypes { get; } = new List<Type>();

        /// <summary>
        /// The plugins made from <see cref="PluginTypes"/>.
        /// </summary>
        public List<IPlugin> Plugins { get; } = new List<IPlugin>();

        /// <summary>
        /// Makes a plugin of each plugin class not made yet, owned by this form.
        /// </summary>
        public void InitializePlugins()
        {
            foreach (Type type in PluginTypes)
            {
                if (Plugins.Exists(p => p.GetType() == type))
                {
                    continue;
                }
                try
                {
                    var plugin = (IPlugin)Activator.CreateInstance(type);
                    plugin.Owner = this;
                    Plugins.Add(plugin);
                }
                catch (Exception e)
                {
                    m_Log.Error("Could not make the plugin " + type + " of " + ID, e);
                }
            }
        }

        /// <summary>
        /// Draws the form's content again from its model.
        /// </summary>
        public virtual void RefreshView()
        {
            Refresh();
        }

        /// <summary>
        /// Raised when the form's text, image, tool tip or visibility changed.
        /// </summary>
        public event EventHandler<ActionChangedEventArgs> Changed;

        protected void NotifyChange(ActionChangeType changeType)
        {
            OnChanged(new ActionChangedEventArgs(changeType));
        }

        protected virtual void OnChanged(ActionChangedEventArgs e)
        {
            Changed?.Invoke(this, e);
        }

        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
