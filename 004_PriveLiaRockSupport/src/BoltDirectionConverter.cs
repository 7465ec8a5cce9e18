using System.ComponentModel;

namespace PriveLia.Support.Services
{
    /// <summary>
    /// Shows a bolt group's drilling direction in the property grid by its name.
    /// </summary>
    public class BoltDirectionConverter : EnumConverter
    {
        public BoltDirectionConverter() : base(typeof(structure.BoltDirection))
        {
        }
    }
}
