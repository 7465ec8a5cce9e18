/*
 * Names information fields. No values are given, so they run from 0 for LastAccessedFile to 22 for
 * ServiceGUID in declaration order.
 */
namespace PhdlClient
{
    public enum EnumPhdlInfoField
    {
        LastAccessedFile,
        Features,
        Trigger,
        ServiceRelease,
        LicenseSerialNumber,
        LicensedTo,
        LicenseExpiryDate,
        EventType,
        Unsupported,
        ValidLicenseInfo,
        PiracyLicenseInfo,
        PiracyAuthorID,
        Custom1,
        Custom2,
        Custom3,
        Custom4,
        Custom5,
        ApplicationInstallDate,
        LicenseType,
        CurrentConnectionSessions,
        MaxCurrentConnectionSessions,
        Heartbeat,
        ServiceGUID
    }
}
