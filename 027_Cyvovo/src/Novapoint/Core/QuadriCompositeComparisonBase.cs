/*
 * Groups child comparisons under one attribute type id, as a base for the list and struct
 * attribute comparisons. The list is held by reference and handed out live by GetComparisons, so
 * adding, removing or clearing through this object or through the returned list changes the same
 * data. Equality requires the same id and pairwise-equal children.
 */
using nvdb;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Cyvovo.Novapoint.Core
{
  public abstract partial class QuadriCompositeComparisonBase : QuadriComparisonBase, IEquatable<QuadriCompositeComparisonBase>
  {
    private static log4net.ILog m_Log = log4net.LogManager.GetLogger(typeof(QuadriCompositeComparisonBase));

    private int m_attributeTypeId;
    private List<QuadriComparisonBase> m_comparisons = null;

    /// <summary>
    /// Keeps the caller's list itself, not a copy, so later changes the caller makes to that list
    /// show up here.
    /// </summary>
    public QuadriCompositeComparisonBase(int attributeTypeId, List<QuadriComparisonBase> comparisons)
    {
      this.AttributeTypeId = attributeTypeId;
      m_comparisons = comparisons;
    }

    public QuadriCompositeComparisonBase(int attributeTypeId)
    {
      this.AttributeTypeId = attributeTypeId;
      m_comparisons = new List<QuadriComparisonBase>(); 
    }

    public int AttributeTypeId
    {
      get
      {
        return m_attributeTypeId;
      }
      set
      {
        m_attributeTypeId = value;
      }
    }

    public void AddComparison(QuadriComparisonBase comparison)
    {
      m_comparisons.Add(comparison);
    }

    public void RemoveComparison(QuadriComparisonBase comparison)
    {
      m_comparisons.Remove(comparison);
    }

    public List<QuadriComparisonBase> GetComparisons()
    {
      return m_comparisons;
    }

    public void ClearComparisions()
    {
      // clear the list
      m_comparisons.Clear();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool Equals(QuadriCompositeComparisonBase other)
    {
      if (!this.AttributeTypeId.Equals(other.AttributeTypeId))
      {
        return false;
      }
      // Children are compared by position, so the same comparisons in a different order make the
      // two objects unequal.
      if (this.GetComparisons().Count != other.GetComparisons().Count)
      {
        return false;
      }

      if (this.GetComparisons().Count > 0)
      {
        for (int i = 0; i < this.GetComparisons().Count; i++)
        {
          QuadriComparisonBase c1 = this.GetComparisons()[i];
          QuadriComparisonBase c2 = other.GetComparisons()[i];
          // This calls the child's own override, so nested composites are compared recursively.
          if (!c1.Equals(c2))
          {
            return false;
          }
        }
      }
      return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(QuadriComparisonBase other)
    {
      // An argument that is not a composite is unequal rather than an error.
      QuadriCompositeComparisonBase o = other as QuadriCompositeComparisonBase;
      if (o == null)
      {
        return false;
      }
      return this.Equals(o);
    }
  }

}
