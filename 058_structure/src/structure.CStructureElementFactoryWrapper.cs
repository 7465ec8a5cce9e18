using System;
using System.Runtime.InteropServices;
using structure;

namespace structure
{
   public unsafe class CStructureElementFactoryWrapper : IDisposable
   {
      static CStructureElementFactoryWrapper _Instance = null;

      // #structure#> Wrapper: Provides a method to get the singelton instance of the factory.
      public static CStructureElementFactoryWrapper GetInstance()
      {
        if(_Instance == null)
        {
            _Instance = new CStructureElementFactoryWrapper();
        }

        return _Instance;
      }

      /// <summary>
      /// Private and ignores other, so outside code cannot make copies.
      /// </summary>
      private CStructureElementFactoryWrapper(CStructureElementFactoryWrapper other){
         return;
      }

      private CStructureElementFactoryWrapper(){
         return;
      }
      public void Dispose(){
            this.Dispose(true);
            GC.SuppressFinalize(this);
      }
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
            if (disposing)
            {
                this.ReleaseResources();
            }
      }
      /// <summary>
      /// The factory holds nothing native, so disposing it releases nothing.
      /// </summary>
      private void ReleaseResources()
      {
         return;
      }
   }
}
