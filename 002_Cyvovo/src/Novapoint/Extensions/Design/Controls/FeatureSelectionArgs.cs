using System;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Extensions.Design.Controls
{
    /// <summary>
    /// What a feature selection button chose: its selection (query) and how many features that holds.
    /// </summary>
    public class FeatureSelectionArgs : EventArgs
    {
        public QuadriSelection Selection { get; set; }

        public int TotalSelection { get; set; }
    }
}
