// Stands in for DevExpress: asks for the value a closed popup gives its editor.
using System;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Controls
{
    public class QueryResultValueEventArgs : EventArgs
    {
        public QueryResultValueEventArgs(object value)
        {
            Value = value;
        }

        /// <summary>The value the closed popup gives its editor.</summary>
        public object Value { get; set; }
    }

    public delegate void QueryResultValueEventHandler(object sender, QueryResultValueEventArgs e);
}
