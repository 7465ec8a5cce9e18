/*
 * Converts rock support bolt groups to and from editable grid rows. BoltEntry copies a
 * RockSupportBoltGroup's values into plain fields and can write them back into a group. The entry
 * makers read groups from a RefLine into entries. For saving and validating, they turn entries
 * back into groups. The at-face and behind-face makers differ only in which RefLine list they read
 * and which fixed values they stamp on the groups they save.
 */
using System;
using System.Collections.Generic;
using structure;

namespace PriveLiaClassLibrary.RockSupport
{
  /// <summary>
  /// A Marshal By Value wrapper for a RockSupportBoltGroup
  /// </summary>
  internal class BoltEntry : GridEntry
  {
    /// <summary>
    /// A blank row: every field keeps the default declared at the end of the class, and with no
    /// presentation style set, PresentationStyle reports ORIGINAL.
    /// </summary>
    public BoltEntry()
    {
    }
    public override TextPosition DefaultTextPosition
    {
      get
      {
        return TextPosition.Middle;
      }
    }
    /// <summary>
    /// Reads the group's date and time twice: m_Date keeps only the calendar day and m_Time keeps
    /// the full value. InitializeModelObject later joins the day from m_Date with the hour, minute
    /// and second from m_Time. The group's presentation style is marked as set so it survives a
    /// round trip.
    /// </summary>
    public BoltEntry(RockSupportBoltGroup bg)
      : base(bg)
    {
      m_BlastNumber = bg.GetBlastNumber();
      m_Date = bg.GetDateTime().Date;
      m_FromChainage = bg.GetFromChainage();
      m_LeftSectorBoundary = bg.GetLeftSectorBoundary();
      m_NumberOfBolts = bg.GetNumberOfBolts();
      m_RightSectorBoundary = bg.GetRightSectorBoundary();
      m_Time = bg.GetDateTime();
      m_ToChainage = bg.GetToChainage();

      // Technical specifications
      BoltTechnicalSpecification spec = bg.GetTechnicalSpecification();
      m_BoltDiameter = spec.GetDiameter();
      m_BoltLength = spec.GetLength();
      m_BoltType = spec.GetBoltType();
      m_CorrosionProtection = spec.GetCorrosionProtection();
      m_Plate = spec.GetPlate();

      m_PresentationStyle = bg.GetPresentationStyle();
      m_HasPresentationStyle = true;
    }

    /// <summary>
    /// Copies only the day, so a row created from a template starts on that day while every other
    /// field keeps its blank default.
    /// </summary>
    public void InitializeWithValuesFrom(BoltEntry template)
    {
      m_Date = template.m_Date;
    }

    /// <summary>
    /// processCodeName is not used; the bolt type, length and diameter are always taken from the
    /// template. The cast throws if the template is not a BoltEntry.
    /// </summary>
    public override void CopyProcessData(string processCodeName, GridEntry template)
    {
      BoltEntry bolt = (BoltEntry)template;
      m_BoltType = bolt.BoltType;
      m_BoltLength = bolt.BoltLength;
      m_BoltDiameter = bolt.BoltDiameter;
    }

    /// <summary>
    /// Builds a new group and fills it through InitializeModelObject, so both paths write the same
    /// fields.
    /// </summary>
    public RockSupportBoltGroup MakeModelObject()
    {
      RockSupportBoltGroup bg = new RockSupportBoltGroup();
      InitializeModelObject(bg);
      return bg;
    }

    public void InitializeModelObject(RockSupportBoltGroup bg)
    {
      // The base fields are written first, then the bolt-specific ones.
      base.InitializeModelObject(bg);
      bg.SetFromChainage(m_FromChainage);
      bg.SetToChainage(m_ToChainage);

      bg.SetBlastNumber(m_BlastNumber);

      bg.SetLeftSectorBoundary(m_LeftSectorBoundary);
      bg.SetRightSectorBoundary(m_RightSectorBoundary);

      // Sub-second parts of m_Time are dropped. If Time was never set, m_Time is DateTime.MinValue
      // and the group gets midnight of m_Date.
      bg.SetDateTime(new DateTime(m_Date.Year, m_Date.Month, m_Date.Day, m_Time.Hour, m_Time.Minute, m_Time.Second));

      bg.SetNumberOfBolts(m_NumberOfBolts);

      // Goes through the property rather than the field, so an entry whose style was never set
      // writes ORIGINAL.
      bg.SetPresentationStyle(PresentationStyle);

      // Technical specifications
      BoltTechnicalSpecification spec = bg.GetTechnicalSpecification();
      spec.SetDiameter(m_BoltDiameter);
      spec.SetLength(m_BoltLength);
      spec.SetBoltType(m_BoltType);
      spec.SetCorrosionProtection(m_CorrosionProtection);
      spec.SetPlate(m_Plate);

    }

