namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// How a feature relates to the feature its association attribute points at (its parent in that association), as
    /// the feature catalogue declares it for the association's attribute type; an association that declares none is a
    /// plain reference. The kinds carry the names the program's parts give them.
    /// </summary>
    public enum QuadriAffiliationType
    {
        Reference,
        Owner,
        OwnerOptionalToCreateIfMissing,
        Implicit,
        Composition,
        HIERARCHICAL,
        Child,
        Datasource,
        QuadriAffiliationTypeTopology,
        QuadriAffiliationTypeDrainConnection,
        QuadriAffiliationTypeQueryDependency,
        QuadriAffiliationTypeFilterCreation,
        QuadriAffiliationTypeSameGeometry
    }
}
