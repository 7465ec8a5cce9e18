// Stand-in for the model server client library (QuadriBIMClientAPI): a task type on the server; a project is one.
namespace QuadriBIMClientAPI.Model
{
    public class TaskType
    {
        public TaskType()
        {
            Name = string.Empty;
            SelectionCrit = new SelectionCriteria();
        }

        /// <summary>The task type's number on the server.</summary>
        public int Id { get; set; }

        public string Name { get; set; }

        /// <summary>What the task type is for.</summary>
        public string Description { get; set; }

        /// <summary>Where (area of interest) and in which coordinate system the task type's objects are.</summary>
        public SelectionCriteria SelectionCrit { get; set; }
    }
}
