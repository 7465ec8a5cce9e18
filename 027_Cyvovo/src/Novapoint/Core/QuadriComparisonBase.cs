/*
 * Root of the comparison hierarchy: each subclass reports its kind and defines typed equality,
 * while the object overload sends any other value to that typed check.
 */
using nvdb;
using System;
using System.Runtime.InteropServices;

namespace Cyvovo.Novapoint.Core
{
  public abstract class QuadriComparisonBase : IEquatable<QuadriComparisonBase>
  {

    public abstract QuadriComparisonType GetQuadriComparisonType();
    [return: MarshalAs(UnmanagedType.U1)]
    public abstract bool Equals(QuadriComparisonBase other);

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(Object other)
    {
      QuadriComparisonBase o = other as QuadriComparisonBase;
      if (o == null)
      {
        return false;
      }
      return this.Equals(o);
    }
  }

}
