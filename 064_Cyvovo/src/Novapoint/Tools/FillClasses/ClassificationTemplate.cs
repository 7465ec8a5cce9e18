/*
 * Stores a template's name, type and location as settable strings, built from three values or
 * copied from another instance.
 */
namespace Cyvovo.Novapoint.Tools.FillClasses
{
    public class ClassificationTemplate
    {
        public ClassificationTemplate(string name, string type, string location)
        {
            Name = name;
            Type = type;
            Location = location;
        }

        /// <summary>
        /// Copies all three values, so later edits to either object leave the other unchanged.
        /// </summary>
        public ClassificationTemplate(ClassificationTemplate other)
        {
            Name = other.Name;
            Type = other.Type;
            Location = other.Location;
        }

        public string Name { get; set; }
        public string Type { get; set; }
        public string Location { get; set; }
    }
}
