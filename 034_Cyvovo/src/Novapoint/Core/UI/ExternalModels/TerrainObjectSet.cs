/*
 * Holds terrain items in an observable list owned by a terrain model and exposes them through
 * IObjectSet. Only counting, indexed reads, adding, membership and the combined bounding box do
 * work; every spatial search returns null and snapping always reports no snap point.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Cyvovo.Core.Collections;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using Point2D = Cyvovo.Core.Math.Point2D;

namespace Cyvovo.Novapoint.Core.UI.ExternalModels
{
  internal class TerrainObjectSet : IObjectSet
  {
    public virtual int Count => m_Items.Count;

    /// <summary>
    /// Null when the owner passed to the constructor is not a TerrainModel.
    /// </summary>
    public virtual IModel Model => m_Owner as TerrainModel;

    private object m_Owner;

    private object Owner { get => m_Owner; }

    private readonly ObservableCollection<TerrainObjectItem> m_Items = new ObservableCollection<TerrainObjectItem>();

    public virtual BoundingBox3D BoundingBox
    {
      get
      {
        // Unions every non-null item box; the first is copied into a new instance before later
        // boxes are added. With no items or only null boxes the result is a default-constructed
        // box, never null.
        BoundingBox3D queryable = null;
        foreach (TerrainObjectItem item in m_Items)
        {
          BoundingBox3D bbox = item.BoundingBox;
          if (bbox != null)
            if (queryable != null)
              queryable = queryable + bbox;
            else
              queryable = new BoundingBox3D(bbox.MinPoint, bbox.MaxPoint);
        }
        if (queryable == null)
          queryable = new BoundingBox3D();
        return queryable;
      }
    }

    internal TerrainObjectSet(object owner)
    {
      m_Owner = owner;
    }

    public virtual IObjectBase GetItem(int index)
    {
      // Out-of-range indexes, whether negative or at Count and above, return null instead of
      // throwing.
      if (index >= Count || index < 0)
        return null;
      return m_Items[index];
    }

    public virtual void AddItem(IObjectBase objectItem)
    {
      // Null and non-terrain items are dropped silently; duplicates are not checked, so the same
      // item can be added twice.
      if (objectItem == null)
        return;
      TerrainObjectItem item = objectItem as TerrainObjectItem;
      if (item == null)
        return;
      m_Items.Add(item);
    }

    public virtual bool ContainsItem(IObjectBase objectItem)
    {
      if (objectItem == null)
        return false;
      TerrainObjectItem item = objectItem as TerrainObjectItem;
      if (item != null)
        return m_Items.Contains(item);
      return false;
    }

    public virtual IObjectBase FindNearestItem(Point2D point, double distance) => null;

    public virtual IObjectSet FindNearItems(Point2D point, double distance) => null;

    public virtual IObjectSet FindItemsInsideWindow(BoundingBox2D window) => null;

    public virtual IObjectSet FindItemsCrossingWindow(BoundingBox2D window) => null;

    public virtual ICollection<SelectedSegment> SelectSegment(Point2D startPoint, Point2D endPoint, double distance) => null;

    /// <summary>
    /// Leaves outPoint unchanged.
    /// </summary>
    public virtual bool GetSnapPoint2D(Point2D inPoint, List<SnapType> snapTypes, double maxDistance, ref Point2D outPoint)
    {
      return false;
    }
  }
}
