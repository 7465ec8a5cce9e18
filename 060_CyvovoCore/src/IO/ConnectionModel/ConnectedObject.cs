using System.ComponentModel;
using System.Security.Permissions;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;

namespace Cyvovo.Core.IO.ConnectionModel
{
    public abstract class ConnectedObject
    {
        Collection<ConnectedFile> m_FileList;
        Collection<ConnectedObject> m_Children;

        public string Id
        {
            get;
            set; }
        public string Name
        {
            get;
            set; }
        public string Description
        {
            get;
            set; }
        public string ObjectIdentifier
        {
            get;
            set; }
        public string ObjectTypeIdentifier
        {
            get;
            set; }
        public Collection<ConnectedFile> FileList
        {
            get { return m_FileList; }
            // Only replacing the whole list raises PropertyChanged; adding or removing items does
            // not.
            set { m_FileList = value; NotifyPropertyChanged(FILE_LIST); }
        }
        public List<string> IdPathList
        {
            get;
            set; }

        public string Path
        {
            get;
            set;
        }

        public Collection<ConnectedObject> Children
        {
            get { return m_Children; }
            set { m_Children = value; NotifyPropertyChanged(CHILDREN_LIST); }
        }
        /// <summary>
        /// The folders among <see cref="Children"/>. Setting it replaces those folders and keeps the
        /// other children.
        /// </summary>
        public Collection<ConnectedFolder> FolderList
        {
            get { return new Collection<ConnectedFolder>(Children.OfType<ConnectedFolder>().ToList()); }
            set { Children = new Collection<ConnectedObject>(Children.Where(child => !(child is ConnectedFolder)).Concat(value ?? new Collection<ConnectedFolder>()).ToList()); }
        }
        public bool IsChildrenUpdated
        {
            get;
            set;
        }

        #region Data attribute               
        private const string FILE_LIST = "FileList";
        /// <summary>
        /// Handlers must match "ChildrenList", not the property name "Children".
        /// </summary>
        private const string CHILDREN_LIST = "ChildrenList";
        #endregion

        protected ConnectedObject()
        {
            m_Children = new Collection<ConnectedObject>();
            IsChildrenUpdated = false;
            FileList = new Collection<ConnectedFile>();
            IdPathList = new List<string>();
        }

        protected ConnectedObject(ConnectedObject other)
        {
            Id = other.Id;
            Name = other.Name;
            Description = other.Description;
            ObjectIdentifier = other.ObjectIdentifier;
            ObjectTypeIdentifier = other.ObjectTypeIdentifier;
            Path = other.Path;
            // This is reset rather than copied, so a copy always starts as not updated.
            IsChildrenUpdated = false;
            // The copy shares the source's Children, FileList and IdPathList instances rather than
            // cloning them, so edits to one object's lists show in the other. A null list in the
            // source becomes a fresh empty one.
            Children = other.Children ?? new Collection<ConnectedObject>();
            FileList = other.FileList ?? new Collection<ConnectedFile>();
            IdPathList = other.IdPathList ?? new List<string>();
        }

        public const string PROJECT_ROOT = "ProjectRoot";

        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
