using System.Runtime.InteropServices;
using System;
using structure;
using CyvoVo.Novapoint.DomainSupport.Structure;
namespace structure
{
   /**
    * \~english
    * \brief Wrapper class to encapsulate CLeakagePoint
    **/
   /**
    * \~german
    * \brief Wrapper-Klasse für CLeakagePoint
    **/
   public partial class LeakagePoint : BaseSupportWrapper, IDisposable
   {
      /// <summary>
      /// Exposed to BaseSupportWrapper through GetBasePlanDrawingElement as well as GetNative.
      /// </summary>
      protected unsafe CLeakagePoint* m_native;
      protected bool m_deleteNative;
      /**
       * \~english
       * \brief Constructor to create LeakagePoint from native object
       * \param LeakagePoint LeakagePoint* pointer to the native object.
       **/
      /**
       * \~german
       * \brief Konstruktor um LeakagePoint vom nativen Objekt zu erstellen.
       * \param native LeakagePoint* Pointer auf das native Objekt
       * \param deleteNative bool - ist auf true gesetzt wird das native Objekt gelöscht
       **/
      public unsafe LeakagePoint(CLeakagePoint* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
      {
         // Stored without a null check. deleteNative can be changed later through SetDeleteNative.
         m_native = native;
         m_deleteNative = deleteNative;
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
      private void ReleaseResources()
      {
         this.WDispose();
      }
      public virtual unsafe void SetGeoPoint(GeoPoint geoPoint)
      {
         // A null geoPoint is ignored, so the native point keeps its previous value instead of
         // being cleared.
         if (null != geoPoint)
         {
            // Passes geoPoint's native object, not the wrapper.
            Module1.lcf(m_native, geoPoint.GetNative());
         }
      }
      /** \brief Gets the native object.
       * \return CLeakagePoint* - native object of leakage point
       **/
      public unsafe CLeakagePoint* GetNative()
      {
         CLeakagePoint* native = m_native;
         return native;
      }
      // \brief Will cause the dispose method to also delete the native object.
      // \param deleteNative bool
      // \return void
      public virtual void SetDeleteNative([MarshalAs(UnmanagedType.U1)] bool deleteNative)
      {
         // Affects only a later disposal; nothing is released here.
         m_deleteNative = deleteNative;
      }
      public unsafe void SetLeakage(double dLeakage)
      {
         Module1.lce(m_native, dLeakage);
      }
      public unsafe double GetLeakage()
      {
         double result = Module1.lcd(m_native);
         return result;
      }
      public unsafe void SetLeakageDescriptionIndex(int iDescIndex)
      {
         Module1.lcc(m_native, iDescIndex);
      }
      public unsafe int GetLeakageDescriptionIndex()
      {
         int result = Module1.lcb(m_native);
         return result;
      }
      public unsafe void SetDripFrequency(int iDripFreq)
      {
         Module1.lca(m_native, iDripFreq);
      }
      public unsafe int GetDripFrequency()
      {
         int result = Module1.lbz(m_native);
         return result;
      }

      protected override unsafe CBasePlanDrawingElement* GetBasePlanDrawingElement()
      {
         // Same address viewed as the base element type; no conversion takes place.
         CBasePlanDrawingElement* result = (CBasePlanDrawingElement*)m_native;
         return result;
      }
   }
}
