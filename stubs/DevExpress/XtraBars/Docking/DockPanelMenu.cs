// Stands in for DevExpress: the context menu of a dock panel: its commands, shown as a Windows Forms menu.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking.Controller;

namespace DevExpress.XtraBars.Docking
{
    public class DockPanelMenu
    {
        private readonly List<Tuple<DockControllerCommand, object>> m_commands = new List<Tuple<DockControllerCommand, object>>();

        public DockPanelMenu(IDockController controller)
        {
            Controller = controller;
        }

        public IDockController Controller { get; private set; }

        public int Count
        {
            get { return m_commands.Count; }
        }

        public void Add(DockControllerCommand command, object parameter)
        {
            m_commands.Add(Tuple.Create(command, parameter));
        }

        public void Add(DockControllerCommand command)
        {
            Add(command, null);
        }

        internal void Show(Control control, Point point)
        {
            var menu = new ContextMenuStrip();
            foreach (var entry in m_commands)
            {
                var command = entry;
                var item = new ToolStripMenuItem(command.Item1.Caption) { Enabled = command.Item1.CanExecute(Controller, command.Item2) };
                item.Click += (s, e) => command.Item1.Execute(Controller, command.Item2);
                menu.Items.Add(item);
            }
            if (menu.Items.Count > 0) menu.Show(control, point);
        }
    }
}
