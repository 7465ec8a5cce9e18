namespace CustomCtrl
{
    /// <summary>
    /// Tells of a character a validated input control refused.
    /// </summary>
    public class CharValidationFailedEventArgs : System.EventArgs
    {
    }
}
