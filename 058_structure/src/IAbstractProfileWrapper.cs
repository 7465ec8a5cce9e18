namespace structure
{
    /// <summary>
    /// A tunnel profile of any role (inner tunnel profile, perimeter, library profile): its name
    /// and its shape's type, whose parameters another profile of the type can take
    /// (CopyParameters).
    /// </summary>
    public interface IAbstractProfileWrapper
    {
        string Name { get; set; }
        ProfileTypeDefs.ProfileTypes_e ProfileType { get; set; }
    }
}
