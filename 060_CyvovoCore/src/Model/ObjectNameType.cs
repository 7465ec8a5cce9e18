namespace Cyvovo.Core.Model
{
  /// <summary>
  /// NormalName is zero, so it is used when no name type is set.
  /// </summary>
  public enum ObjectNameType
  {
    NormalName,
    ShortName    
  }

	/// <summary>
	/// Delegate for retrieval of Name and Path for an object. Typically used
	/// for Util.RPMID items.
	/// </summary>
	/// <param name="obj">The object to get the names from.</param>
    /// <param name="nameType">The type of name to use.</param>
    public delegate string ObjectNameProviderDelegate (object obj, ObjectNameType nameType);
}
