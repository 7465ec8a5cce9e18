/*
 * Event data that carries just the kind of Easy Access event, set once by the constructor.
 */
namespace Cyvovo.Beldalio.Extensions.EasyAccess
{
    using System;

    public class EasyAccessEventArgs : EventArgs
    {
        public EasyAccessEventType EventType { get; set; }

        public EasyAccessEventArgs(EasyAccessEventType eventType)
        {
            EventType = eventType;
        }
    }
}
