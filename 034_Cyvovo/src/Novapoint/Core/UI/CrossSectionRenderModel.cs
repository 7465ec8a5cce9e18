/*
 * Cross-section render model that keeps one ObjectSectionModel per drawn object, each holding that
 * object's cross sections keyed by section number. Objects enter through AddObject as null
 * placeholders. The section queries walk the objects and answer from the first one that has the
 * requested section. The section spacing is read from the CrossSectionBaseLine passed in, and the
 * nested wrapper holds a raw pointer to an unmanaged ICrossSection.
 */
using Cyvovo.Core.Exceptions;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.Modeler.Extrusion;
using Cyvovo.Novapoint.Core.Modeler.Sections;

namespace Cyvovo.Novapoint.Core.UI
{
    internal partial class CrossSectionRenderModel : SectionRenderModelBase
  {
    private CrossSectionBaseLine m_CrossSectionBaseLine;
    /// <summary>
    /// AddObject stores null values here, and the queries below dereference them, so an object's
    /// model has to be set before sections are asked for.
    /// </summary>
    private readonly Dictionary<IObjectItem, CrossSectionRenderModel.ObjectSectionModel> m_SectionDataByObject;
    private bool m_Cancel;

    /// <summary>
    /// The base constructor, which calls init, runs before these two fields are assigned.
    /// </summary>
    public CrossSectionRenderModel (CrossSectionBaseLine crossSectionBaseLine, double leftOffset, double rightOffset): base (crossSectionBaseLine, leftOffset, rightOffset)
    {
      this.m_CrossSectionBaseLine = crossSectionBaseLine;
      this.m_SectionDataByObject = new Dictionary<IObjectItem, CrossSectionRenderModel.ObjectSectionModel> ();
    }

    public override LineString2D SketchedBaseLine
    {
      get
      {
        return this.m_BaseLineObjectItem.SketchedBaseLine;
      }
    }

    public override double SectionsInterval
    {
      get
      {
        return this.m_CrossSectionBaseLine.SectionsInterval;
      }
    }

    public override void RemoveObject (IObjectItem oItem)
    {
      this.m_SectionDataByObject.Remove (oItem);
      return;
    }

    public override void AddObject (IObjectItem oItem)
    {
      // Null objects and objects already present are ignored, so adding an object twice keeps its
      // existing section model.
      if (null != oItem && !this.m_SectionDataByObject.ContainsKey (oItem))
      {
        this.m_SectionDataByObject [oItem] = null;
      }
      return;
    }

        /// <summary>
        /// Takes the count from the first object in dictionary order only, and returns 0 when there
        /// are no objects. For example, if that object has sections 0, 1 and 2, the result is 3.
        /// </summary>
        public override uint NumSections()
    {
      using (Dictionary<IObjectItem, CrossSectionRenderModel.ObjectSectionModel>.KeyCollection.Enumerator enumerator = this.m_SectionDataByObject.Keys.GetEnumerator())
      {
        if (enumerator.MoveNext ())
        {
          IObjectItem current = enumerator.Current;
          return (uint) this[current].SectionIndices.Count;
        }
      }
      return 0U;
    }

    /// <summary>
    /// Returns the matrix of the first object that has a section at sectionIndex, or null when no
    /// object does.
    /// </summary>
    public override Matrix3D GetSectionMatrix (uint sectionIndex)
    {
      CrossSectionRenderModel.ObjectSectionModel.ICrossSectionWrapper current;
      using (Dictionary<IObjectItem, CrossSectionRenderModel.ObjectSectionModel>.KeyCollection.Enumerator enumerator = this.m_SectionDataByObject.Keys.GetEnumerator ())
      {
        while (enumerator.MoveNext ())
        {
          IObjectItem item = enumerator.Current;
          current = this.m_SectionDataByObject [item].GetSectionAt (sectionIndex);
          if (null != current)
          {
            return current.GetMatrix ();
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Does the same search as GetSectionMatrix but returns that section's bounding box, or null.
    /// </summary>
    public override BoundingBox3D GetSectionBounds (uint sectionIndex)
    {
      CrossSectionRenderModel.ObjectSectionModel.ICrossSectionWrapper current;
      using (Dictionary<IObjectItem, CrossSectionRenderModel.ObjectSectionModel>.KeyCollection.Enumerator enumerator = this.m_SectionDataByObject.Keys.GetEnumerator ())
      {
        while (enumerator.MoveNext ())
        {
          IObjectItem item = enumerator.Current;
          current = this.m_SectionDataByObject [item].GetSectionAt (sectionIndex);
          if (null != current)
          {
            return current.GetBoundingBox ();
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Returns a copy of the keys, so callers such as Dirty can remove and re-add objects while
    /// looping over the result.
    /// </summary>
    protected override List<IObjectItem> AllObjects
    {
      get
      {
        List<IObjectItem> list = new List<IObjectItem> ();
        list.AddRange (this.m_SectionDataByObject.Keys);
        return list;
      }
    }


    public partial class ObjectSectionModel : IDisposable
    {
      protected virtual void Dispose ([MarshalAs (UnmanagedType.U1)] bool A_0)
      {
      }

      public void Dispose ()
      {
        this.Dispose (true);
        GC.SuppressFinalize (this);
        return;
      }

      public double Start;
      public double Stop;

      /// <summary>
      /// Builds a new list on each call, in dictionary key order, so changing the list does not
      /// change the model.
      /// </summary>
      public List<uint> SectionIndices
      {
        get
        {
          return new List<uint> (this.SectionsBySectionNumber.Keys);
        }
      }

      public readonly Dictionary<uint, CrossSectionRenderModel.ObjectSectionModel.ICrossSectionWrapper> SectionsBySectionNumber = new Dictionary<uint, CrossSectionRenderModel.ObjectSectionModel.ICrossSectionWrapper> ();

      public LineString2D VerticalData;

      /// <summary>
      /// Returns null for a missing index instead of throwing KeyNotFoundException.
      /// </summary>
      public CrossSectionRenderModel.ObjectSectionModel.ICrossSectionWrapper GetSectionAt (uint sectionIndex)
      {
        if (!this.SectionsBySectionNumber.ContainsKey (sectionIndex))
        {
          return null;
        }
        return this.SectionsBySectionNumber [sectionIndex];
      }

      public partial class ICrossSectionWrapper : IDisposable
      {
        /// <summary>
        /// The public Dispose passes true, so ReleaseSection runs only when this method is called
        /// with false.
        /// </summary>
        protected virtual void Dispose ([MarshalAs (UnmanagedType.U1)] bool A_0)
        {
          if (!A_0)
          {
            this.ReleaseSection ();
          }
          return;
        }

        public void Dispose ()
        {
          this.Dispose (true);
          GC.SuppressFinalize (this);
          return;
        }

        private unsafe ICrossSection* m_Section;

        /// <summary>
        /// Returns the same pointer as GetSectionPointer.
        /// </summary>
        [SpecialName]
        public unsafe ICrossSection* op_MemberSelection ()
        {
          return this.m_Section;
        }

        public unsafe ICrossSection* GetSectionPointer ()
        {
          return this.m_Section;
        }
      }
    }
  }
}
