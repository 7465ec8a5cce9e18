using System;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.Math;

using Cyvovo.Core;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity
{
   /// <summary>
   /// Holds three native handles for the input, lowest and highest feature sets. Dispose releases
   /// none of them, so whoever sets these handles must free them.
   /// </summary>
   public class FeatureVolumeOutputGeneratorBuilder : ResultMethodBuilder, IDisposable
   {
      #region IDisposable Members

      protected virtual void Dispose(bool disposing)
      {
         // Nothing is released here, and the IntPtr handles are left as they are.
         if (disposing)
         {
            // Release the managed resources you added in  
            // this derived class here.  
         }
      }

      public void Dispose()
      {
         // Dispose(bool disposing) executes in two distinct scenarios.  
         // If disposing equals true, the method has been called directly  
         // or indirectly by a user's code. Managed and unmanaged resources  
         // can be disposed.  
         // If disposing equals false, the method has been called by the  
         // runtime from inside the finalizer and you should not reference  
         // other objects. Only unmanaged resources can be disposed.  
         Dispose(true);
         // This object will be cleaned up by the Dispose method.  
         // Therefore, you should call GC.SupressFinalize to  
         // take this object off the finalization queue  
         // and prevent finalization code for this object  
         // from executing a second time.  
         GC.SuppressFinalize(this);
      }

      #endregion

      /// <summary>
      /// Holds IntPtr.Zero until a value is assigned.
      /// </summary>
      private IntPtr _input;

      public IntPtr InputFeatures
      {
         get { return _input; }
         set { _input = value; }
      }

      private IntPtr _lowest;

      public IntPtr LowestFeatures
      {
         get { return _lowest; }
         set { _lowest = value; }
      }

      private IntPtr _highest;

      public IntPtr HighestFeatures
      {
         get { return _highest; }
         set { _highest = value; }
      }
   }
}
