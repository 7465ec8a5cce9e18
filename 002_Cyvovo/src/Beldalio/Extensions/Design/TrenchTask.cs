namespace Cyvovo.Beldalio.Extensions.Design
{
    /// <summary>
    /// A trench task of a water and sewer task, as the trench selection offers it: its name and GUID.
    /// </summary>
    public class TrenchTask
    {
        public TrenchTask()
        {
            Name = "";
            GUID = "";
        }

        public string Name { get; set; }

        public string GUID { get; set; }

        /// <summary>
        /// The name, as the trench selection lists it.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
