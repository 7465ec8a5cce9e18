using System;

namespace Cyvovo.Core.UI
{
    public sealed partial class FinishChunk
    {
        /// <summary>
        /// A chunk with a finish button (confirming the active comprehensive tool, without
        /// blocking the UI when <paramref name="isAsync"/>) followed by a cancel button.
        /// </summary>
        public FinishChunk(string text, string id, bool isAsync = false)
            : base(text ?? string.Empty, id ?? Guid.NewGuid().ToString())
        {
            if (isAsync)
            {
                AddFinishButtonAsync();
            }
            else
            {
                AddFinishButton();
            }
            AddCancelButton();
        }
    }
}
