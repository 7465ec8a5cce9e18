namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    /// <summary>
    /// A task as the quantity engine sees it (a child task of a water and sewer task, say): its name, GUID
    /// and task type tag.
    /// </summary>
    public class Task
    {
        public string Name { get; set; }

        public string GUID { get; set; }

        public string TypeTag { get; set; }
    }
}
