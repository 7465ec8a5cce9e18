/*
 * Wraps a native code list behind a managed object and exposes a fixed set of standard code lists
 * as static properties. Each property getter passes one member of CBaseCodeList.StandardCodeList
 * to GetStandardCodeList and returns what it gets, so reading a property twice makes two calls and
 * nothing is cached here. The wrapper holds one native pointer, which only the private constructor
 * sets and WDispose clears. WDispose is the single release path, reached directly or from Dispose
 * through ReleaseResources. GetNameForCode forwards to an overload that takes a second flag.
 */
using System;
using System.Runtime.InteropServices;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
   /** \brief Wrapper class to encapsulate CBaseCodeList
    **/
   public partial class BaseCodeList : IDisposable
   {
      /// <summary>
      /// Set once by the private constructor. WDispose sets it back to null after release, so every
      /// later WDispose skips the release.
      /// </summary>
      private unsafe CBaseCodeList* m_native;

      /// <summary>
      /// Like every property below, a read calls GetStandardCodeList anew and nothing here keeps
      /// the result. A caller that needs the same list several times should hold on to one returned
      /// object.
      /// </summary>
      public static BaseCodeList BoltType
      {
            get
            {
                BaseCodeList cl = BaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.BOLT_TYPE);
                return cl;
            }
      }
      public static BaseCodeList CorrosionProtectionType
      {
            get
            {
                BaseCodeList cl = BaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.CORROSION_PROTECTION_TYPE);
                return cl;
            }
      }
      public static BaseCodeList ProfileSectorBoundary
      {
            get
            {
                BaseCodeList cl = BaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.PROFILE_SECTOR_BOUNDARY_CODE_LIST);
                return cl;
            }
      }
      /// <summary>
      /// Passes INV_PROFILE_SECTOR_BOUNDARY_CODE_LIST, a different member from the one
      /// ProfileSectorBoundary passes, so the two properties ask for different lists.
      /// </summary>
      public static BaseCodeList InverseProfileSectorBoundary
      {
            get
            {
                BaseCodeList cl = BaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.INV_PROFILE_SECTOR_BOUNDARY_CODE_LIST);
                return cl;
            }
      }
      public static BaseCodeList ConstructionLocation
      {
            get
            {
                BaseCodeList cl = BaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.CONSTRUCTION_LOCATION);
                return cl;
            }
      }

      /// <summary>
      /// From here on the properties follow the same pattern with a different StandardCodeList
      /// member each. The member is the property name in upper case with underscores between words,
      /// except RockBurst, which passes ROCKBURST without an underscore.
      /// </summary>
      public static BaseCodeList ConcreteGrade
      {
         get
         {
            BaseCodeList cl = BaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.CONCRETE_GRADE);
            return cl;
         }
      }
      public static BaseCodeList DurabilityClass
      {
         get
         {
            BaseCodeList cl = BaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.DURABILITY_CLASS);
            return cl;
         }
      }
      public static BaseCodeList EnergyAbsorptionClass
      {
         get
         {
            BaseCodeList cl = BaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.ENERGY_ABSORPTION_CLASS);
            return cl;
         }
      }
      public static BaseCodeList AdditiveCompoundType
      {
         get
         {
            BaseCodeList cl = BaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.ADDITIVE_COMPOUND_TYPE);
            return cl;
         }
      }
      public static BaseCodeList FiberReinforcementType
      {
         get
         {
            BaseCodeList cl = BaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.FIBER_REINFORCEMENT_TYPE);
            return cl;
         }
      }
      public static BaseCodeList RockSupportMaterialType
      {
         get
         {
            BaseCodeList cl = BaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.ROCK_SUPPORT_MATERIAL_TYPE);
            return cl;
         }
      }
      public static BaseCodeList ReinforcementSteelQuality
      {
         get
         {
            BaseCodeList cl = BaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.REINFORCEMENT_STEEL_QUALITY);
            return cl;
         }
      }
      public static BaseCodeList SteelStrapType
      {
         get
         {
            BaseCodeList cl = BaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.STEEL_STRAP_TYPE);
            return cl;
         }
      }
      public static BaseCodeList ExposureClass
      {
         get
         {
            BaseCodeList cl = BaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.EXPOSURE_CLASS);
            return cl;
         }
      }
      public static BaseCodeList SupervisionClass
      {
         get
         {
            BaseCodeList cl = BaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.SUPERVISION_CLASS);
            return cl;
         }
      }
      public static BaseCodeList DrainageClothType
      {
         get
         {
            BaseCodeList cl = BaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.DRAINAGE_CLOTH_TYPE);
            return cl;
         }
      }
      public static BaseCodeList BoltPlateType
      {
         get
         {
            BaseCodeList cl = BaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.BOLT_PLATE_TYPE);
            return cl;
         }
      }
      public static BaseCodeList DrillingDirection
      {
         get
         {
            BaseCodeList cl = BaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.DRILLING_DIRECTION);
            return cl;
         }
      }
      public static BaseCodeList MaterialType
      {
         get
         {
            BaseCodeList cl = BaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.MATERIAL_TYPE);
            return cl;
         }
      }
      public static BaseCodeList MaterialColor
      {
         get
         {
            BaseCodeList cl = BaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.MATERIAL_COLOR);
            return cl;
         }
      }
      public static BaseCodeList MaterialStructure
      {
         get
         {
            BaseCodeList cl = BaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.MATERIAL_STRUCTURE);
            return cl;
         }
      }
      public static BaseCodeList MaterialTexture
      {
         get
         {
            BaseCodeList cl = BaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.MATERIAL_TEXTURE);
            return cl;
         }
      }
      public static BaseCodeList MaterialGrainSize
      {
         get
         {
            BaseCodeList cl = BaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.MATERIAL_GRAIN_SIZE);
            return cl;
         }
      }
      public static BaseCodeList MaterialStrength
      {
         get
         {
            BaseCodeList cl = BaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.MATERIAL_STRENGTH);
            return cl;
         }
      }
      public static BaseCodeList RockWeatheringDegree
      {
         get
         {
            BaseCodeList cl = BaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.ROCK_WEATHERING_DEGREE);
            return cl;
         }
      }
      public static BaseCodeList RockBurst
      {
         get
         {
            BaseCodeList cl = BaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.ROCKBURST);
            return cl;
         }
      }
      public static BaseCodeList ZoneType
      {
         get
         {
            BaseCodeList cl = BaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.ZONE_TYPE);
            return cl;
         }
      }
      public static BaseCodeList InjectionType
      {
            get
            {
                BaseCodeList cl = BaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.INJECTION_TYPE);
                return cl;
            }
      }
      public static BaseCodeList LeakageDescription
      {
            get
            {
                BaseCodeList cl = BaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.LEAKAGE_DESCRIPTION);
                return cl;
            }
      }
      public static BaseCodeList WaterFrostType
      {
            get
            {
                BaseCodeList cl = BaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.WATER_FROST_TYPE);
                return cl;
            }
      }
      /// <summary>
      /// Read the same way as the material and rock lists above, and it returns a code list like
      /// they do.
      /// </summary>
      public static BaseCodeList BackgroundImage
      {
            get
            {
                BaseCodeList cl = BaseCodeList.GetStandardCodeList(CBaseCodeList.StandardCodeList.BACKGROUND_IMAGE);
                return cl;
            }
      }

      /// <summary>
      /// Runs the release path once, then tells the garbage collector not to finalize this object,
      /// because the native pointer has already gone to the release call.
      /// </summary>
      public void Dispose(){
            this.Dispose(true);
            GC.SuppressFinalize(this);
      }
      /// <summary>
      /// Only an explicit Dispose call passes true here. With false nothing is released and the
      /// native pointer stays set.
      /// </summary>
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
            if (disposing)
            {
                this.ReleaseResources();
            }
      }
      /// <summary>
      /// The one step between Dispose and WDispose. Dispose(true) is its only caller here.
      /// </summary>
      private void ReleaseResources()
      {
         this.WDispose();
      }
      /// <summary>
      /// Public so a caller can release the native list without going through Dispose. The pointer
      /// is copied to a local and passed to Module1.ggh with the flag 1u, then the field is set to
      /// null. Calling it twice, or calling Dispose after it, therefore releases nothing the second
      /// time.
      /// </summary>
      public unsafe void WDispose()
      {
         if (this.m_native != null)
         {
            CBaseCodeList* ptr = this.m_native;
            if (ptr != null)
            {
               Module1.ggh(ptr, 1u);
            }
            this.m_native = null;
         }
      }
      /// <summary>
      /// Calls the two-argument overload with false as the second argument. Use that overload
      /// directly for the other setting.
      /// </summary>
      public string GetNameForCode(int code)
      {
         string text = this.GetNameForCode(code, false);
         return text;
      }
      /// <summary>
      /// Private, so instances come only from members of this class such as GetStandardCodeList.
      /// There is no ownership flag, so WDispose releases whatever pointer is passed here.
      /// </summary>
      private unsafe BaseCodeList(CBaseCodeList* native)
      {
         this.m_native = native;
      }
   }
}
