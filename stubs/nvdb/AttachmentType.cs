// Stand-in for the native model engine (nvdb): AttachmentType, written from what our callers use.

namespace nvdb
{
    /// <summary>The kind of a file attached to a task.</summary>
    public enum AttachmentType
    {
        Main,
        ConversionFile,
        Normal,
    }
}
