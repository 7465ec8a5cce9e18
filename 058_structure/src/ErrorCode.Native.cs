using System.Collections;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
   public partial class ErrorCode
   {
      public unsafe ErrorCode(CErrorCode* native, bool deleteNative)
      {
         m_native = native;
         m_bdeleteUnmanaged = deleteNative;
      }

      /// <summary>
      /// What went wrong.
      /// </summary>
      public unsafe ErrorCodes Code
      {
         get { return (ErrorCodes)NativeMethods.CErrorCode_GetCode(m_native); }
      }

      /// <summary>
      /// The texts the error's message is made of (e.g. the file and the scanner naming it).
      /// </summary>
      public unsafe ArrayList Arguments
      {
         get { return new ArrayList(NativeMethods.CErrorCode_GetArguments(m_native)); }
      }
   }
}
