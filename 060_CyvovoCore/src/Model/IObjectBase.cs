using System;

namespace Cyvovo.Core.Model
{
    /// <summary>
    /// Base of every object the program handles in its models: features, links, models and
    /// model sets. Objects compare and equal each other by what they stand for, not by reference.
    /// </summary>
    public interface IObjectBase : IComparable<IObjectBase>, IEquatable<IObjectBase>
    {
    }
}
