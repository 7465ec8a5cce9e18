// Stands in for DevExpress: part of RepositoryItemLookUpEdit.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace DevExpress.XtraEditors.Repository
{
    public class LookUpColumnInfoCollection : Collection<LookUpColumnInfo>
    {
    }
}
