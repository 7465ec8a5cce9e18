/*
 * Implementers draw with attributes passed by reference, so their changes reach the caller.
 */
namespace PriveLia.Source
{
    public interface IBoltLocalizationDefLine
    {
        void Draw(ref structure.BaseDrawAtt drawingAttributes, double dOffset);
    }
}
