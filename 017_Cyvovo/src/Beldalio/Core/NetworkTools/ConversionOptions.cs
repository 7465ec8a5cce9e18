namespace Cyvovo.Novapoint.Core.NetworkTools
{
  /// <summary>
  /// Plain settings holder with no range checks: chord heights are stored as given, including zero
  /// or negative values.
  /// </summary>
  public class ConversionOptions
  {
    /// <summary>
    /// ConversionOptions constructor
    /// </summary>
    public ConversionOptions()
    {
      // The constructor and Reset share one set of defaults, so a new instance always matches a
      // reset one.
      Reset();
    }

    /// <summary>
    /// Vertical Chord Height
    /// </summary>
    private double m_VerticalChordHeight;

    /// <summary>
    /// Horizontal Chord Height
    /// </summary>
    private double m_HorizontalChordHeight;

    /// <summary>
    /// True if elevation coordinates should be included
    /// </summary>
    private bool m_IncludeElevation;

    private bool m_AlwaysIncludeCurvePointsVerticalHeight;

    private bool m_AlwaysIncludeCurvePointsHorizontalHeight;

    /// <summary>
    /// Reset the ConversionOptions to default
    /// </summary>
    public void Reset()
    {
      // Defaults are vertical 0.1 and horizontal 0.01, with elevation and both curve-point flags
      // on.
      m_VerticalChordHeight = 0.1;
      m_HorizontalChordHeight = 0.01;
      m_IncludeElevation = true;
      m_AlwaysIncludeCurvePointsVerticalHeight = true;
      m_AlwaysIncludeCurvePointsHorizontalHeight = true;
    }

    /// <summary>
    /// Assign to other ConversionOptions.
    /// </summary>
    /// <param name="other">a ConversionOptions instance.</param>
    public void Assign(ConversionOptions other)
    {
      // Copies every field from other, which must not be null because its fields are read
      // directly. A new field needs adding here and in Reset.
      m_IncludeElevation = other.m_IncludeElevation;
      m_VerticalChordHeight = other.m_VerticalChordHeight;
      m_HorizontalChordHeight = other.m_HorizontalChordHeight;
      m_AlwaysIncludeCurvePointsVerticalHeight = other.m_AlwaysIncludeCurvePointsVerticalHeight;
      m_AlwaysIncludeCurvePointsHorizontalHeight = other.m_AlwaysIncludeCurvePointsHorizontalHeight;
    }

    /// <summary>
    /// Get/Set Vertical Chord Height
    /// </summary>
    public double VerticalChordHeight
    {
      get { return m_VerticalChordHeight; }
      set { m_VerticalChordHeight = value; }
    }

    /// <summary>
    /// Get/Set Horizontal Chord Height
    /// </summary>
    public double HorizontalChordHeight
    {
      get { return m_HorizontalChordHeight; }
      set { m_HorizontalChordHeight = value; }
    }

    /// <summary>
    /// Get/Set the IncludeElevation parameter
    /// </summary>
    public bool IncludeElevation
    {
      get { return m_IncludeElevation; }
      set { m_IncludeElevation = value; }
    }

    /// <summary>
    /// Get/Set if AlwaysIncludeCurvePointsVerticalHeight is true or not
    /// </summary>
    public bool AlwaysIncludeCurvePointsVerticalHeight
    {
      get { return m_AlwaysIncludeCurvePointsVerticalHeight; }
      set { m_AlwaysIncludeCurvePointsVerticalHeight = value; }
    }

    /// <summary>
    /// Get/Set if AlwaysIncludeCurvePointsHorizontalHeight is true or not
    /// </summary>
    public bool AlwaysIncludeCurvePointsHorizontalHeight
    {
      get { return m_AlwaysIncludeCurvePointsHorizontalHeight; }
      set { m_AlwaysIncludeCurvePointsHorizontalHeight = value; }
    }
  }
}
