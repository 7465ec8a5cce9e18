using System;

namespace Cyvovo.Core.Model
{
    /// <summary>
    /// Raised by a model when a batch update ends; the changes made in the batch were not
    /// reported one by one.
    /// </summary>
    public class ObjectModelBatchEventArgs : EventArgs
    {
    }
}
