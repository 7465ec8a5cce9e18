using System;

namespace Cyvovo.Core.UI.ObjectRenderSystem
{
/// <summary>
/// Values are bits and can be combined, e.g. Selected | Edited = 0x05.
/// </summary>
[Flags]
public enum ObjectStateFlags : short
{
    /// <summary>
    /// The object must be rendered without any additional render filters.
    /// </summary>
    None = 0x00,

    Selected = 0x01,

    Highlighted = 0x02,

    Edited = 0x04
}

}
