// Stand-in for the model server client library (QuadriBIMClientAPI): why the server refused a request.
namespace QuadriBIMClientAPI.Model
{
    public enum NvdbExceptionType
    {
        Unknown,
        ConnectionFailed,
        LoginFailed,
        LicenceNumberExceeded,
        Expected,
        ExceptionValidationMaxValueAssertionFailed,
        ExceptionValidationMinValueAssertionFailed,
        ExceptionValidationMaxPrecedingSumAssertionFailed,
        ExceptionValidationMinFollowingSumAssertionFailed
    }
}