    #region properties
    public double FromChainage
    {
      get { return m_FromChainage; }
      set { m_FromChainage = value; }
    }

    public double ToChainage
    {
      get { return m_ToChainage; }
      set { m_ToChainage = value; }
    }

    public System.DateTime Date
    {
      get { return m_Date; }
      set { m_Date = value; }
    }

    public System.DateTime Time
    {
      get { return m_Time; }
      set { m_Time = value; }
    }

    public int BlastNumber
    {
      get { return m_BlastNumber; }
      set { m_BlastNumber = value; }
    }

    public int LeftSectorBoundary
    {
      get { return m_LeftSectorBoundary; }
      set { m_LeftSectorBoundary = value; }
    }

    public int RightSectorBoundary
    {
      get { return m_RightSectorBoundary; }
      set { m_RightSectorBoundary = value; }
    }

    public int NumberOfBolts
    {
      get { return m_NumberOfBolts; }
      set { m_NumberOfBolts = value; }
    }

    public int BoltType
    {
      get { return m_BoltType; }
      set { m_BoltType = value; }
    }

    public double BoltLength
    {
      get { return m_BoltLength; }
      set { m_BoltLength = value; }
    }

    public double BoltDiameter
    {
      get { return m_BoltDiameter; }
      set { m_BoltDiameter = value; }
    }

    public int CorrosionProtection
    {
      get { return m_CorrosionProtection; }
      set { m_CorrosionProtection = value; }
    }
    public int Plate
    {
      get { return m_Plate; }
      set { m_Plate = value; }
    }

    /// <summary>
    /// Reports ORIGINAL until a style has been set, either by the group constructor or by this
    /// setter.
    /// </summary>
    public RockSupportBoltPresentationStyle PresentationStyle
    {
      get
      {
        if (!m_HasPresentationStyle)
          return RockSupportBoltPresentationStyle.ROCKSUPPORTBOLTPRESENTATIONSTYLE_ORIGINAL;
        else
          return m_PresentationStyle;
      }
      set
      {
        m_HasPresentationStyle = true;
        m_PresentationStyle = value;
      }
    }

    #endregion

    /// <summary>
    /// Values not read from a group start at the shared undefined sentinels. Sector boundaries,
    /// bolt type, corrosion protection and plate start at 0.
    /// </summary>
    private double m_FromChainage = BaseSupportWrapper.UndefinedDoubleValue;
    private double m_ToChainage = BaseSupportWrapper.UndefinedDoubleValue;
    private DateTime m_Date = DateTime.MinValue;
    private DateTime m_Time = DateTime.MinValue;
    private int m_BlastNumber = BaseSupportWrapper.UndefinedIntValue;
    private int m_LeftSectorBoundary;
    private int m_RightSectorBoundary;
    private int m_NumberOfBolts = BaseSupportWrapper.UndefinedIntValue;
    private int m_BoltType;
    private double m_BoltLength = BaseSupportWrapper.UndefinedDoubleValue;
    private double m_BoltDiameter = BaseSupportWrapper.UndefinedDoubleValue;
    private int m_CorrosionProtection;
    private int m_Plate;
    private bool m_HasPresentationStyle;
    private RockSupportBoltPresentationStyle m_PresentationStyle;
  }

  /// <summary>
  /// A base class for bolt group entry makers
  /// </summary>
  internal abstract class BoltEntryMaker : GridEntryMaker
  {
    public override GridEntry MakeEntry()
    {
      return new BoltEntry();
    }

    /// <summary>
    /// The template must be a BoltEntry; only its date is carried over.
    /// </summary>
    public override GridEntry MakeEntry(GridEntry template)
    {
      BoltEntry entry = new BoltEntry();
      entry.InitializeWithValuesFrom((BoltEntry)template);
      return entry;
    }

    protected virtual GridEntry FromModelObject(RockSupportBoltGroup bg)
    {
      return new BoltEntry(bg);
    }

    protected virtual RockSupportBoltGroup ToModelObject(BoltEntry entry)
    {
      return entry.MakeModelObject();
    }

    /// <summary>
    /// Converts entries in list order and points each entry's BaseWrapper at the group made from
    /// it. The conversion uses the virtual ToModelObject, so each subclass's stamped values are
    /// applied.
    /// </summary>
    protected List<RockSupportBoltGroup> ToModelObjects(List<GridEntry> entries)
    {
      List<RockSupportBoltGroup> bgs = new List<RockSupportBoltGroup>();
      foreach (GridEntry et in entries)
      {
        RockSupportBoltGroup bg = ToModelObject((BoltEntry)et);
        bgs.Add(bg);
        et.BaseWrapper = bg;
      }
      return bgs;
    }

