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
      /// <summary>
      /// A new inner tunnel profile with its name and chainage range, on no line yet.
      /// </summary>
      public IBaseInnerTunnelProfileWrapper CreateInnerTunnelProfile(string name, double fromChainage, double toChainage)
      {
         BaseInnerTunnelProfile profile = new BaseInnerTunnelProfile();
         profile.Name = name;
         profile.FromChainage = fromChainage;
         profile.ToChainage = toChainage;
         return profile;
      }

      /// <summary>
      /// A new library profile with its name (of no type yet), in no library yet.
      /// </summary>
      public ILibraryProfileWrapper CreateLibraryProfile(string name)
      {
         LibraryProfile profile = new LibraryProfile();
         profile.Name = name;
         return profile;
      }

      /// <summary>
      /// A new perimeter with its name and chainage range, on no line yet.
      /// </summary>
      public IBasePerimeterWrapper CreatePerimeter(string name, double fromChainage, double toChainage)
      {
         BasePerimeter perimeter = new BasePerimeter();
         perimeter.Name = name;
         perimeter.FromChainage = fromChainage;
         perimeter.ToChainage = toChainage;
         return perimeter;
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
