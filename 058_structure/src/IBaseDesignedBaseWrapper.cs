namespace structure
{
    /// <summary>
    /// A designed base of a reference line: the tunnel floor as designed over a chainage range.
    /// </summary>
    public interface IBaseDesignedBaseWrapper
    {
    }
}
