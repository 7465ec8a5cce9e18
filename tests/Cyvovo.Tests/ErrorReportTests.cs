/*
 * Checks that the hash ExceptionHelper builds for an exception follows the place the exception was
 * thrown, not its message.
 */
using System;
using Cyvovo.Novapoint.Forms.ErrorReport;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Error reports: reports of one fault are grouped by a hash of where it happened.
    /// </summary>
    public class ErrorReportTests
    {
        /// <summary>
        /// ThrowHere and ThrowThere throw and catch the same exception type, so the exceptions they
        /// return have stack traces that differ only in the throwing method.
        /// </summary>
        private static Exception ThrowHere(string message)
        {
            try
            {
                throw new InvalidOperationException(message);
            }
            catch (Exception e)
            {
                return e;
            }
        }

        private static Exception ThrowThere(string message)
        {
            try
            {
                throw new InvalidOperationException(message);
            }
            catch (Exception e)
            {
                return e;
            }
        }

        [Fact]
        public void OneFaultHasOneHashWhateverItsMessageAndAnotherPlaceAnother()
        {
            var first = ExceptionHelper.GetExceptionHashCodeString(ThrowHere("file a.xml missing"));
            // The wrapper is never thrown and so has no stack trace of its own; the test expects
            // its hash to equal that of the inner exception.
            var again = ExceptionHelper.GetExceptionHashCodeString(new Exception("wrapped", ThrowHere("file b.xml missing")));
            var elsewhere = ExceptionHelper.GetExceptionHashCodeString(ThrowThere("file a.xml missing"));

            Assert.Equal(first, again);
            Assert.NotEqual(first, elsewhere);
        }
    }
}
