namespace Cyvovo.Beldalio.Service.Commands.Errors
{
    /// <summary>
    /// The codes the model commands answer with when the binder, model or task they need is missing.
    /// </summary>
    public static class QuadriCommandReturnParameters
    {
        public const int BinderNotFound = -1000;
        public const int NoActiveModel = -1001;
        public const int TaskAttachmentNotFound = -1100;
        public const int WebConnectionFailed = -1200;
    }
}
