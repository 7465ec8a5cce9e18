using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.UserControls;
using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Novapoint.UserControls
{
    /// <summary>
    /// One value a field code shows: a property (code, description or unit) of the field code
    /// tasks of one field code set.
    /// </summary>
    public class FieldCodeValue
    {
        public FieldCodeValue(QuadriCompositeTaskDefinition task, FieldCodeProperty fieldCodeProperty)
        {
            Task = task;
            FieldCodeProperty = fieldCodeProperty;
        }

        /// <summary>
        /// The field code set task.
        /// </summary>
        public QuadriCompositeTaskDefinition Task { get; }

        public FieldCodeProperty FieldCodeProperty { get; }

        /// <summary>
        /// The name of the task property that holds the value, as the field code task serializer
        /// writes it.
        /// </summary>
        public string FieldCodePropertyName
        {
            get
            {
                switch (FieldCodeProperty)
                {
                    case FieldCodeProperty.Description: return FieldCodeTaskSerializer.PROPERTY_NAME_CODE_DESCRIPTION;
                    case FieldCodeProperty.MeasureUnit: return FieldCodeTaskSerializer.PROPERTY_NAME_QUNIT;
                    default: return FieldCodeTaskSerializer.PROPERTY_NAME_CODE;
                }
            }
        }

        /// <summary>
        /// For example "Road codes.Code".
        /// </summary>
        public override string ToString()
        {
            return (Task == null ? string.Empty : Task.Name) + "." + FieldCodeProperty;
        }
    }
}
