// Stands in for DevExpress: the arguments of a view about to apply a filter; a handler may put another in its place.
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Data.Filtering;

namespace DevExpress.Data
{
    public class SubstituteFilterEventArgs : EventArgs
    {
        public SubstituteFilterEventArgs(CriteriaOperator filter)
        {
            Filter = filter;
        }

        public CriteriaOperator Filter { get; set; }
    }

    public delegate void SubstituteFilterEventHandler(object sender, SubstituteFilterEventArgs e);
}
