/// <summary>
/// A Windows hook handle (the HHOOK of windows.h), as the context menu that lets messages through keeps it.
/// </summary>
internal struct HHOOK__
{
}
