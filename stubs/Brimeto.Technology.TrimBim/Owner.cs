// Stand-in for Brimeto TrimBim: Owner (Brimeto.Technology.TrimBim), written from what our callers use.

namespace Brimeto.Technology.TrimBim
{
    /// <summary>
    /// Who made the model: person, organization and application.
    /// </summary>
    public class Owner
    {
        public Owner(string personId, string familyName, string givenName, string personOrganizationId, string personOrganizationName,
            string organizationId, string organizationName, string applicationDeveloperId, string applicationDeveloperName,
            string version, string applicationFullName, string applicationIdentifier)
        {
            Fields = new[] { personId, familyName, givenName, personOrganizationId, personOrganizationName, organizationId, organizationName,
                applicationDeveloperId, applicationDeveloperName, version, applicationFullName, applicationIdentifier };
        }

        /// <summary>
        /// The twelve values in the order given.
        /// </summary>
        public string[] Fields { get; private set; }
    }
}
