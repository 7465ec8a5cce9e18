using System;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.UI.Driver;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// The model of the main window's user interface: its menus, toolbars, ribbons, status bar,
    /// windows and views. The configuration fills it; the driver (<see cref="Driver"/>) shows it.
    /// </summary>
    public class UiManager
    {
        public UiManager(Form mainForm)
        {
            MainForm = mainForm;
        }

        public Form MainForm { get; }

        /// <summary>
        /// The driver that shows the model; it sets itself here when made.
        /// </summary>
        public UiDriver Driver { get; set; }

        public UiWindowManager WindowManager { get; } = new UiWindowManager();

        public UiMenuManager MenuManager { get; } = new UiMenuManager();

        public UiToolbarManager ToolbarManager { get; } = new UiToolbarManager();

        public UiStatusbarManager StatusbarManager { get; } = new UiStatusbarManager();

        public UiRibbonManager RibbonManager { get; } = new UiRibbonManager();

        /// <summary>
        /// Shows the ribbon options of the active tool.
        /// </summary>
        public UiRibbonToolManager RibbonToolManager { get; } = new UiRibbonToolManager();

        /// <summary>
        /// The control that has the keyboard focus in the active form, or null. Where no form is
        /// reported active (X without a window manager), the open form that holds the focus.
        /// </summary>
        public static Control GetFocusedControl()
        {
            Control control = Form.ActiveForm ?? System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.ContainsFocus);
            while (control is ContainerControl container && container.ActiveControl != null)
            {
                control = container.ActiveControl;
            }
            return control;
        }

        /// <summary>
        /// The focused control, or the nearest of its parents, that implements the given interface;
        /// else the active window if it does; else null.
        /// </summary>
        public object FindActiveControlWithInterface(Type interfaceType)
        {
            for (Control control = GetFocusedControl(); control != null; control = control.Parent)
            {
                if (interfaceType.IsInstanceOfType(control))
                {
                    return control;
                }
            }
            object activeWindow = WindowManager.FindActiveWindow();
            return interfaceType.IsInstanceOfType(activeWindow) ? activeWindow : null;
        }
    }
}
