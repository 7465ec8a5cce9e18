/*
 * Exception carrying only a message that says why a TrimBIM export cannot be done.
 */
using System;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    public class TrimBIMCannotBeExportedException : Exception
    {
        public TrimBIMCannotBeExportedException(string reason) : base(reason) {}
    }
}
