using System;

namespace Cyvovo.Core.AccessManagement
{
    /// <summary>Tells of a change of access, with the result that caused it.</summary>
    public class AccessEventArgs : EventArgs
    {
        public AccessEventArgs(IAccessResult accessResult)
        {
            AccessResult = accessResult;
        }

        public IAccessResult AccessResult { get; }
    }
}
