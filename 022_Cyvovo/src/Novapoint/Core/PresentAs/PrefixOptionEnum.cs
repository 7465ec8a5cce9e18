using System;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    /// <summary>
    /// Which type names precede a layer name made from a drawing rule: the object group's, the object type's, or both.
    /// </summary>
    [Flags]
    public enum PrefixOptionEnum
    {
        NO_PREFIX = 0,
        OBJECT_GROUP_TYPE_NAME = 1,
        OBJECT_TYPE_NAME = 2,
        AlwaysPrefix = OBJECT_GROUP_TYPE_NAME | OBJECT_TYPE_NAME
    }
}
