/*
 * Models a project with a root id, a location and two Tc flags. The copy constructor carries all
 * four over after the ConnectedObject part.
 */
namespace Cyvovo.Core.IO.ConnectionModel
{
    public class ConnectedProject : ConnectedObject
    {
        public const string PROJECT = "Project";

        /// <summary>
        /// Both flags are set to false explicitly, the same value a bool property has by default.
        /// </summary>
        public ConnectedProject() : base()
        {
            IsTcProject = false;
            IsWorkingTcProject = false;
        }

        public ConnectedProject(ConnectedProject other) : base(other)
        {
            RootId = other.RootId;
            Location = other.Location;
            IsTcProject = other.IsTcProject;
            IsWorkingTcProject = other.IsWorkingTcProject;
        }

        public string RootId { get; set; }
        public string Location { get; set; }

        public bool IsTcProject { get; set; }
        public bool IsWorkingTcProject { get; set; }

    }
}
