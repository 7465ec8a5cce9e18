using System;
using Cyvovo.Core.Actions;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Represents a label on a Ui Ribbon chunk.
    /// </summary>
    public class UiRibbonLabel : UiRibbonChunkItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UiRibbonLabel" /> class.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="id">The identifier.</param>
        public UiRibbonLabel(string text, string id) : base(text, id)
        {
            // The shorter constructors create a new GUID id on each call, so each label gets its
            // own id unless one is passed. The parameterless one also leaves the text empty.
            InitializeClassData();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UiRibbonLabel"/> class.
        /// </summary>
        /// <param name="text">The text.</param>
        public UiRibbonLabel(string text) : this(text, Guid.NewGuid().ToString())
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="UiRibbonLabel"/> class.
        /// </summary>
        public UiRibbonLabel() : this(string.Empty, Guid.NewGuid().ToString())
        {
        }

        private void InitializeClassData()
        {
      
        }
    }
}