    /// <summary>
    /// Adds every converted group to the RefLine before the whole list is passed to
    /// DisposeElements.
    /// </summary>
    public override void SaveEntries(RefLine refLine, List<GridEntry> entries)
    {
      List<RockSupportBoltGroup> bgs = ToModelObjects(entries);
      foreach (RockSupportBoltGroup bg in bgs)
      {
        refLine.AddRockSupportBoltGroup(bg);
      }
      DisposeElements(bgs);
    }

    /// <summary>
    /// Builds groups with MakeModelObject directly, so the subclass overrides of ToModelObject are
    /// not applied here. Validator results are mapped back to rows by each group's object id. A
    /// repeated id makes Dictionary.Add throw. The return value is the count reported by
    /// ApplyValidationErrors.
    /// </summary>
    public override int ValidateEntries(RefLine refLine, List<GridEntry> entries)
    {
      Dictionary<long, GridEntry> idMapping = new Dictionary<long, GridEntry>();
      List<RockSupportBoltGroup> bgs = new List<RockSupportBoltGroup>();
      foreach (GridEntry ge in entries)
      {
        ge.ClearErrorMessages();

        RockSupportBoltGroup bg = ((BoltEntry)ge).MakeModelObject();
        bgs.Add(bg);
        idMapping.Add(bg.GetObjectId(), ge);
      }

      int numberOfErrors = ApplyValidationErrors(idMapping, RockSupportValidator.ValidateRockSupportBoltGroups(refLine, bgs));
      DisposeElements(bgs);
      return numberOfErrors;
    }
  }

  /// <summary>
  /// A MBV-wrapper around RockSupportWrapper that is specialized in at face bolt groups
  /// </summary>
  internal class BoltsAtFaceEntryMaker : BoltEntryMaker
  {
    /// <summary>
    /// One entry per at-face group, in the order the RefLine returns them.
    /// </summary>
    public override List<GridEntry> ReadEntries(RefLine refLine)
    {
      List<GridEntry> entries = new List<GridEntry>();

      foreach (RockSupportBoltGroup bg in refLine.GetRockSupportBoltAtFaceGroups()) entries.Add(new BoltEntry(bg));

      return entries;
    }

    /// <summary>
    /// After the shared conversion, fixes angle and circumference spacing to undefined, direction
    /// to circumference, and location to at face.
    /// </summary>
    protected override RockSupportBoltGroup ToModelObject(BoltEntry entry)
    {
      RockSupportBoltGroup bg = base.ToModelObject(entry);
      bg.SetAngle(BaseSupportWrapper.UndefinedDoubleValue);
      bg.SetCenterDistanceCircumference(BaseSupportWrapper.UndefinedDoubleValue);
      bg.SetDirectionCode(BoltDirection.BOLTDIRECTION_CIRCUMFERENCE);
      bg.SetConstructionLocation(ConstructionLocation.CONSTRUCTIONLOCATION_AT_FACE);
      return bg;
    }
  }

  /// <summary>
  /// A MBV-wrapper around RockSupportWrapper that is specialized in behind face bolt groups
  /// </summary>
  internal class BoltsBehindFaceEntryMaker : BoltEntryMaker
  {
    /// <summary>
    /// One entry per behind-face group, in the order the RefLine returns them.
    /// </summary>
    public override List<GridEntry> ReadEntries(RefLine refLine)
    {
      List<GridEntry> entries = new List<GridEntry>();

      foreach (RockSupportBoltGroup bg in refLine.GetRockSupportBoltBehindFaceGroups()) entries.Add(new BoltEntry(bg));

      return entries;
    }

    /// <summary>
    /// Like the at-face version, but the blast number is also reset to undefined, so a blast number
    /// typed into a behind-face row is not saved.
    /// </summary>
    protected override RockSupportBoltGroup ToModelObject(BoltEntry entry)
    {
      RockSupportBoltGroup bg = base.ToModelObject(entry);
      bg.SetAngle(BaseSupportWrapper.UndefinedDoubleValue);
      bg.SetBlastNumber(BaseSupportWrapper.UndefinedIntValue);
      bg.SetCenterDistanceCircumference(BaseSupportWrapper.UndefinedDoubleValue);
      bg.SetDirectionCode(BoltDirection.BOLTDIRECTION_CIRCUMFERENCE);
      bg.SetConstructionLocation(ConstructionLocation.CONSTRUCTIONLOCATION_BEHIND_FACE);
      return bg;
    }
  }
}
