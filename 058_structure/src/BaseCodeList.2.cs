using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
   /// <summary>
   /// The lookups of BaseCodeList: a standard list by its kind, a name by its code and a code by its
   /// name.
   /// </summary>
   public partial class BaseCodeList
   {
      /// <summary>
      /// A new wrapper that owns a fresh native copy of the standard list.
      /// </summary>
      private static unsafe BaseCodeList GetStandardCodeList(CBaseCodeList.StandardCodeList list)
      {
         return new BaseCodeList(CBaseCodeList.GetStandardCodeList(list));
      }

      /// <summary>
      /// The name of a code, "" for code 0 or a code not in the list. With withCode the code is put
      /// in front of the name.
      /// </summary>
      public unsafe string GetNameForCode(int code, bool withCode)
      {
         return CBaseCodeList.GetNameForCode(this.m_native, code, withCode);
      }

      /// <summary>
      /// The code of a name; -1 when the list holds no such name.
      /// </summary>
      public unsafe int GetCodeForName(string name)
      {
         return CBaseCodeList.GetCodeForName(this.m_native, name);
      }

      /// <summary>
      /// Every name in code order, the empty entry of code 0 first.
      /// </summary>
      public unsafe string[] GetAllNames()
      {
         return CBaseCodeList.GetAllNames(this.m_native);
      }
   }
}
