using System;

/// <summary>
/// The rest of Module1 (034): the check of a draw visitor's native object.
/// </summary>
internal partial class Module1
{
    /// <summary>
    /// Checks that a managed draw visitor still owns its native draw visitor.
    /// </summary>
    internal static unsafe void dry(nvdb.util.DrawNVDBVisitorBase* visitor)
    {
        if (visitor == null)
            throw new ObjectDisposedException("DrawNVDBVisitorBase", "The draw visitor's native object has been released");
    }
}
