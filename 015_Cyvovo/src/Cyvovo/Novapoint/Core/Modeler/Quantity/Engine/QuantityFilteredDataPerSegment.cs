#region

using System;
using System.Collections.Generic;
using Polygon2D = Cyvovo.Core.Math.Polygon2D;
#endregion

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    /// <summary>
    /// Filtered items, boundary and position of one segment. Dispose releases only the boundary.
    /// </summary>
    public class QuantityFilteredDataPerSegment : IDisposable
    {
        public QuantityFilteredDataPerSegment()
        {
            // Field initializers run before this body, so the list is already empty here.
            FilteredFeatureItems.Clear();
            Boundary = null;
            Name = "";
            UseStationName = false;
            StationName = 0.0;
        }

        public Polygon2D Boundary;

        public double From;

        public double To;

        /// <summary>
        /// Readonly, so callers fill or clear this one list instead of replacing it.
        /// </summary>
        public readonly List<IFilteredItem> FilteredFeatureItems = new List<IFilteredItem>();

        public bool UseStationName;

        public string Name;

        public double StationName;

        #region IDisposable Members

        //Implement IDisposable. Do not make this method virtual.
        //A derived class should not be able to override this method.
        public void Dispose()
        {
            Dispose(true);
            //This object will be cleaned up by the Dispose method.
            //Therefore, you should call GC.SupressFinalize to
            //take this object off the finalization queue
            //and prevent finalization code for this object
            //from executing a second time.
            GC.SuppressFinalize(this);
        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the
        // runtime from inside the finalizer and you should not reference
        // other objects. Only unmanaged resources can be disposed.
        protected virtual void Dispose(bool disposing)
        {
            // The boundary is released only on an explicit Dispose call, and only when its runtime
            // type implements IDisposable. The filtered items are never disposed here.
            if (disposing)
            {
                // Dispose managed resources.
                if(Boundary != null)
                    if (Boundary as IDisposable != null)
                        (Boundary as IDisposable).Dispose();
            }
        }
        #endregion
    }
}
