/*
 * Carries the outcome of one publish: a success flag, a message, and the resulting model and
 * presentation URLs.
 */
namespace Cyvovo.Novapoint.Extensions.EasyAccess
{
    public class EasyAccessPublishingResult
    {
        public bool Succeeded { get; set; }
        public string Message { get; set; }
        public string ModelUrl { get; set; }
        public string EasyAccessPresentationUrl { get; set; }
    }
}
