namespace PriveLiaClassLibrary.Forms
{
    /// <summary>
    /// Is told when something it shows (e.g. a designed base cross-section) has changed and must be
    /// drawn again.
    /// </summary>
    public interface IRefreshNotificationRecipient
    {
        void Notify();
    }
}
