using System;

namespace Cyvovo.Core.AccessManagement
{
    /// <summary>A session that tells its listeners when its tokens are renewed.</summary>
    public interface ISessionTokenChanged
    {
        event EventHandler<AccessEventArgs> TokenChanged;
        void OnTokenChanged(IAccessResult result);
    }
}
