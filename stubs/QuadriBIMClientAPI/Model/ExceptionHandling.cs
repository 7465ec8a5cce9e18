// Stand-in for the model server client library (QuadriBIMClientAPI): how a refused request is to be reported.
namespace QuadriBIMClientAPI.Model
{
    public enum ExceptionHandling
    {
        Error,
        Warning,
        Information,
        WarningCanContinue,
        Expected,
        FatalApplicationError,
        FatalApplicationErrorDoNotLogException
    }
}
