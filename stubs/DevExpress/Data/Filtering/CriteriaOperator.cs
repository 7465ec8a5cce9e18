// Stands in for DevExpress (DevExpress.Data.Filtering.CriteriaOperator): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Data.Filtering
{
    public class CriteriaOperator
    {
    }
}
