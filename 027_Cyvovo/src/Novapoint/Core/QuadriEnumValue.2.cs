#nullable disable annotations

using System;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriEnumValue: a legal value made from its id, its text and its value.
    /// </summary>
    public abstract partial class QuadriEnumValue
    {
        protected QuadriEnumValue()
        {
        }

        protected QuadriEnumValue(Int32 id, String description, Object value, Boolean isDefault)
        {
            this.id = id;
            this.displayName = description;
            this.value = value;
            this.isDefault = isDefault;
        }
    }
}
