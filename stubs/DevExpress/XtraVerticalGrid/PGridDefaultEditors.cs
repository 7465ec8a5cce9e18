// Stands in for DevExpress: the editors a property grid uses by property type.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraVerticalGrid
{
    public class PGridDefaultEditors : Collection<DefaultEditor>
    {
        public void AddRange(IEnumerable<DefaultEditor> editors)
        {
            foreach (var e in editors) Add(e);
        }

        public void Add(Type type, RepositoryItem editor)
        {
            Add(new DefaultEditor(type, editor));
        }

        public RepositoryItem this[Type type]
        {
            get { return this.FirstOrDefault(e => e.EditingType == type)?.Editor; }
        }
    }
}
