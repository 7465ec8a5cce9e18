/*
 * Options object handed to the attributes control; it has no fields, and the constructor calls
 * Reset.
 */
namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public class QuantityTakeoffAttributesOptions
    {
        public QuantityTakeoffAttributesOptions()
        {
            Reset();
        }

        public void Reset()
        {
        }

        public void Assign(LandUsePlanIdOptions other)
        {
        }
    }
}
