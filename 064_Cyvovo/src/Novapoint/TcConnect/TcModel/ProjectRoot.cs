using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cyvovo.Core.IO.ConnectionModel;

namespace Cyvovo.Novapoint.TcConnect.TcModel
{
    /// <summary>
    /// The top of a connection's browser tree: the projects it lists (its children) and what the
    /// user has selected in it. Selection changes are told through PropertyChanged, under the
    /// names "SelectedRootObject" and "SelectedChildObject", while <see cref="DoNotifyChanges"/> is set.
    /// </summary>
    public class ProjectRoot : ConnectedObject
    {
        private ConnectedObject m_SelectedRootObject;
        private ConnectedObject m_SelectedChildObject;

        public ProjectRoot()
        {
            ObjectTypeIdentifier = PROJECT_ROOT;
            DoNotifyChanges = true;
        }

        /// <summary>
        /// The projects and other objects below the root. Setting it tells of the change under
        /// its own name.
        /// </summary>
        public Collection<ConnectedObject> ConnectedChildrenList
        {
            get { return Children; }
            set
            {
                Children = value;
                NotifyPropertyChanged(nameof(ConnectedChildrenList));
            }
        }

        /// <summary>
        /// The selected top-level object (usually a project).
        /// </summary>
        public ConnectedObject SelectedRootObject
        {
            get { return m_SelectedRootObject; }
            set
            {
                m_SelectedRootObject = value;
                if (DoNotifyChanges) NotifyPropertyChanged(nameof(SelectedRootObject));
            }
        }

        /// <summary>
        /// The selected object inside the selected root object (usually a folder).
        /// </summary>
        public ConnectedObject SelectedChildObject
        {
            get { return m_SelectedChildObject; }
            set
            {
                m_SelectedChildObject = value;
                if (DoNotifyChanges) NotifyPropertyChanged(nameof(SelectedChildObject));
            }
        }

        /// <summary>
        /// The path of objects, from the top, to a selection made before the browser opened.
        /// </summary>
        public List<ConnectedObject> ObjectPathList { get; set; }

        public bool DoNotifyChanges { get; set; }
    }
}
