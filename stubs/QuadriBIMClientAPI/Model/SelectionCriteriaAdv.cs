// Stand-in for the model server client library (QuadriBIMClientAPI): a selection of a project's objects
// given by the model engine's selection property.
using System;
using System.IO;

namespace QuadriBIMClientAPI.Model
{
    public class SelectionCriteriaAdv
    {
        private readonly IntPtr m_SelectionProperty;

        /// <param name="selectionProperty">The engine's selection property (nvdb.SelectionProperty), or zero for none.</param>
        public SelectionCriteriaAdv(IntPtr selectionProperty)
        {
            m_SelectionProperty = selectionProperty;
        }

        /// <summary>True when the selection has no selection property of the engine behind it: every object is selected.</summary>
        public bool SelectsAll
        {
            get { return m_SelectionProperty == IntPtr.Zero; }
        }

        /// <summary>
        /// Writes the selection for another process: the engine's selection property by its handle in the engine's store, or
        /// nothing (an empty file) when every object is selected.
        /// </summary>
        public unsafe void StreamSelectionPropToFile(string fileName)
        {
            File.WriteAllText(fileName, SelectsAll ? string.Empty : ((nvdb.SelectionProperty*)m_SelectionProperty)->Handle.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
