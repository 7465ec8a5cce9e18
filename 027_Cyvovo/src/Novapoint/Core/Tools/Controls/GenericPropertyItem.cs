namespace Cyvovo.Novapoint.Core.Tools.Controls
{
    /// <summary>
    /// One user-defined attribute that a design task gives the features it makes: its name, its
    /// value type, a description and the value.
    /// </summary>
    public class GenericPropertyItem
    {
        public string Name { get; set; }

        public string Type { get; set; }

        public string Description { get; set; }

        public string Value { get; set; }
    }
}
