/*
 * Holds six settable strings describing one class entry. An instance is built either from separate
 * values or by copying each property of another instance.
 */
namespace Cyvovo.Novapoint.Tools.FillClasses
{
    public class ClassProperties
    {
        /// <summary>
        /// Status is optional and defaults to an empty string, so callers may pass only the first
        /// five values.
        /// </summary>
        public ClassProperties(string folders, string code, string description, string measureType, string unit, string status = "")
        {
            Folders = folders;
            Code = code;
            Description = description;
            MeasureType = measureType;
            Unit = unit;
            Status = status;
        }

        /// <summary>
        /// A null other throws NullReferenceException. Strings are immutable, so the copy and the
        /// source never affect each other.
        /// </summary>
        public ClassProperties(ClassProperties other)
        {
            Folders = other.Folders;
            Code = other.Code;
            Description = other.Description;
            MeasureType = other.MeasureType;
            Unit = other.Unit;
            Status = other.Status;
        }

        public string Folders { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string MeasureType { get; set; }
        public string Unit { get; set; }
        public string Status { get; set; }
    }
}
