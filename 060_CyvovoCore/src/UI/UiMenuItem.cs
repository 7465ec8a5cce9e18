/*
 * Menu entry whose constructors pass display text, an id and optionally an action on to the
 * toolstrip base item.
 */
using System;
using Cyvovo.Core.Actions;

namespace Cyvovo.Core.UI
{
    public class UiMenuItem : UiToolstripItem
    {
        public UiMenuItem( string text, string id ) : base( text, id)
        {
        }

        public UiMenuItem( string id, ActionBase action ) : base( "", id, action )
        {
        }

        public UiMenuItem() : this(string.Empty)
        {
        }
        /// <summary>
        /// Items created without an id get a new GUID string as their id.
        /// </summary>
        public UiMenuItem(string text) : this(text, Guid.NewGuid().ToString())
        {
        }
    }
}
