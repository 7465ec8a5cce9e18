using System;

namespace Cyvovo.Core
{
    /// <summary>
    /// Raising events through handlers that may have no subscriber.
    /// </summary>
    public static class EventHandlerExtensions
    {
        /// <summary>Calls <paramref name="handler"/> with <paramref name="sender"/> and <paramref name="e"/> when it has subscribers.</summary>
        public static void OnEvent<T>(this EventHandler<T> handler, object sender, T e) where T : EventArgs
        {
            if (null != handler)
                handler(sender, e);
        }
    }
}
