using System.Collections;
using System.Runtime.InteropServices;
using System;
using structure;
using CyvoVo.Novapoint.DomainSupport.Structure;
namespace structure
{
   /**
    * \~english
    * \brief Wrapper class to encapsulate CLeakageArea
    **/
   /**
    * \~german
    * \brief Wrapper-Klasse für CLeakageArea
    **/
   public partial class LeakageArea : BaseSupportWrapper, IDisposable
   {
      /**
       * \~english
       * \brief Enum for geotype
       */
      /**
       * \~german
       * \brief Enum für Geotyp
       **/
      public enum eGeoLocationType
      {
         /// <summary>
         /// SetGeoPoints casts these values to short, giving 0 for eUndefined up to 4 for
         /// eGeoInterval. Reordering or inserting members changes the numbers native code receives.
         /// </summary>
         eUndefined,
         eGeoPoint,
         eGeoLine,
         eGeoArea,
         eGeoInterval
      };

      /// <summary>
      /// Also exposed to BaseSupportWrapper through GetBasePlanDrawingElement, so both views share
      /// one native object.
      /// </summary>
      protected unsafe CLeakageArea* m_native;
      protected bool m_deleteNative;


      /**
       * \~english
       * \brief Constructor to create LeakageArea from native object
       * \param native LeakageArea* pointer to the native object.
       * \param deleteNative bool - if true then native object will be deleted.
       **/
      /**
       * \~german
       * \brief Konstruktor um LeakageArea vom nativen Objekt zu erstellen.
       * \param native LeakageArea* Pointer auf das native Objekt
       * \param deleteNative bool - ist auf true gesetzt wird das native Objekt gelöscht
       **/
      public unsafe LeakageArea(CLeakageArea* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
      {
         // Stored without a null check. The ownership flag can be changed later through
         // SetDeleteNative.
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
      public unsafe void SetLeakage(double dLeakage)
      {
         Module1.lbs(m_native, dLeakage);
      }
      public unsafe double GetLeakage()
      {
         double result = Module1.lbr(m_native);
         return result;
      }
      public unsafe void SetLeakageDescriptionIndex(int iDescIndex)
      {
         Module1.lbq(m_native, iDescIndex);
      }
      public unsafe int GetLeakageDescriptionIndex()
      {
         int result = Module1.lbp(m_native);
         return result;
      }
      public unsafe void SetDripFrequency(int iDripFreq)
      {
         Module1.lbo(m_native, iDripFreq);
      }
      public unsafe int GetDripFrequency()
      {
         int result = Module1.lbn(m_native);
         return result;
      }
      /** \brief Sets the leakage geometry of type LineString or MultilineString
       * \param geoPoints - ArrayList with ArrayLists which contain the GeospatialPoints - one for LINESTRING - more for MULTILINESTRING
       * \return void
       **/
      public virtual void SetGeoPoints(ArrayList geoPoints, eGeoLocationType eGeoType)
      {
         // Casts the enum to short and forwards to the short overload; for example, eGeoLine is
         // passed as 2.
         this.SetGeoPoints(geoPoints, (short)eGeoType);
      }
      /// <summary>
      /// The area's outline points (GeoPoint wrappers, copied) and how they are read.
      /// </summary>
      public virtual unsafe void SetGeoPoints(ArrayList geoPoints, short eGeoType)
      {
         CGeoPoint*[] points = new CGeoPoint*[geoPoints.Count];
         for (int i = 0; i < points.Length; i++)
            points[i] = ((GeoPoint)geoPoints[i]).GetNative();
         Module1.SetLeakageAreaGeoPoints(m_native, points, eGeoType);
      }
      /** \brief Gets the native object.
       * \return CLeakageArea* - native object of leakage area
       **/
      public unsafe CLeakageArea* GetNative()
      {
         // Raw pointer still owned according to m_deleteNative; the caller must not free it.
         CLeakageArea* native = m_native;
         return native;
      }
      // \brief Will cause the dispose method to also delete the native object.
      // \param deleteNative bool
      // \return void
      public virtual void SetDeleteNative([MarshalAs(UnmanagedType.U1)] bool deleteNative)
      {
         // Changes only what a later disposal does; nothing is released here.
         m_deleteNative = deleteNative;
      }
      // @cond DEV
      protected override unsafe CBasePlanDrawingElement* GetBasePlanDrawingElement()
      {
         // Reinterprets the same address as the base element type. No conversion happens, so the
         // base view and m_native point to the same native object.
         CBasePlanDrawingElement* result = (CBasePlanDrawingElement*)m_native;
         return result;
      }
      // @endcond
   }
}
