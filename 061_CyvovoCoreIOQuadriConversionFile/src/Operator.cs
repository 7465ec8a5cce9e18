/*
 * Five operators with implicit values 0 to 4: contain, mustBe, and, or, xor.
 */
namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    public enum Operator
    {
        contain,
        mustBe,
        and,
        or,
        xor
    }
}
