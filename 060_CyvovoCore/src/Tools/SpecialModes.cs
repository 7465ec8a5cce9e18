using System;

namespace Cyvovo.Core.Tools
{
  /// <summary>
  /// Enumeration to be used by tools to indicate that they are operating under some special mode, meaning that some
  /// action should be restricted, such as no modification action.
  /// </summary>
  [Flags]
  public enum SpecialModes
  {
    /// <summary>
    /// Flag values, so test ReadOnly with a bitwise and, not with equality.
    /// </summary>
    None = 0,
    ReadOnly = 1,
    /// <summary>
    /// The task is only calculated again (redone) from its stored input; its input is not edited.
    /// </summary>
    RedoOnly = 2,

    // Files of other versions name some values by other names: those stand for the same value.
    Normal = None,
    NONE = None,
    READ_ONLY = ReadOnly,
  }
}
