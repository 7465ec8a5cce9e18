using System;

namespace PriveLiaClassLibrary.Interfaces
{
    /// <summary>
    /// A report written from a reference line of the tunnel structure (the rock support report the
    /// main window and the shift log hand on). It shows its own errors: callers expect no exception.
    /// </summary>
    public interface IReport
    {
        void WriteExternalReport(structure.RefLine refLine, structure.Structure structure, IntPtr ownerHandle);
    }
}
