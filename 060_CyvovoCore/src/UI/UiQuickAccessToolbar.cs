/*
 * A toolstrip item that holds a list of actions, starting empty; the setter replaces the whole
 * list, including with null.
 */
using Cyvovo.Core.Actions;
using System.Collections.Generic;

namespace Cyvovo.Core.UI
{
    public class UiQuickAccessToolbar : UiToolstripItem
    {
        List<ActionBase> m_Actions = new List<ActionBase>();

		public UiQuickAccessToolbar(string text, string id)
            : base(text, id)
        {
		}

        public List<ActionBase> Actions
        {
            get { return m_Actions; }
            set { m_Actions = value; }
        }
    }
}
