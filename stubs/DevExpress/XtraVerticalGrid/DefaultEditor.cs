// Stands in for DevExpress: the editor a property grid uses for every property of one type.
using System;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraVerticalGrid
{
    public class DefaultEditor
    {
        public DefaultEditor(Type editingType, RepositoryItem editor)
        {
            EditingType = editingType;
            Editor = editor;
        }

        public Type EditingType { get; private set; }

        public RepositoryItem Editor { get; private set; }
    }
}
