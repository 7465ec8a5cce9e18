// Stands in for DevExpress: attaches behaviours to controls; the behaviours it holds are kept by control.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.Utils.Behaviors
{
    public class BehaviorManager : Component, ISupportInitialize
    {
        private readonly Dictionary<Control, List<object>> m_behaviors = new Dictionary<Control, List<object>>();

        public BehaviorManager()
        {
        }

        public BehaviorManager(IContainer container) : this()
        {
            container?.Add(this);
        }

        /// <summary>
        /// This only records the behaviour, and nothing is applied to the control, unlike
        /// DevExpress, whose attached behaviours take effect.
        /// </summary>
        public void Attach(Control control, object behavior)
        {
            if (!m_behaviors.TryGetValue(control, out var list)) m_behaviors[control] = list = new List<object>();
            list.Add(behavior);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
