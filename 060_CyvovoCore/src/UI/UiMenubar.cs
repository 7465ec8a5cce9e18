/*
 * A menu bar item built on UiToolstrip with no extra behaviour; constructors without an id chain
 * down with empty text or a fresh GUID string.
 */
namespace Cyvovo.Core.UI
{
    using Cyvovo.Core.Actions;
    using Cyvovo.Core.UI;

    using System;

    public class UiMenubar : UiToolstrip
    {
        public UiMenubar(string text, string id)
            : base(text, id)
        {
            InitializeClassData(); 
        }

        public UiMenubar() : this(String.Empty)
        { }

        public UiMenubar(string text) : this(text, Guid.NewGuid().ToString())
        {
        }

        private void InitializeClassData()
        {
        }
    }
}
