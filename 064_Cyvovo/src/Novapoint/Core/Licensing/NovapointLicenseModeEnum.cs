namespace Cyvovo.Novapoint.Core.Licensing
{
    /// <summary>
    /// How the program is licensed. The licence systems go by several names in the code
    /// (FlexLm, FlexLM and CONCURRENT are one system; Free and SINGLE_USER; Saas, SaaS and SAAS;
    /// NONE and None), so those names share one value. ViewerOnly and QuadriViewer both mean the
    /// viewer, which needs no licence. LicenseServerAccess, DEVELOP and SurveyorClient are the
    /// ways a <see cref="NovapointLicense"/> reaches its licence.
    /// </summary>
    public enum NovapointLicenseModeEnum
    {
        NONE,
        None = NONE,

        FlexLm,
        FlexLM = FlexLm,
        CONCURRENT = FlexLm,

        Free,
        SINGLE_USER = Free,

        Saas,
        SaaS = Saas,
        SAAS = Saas,

        ViewerOnly,
        QuadriViewer = ViewerOnly,

        NovapointProfesional,
        QuadriBase,
        QuadriDraft,

        LicenseServerAccess,
        DEVELOP,
        SurveyorClient
    }
}
