/*
 * Long-section render model in which the whole base line forms a single section, so there is one
 * section, no per-section matrix and no section interval. Objects are tracked in a dictionary with
 * null placeholders. Section bounds are the union of all object bounds, computed by the base
 * class's Bounds.
 */
namespace Cyvovo.Novapoint.Core.UI
{
  using Novapoint.Core.QuadriModel;
  using System;
  using System.Collections.Generic;
  using System.Runtime.InteropServices;
  using Cyvovo.Core.Math;
  using Cyvovo.Core.Model;
  using Cyvovo.Novapoint.Core.Modeler.Extrusion;
  using Cyvovo.Novapoint.Core.Modeler.Sections;

  internal partial class LongSectionRenderModel : SectionRenderModelBase
  {
    private LongSectionBaseLine m_LongSectionBaseLine;
    private readonly Dictionary<IObjectItem, ObjectSectionModel> m_SectionDataByObject;

    /// <summary>
    ///   Constructs the render model by passing in the basic parameters.
    /// </summary>
    /// <param name="longSectionBaseLine"> a LongSectionBaseLine </param>
    /// <param name="leftOffset"> Offset from base line being the left boundary of the section area </param>
    /// <param name="rightOffset">Offset from base line being the right boundary of the section area</param>
    public LongSectionRenderModel(LongSectionBaseLine longSectionBaseLine, double leftOffset, double rightOffset) :
      base(longSectionBaseLine, leftOffset, rightOffset)
    {
      m_LongSectionBaseLine = longSectionBaseLine;
      m_SectionDataByObject = new Dictionary<IObjectItem, ObjectSectionModel>();
    }

    #region ISectionModel Members

    public override void RemoveObject(IObjectItem oItem)
    {
      m_SectionDataByObject.Remove(oItem);
    }

    /// <summary>
    /// Null objects and objects already present are skipped, which leaves an existing entry
    /// untouched.
    /// </summary>
    public override void AddObject(IObjectItem oItem)
    {
      if (null == oItem || m_SectionDataByObject.ContainsKey(oItem)) {
        return;
      }

      int runtimeId = oItem.RuntimeId;
      m_SectionDataByObject[oItem] = null;
      return;
    }

        /// <summary>
        /// The whole long section counts as one section, whatever objects are present.
        /// </summary>
        public override uint NumSections() {
      return 1;
    }

    /// <summary>
    /// This always throws, so callers must not ask a long section for a matrix.
    /// </summary>
    public override Matrix3D GetSectionMatrix(uint sectionIndex)
    {
      throw new InvalidOperationException("A long section does not have a transformation matrix (because it dependes on where within the section you are)!");
    }

    /// <summary>
    /// sectionIndex is ignored: every index gets the union of all objects' bounds, or null when no
    /// object has bounds.
    /// </summary>
    public override BoundingBox3D GetSectionBounds(uint sectionIndex)
    {
      return Bounds();
    }

    /// <summary>
    /// Same result as GetSectionBounds; no transform is applied here.
    /// </summary>
    public override BoundingBox3D GetSectionTransformedBounds(uint sectionIndex)
    {
      return Bounds();
    }

    #endregion

    public override LineString2D SketchedBaseLine
    {
      get
      {
        return m_BaseLineObjectItem.SketchedBaseLine;
      }
    }

    /// <summary>
    /// This always throws, so shared code must not read SectionsInterval for a long section.
    /// </summary>
    public override double SectionsInterval
    {
      get
      {
        throw new InvalidOperationException("SectionsInterval is undefined for LongSection");
      }
    }

    /// <summary>
    /// Returns a copy of the keys, so Dirty can remove and re-add entries while looping over it.
    /// </summary>
    protected override List<IObjectItem> AllObjects
    {
      get
      {
        List<IObjectItem> allObjects = new List<IObjectItem>();
        allObjects.AddRange(m_SectionDataByObject.Keys);
        return allObjects;
      }
    }
    public partial class ObjectSectionModel: IDisposable
    {
      public double Start;
      public double Stop;
      public unsafe ILongSection* LongSection;
      public LineString2D VerticalData;

      /// <summary>
      /// Dispose() passes true, so ReleaseSection runs only when this method is called with false.
      /// </summary>
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
      {
        if (!A_0)
        {
          this.ReleaseSection();
        }
      }

      public void Dispose()
      {
        this.Dispose(true);
        GC.SuppressFinalize(this);
      }
    }
  }
}
