// Stand-in for the native model engine's feature catalogue API (the type registry as objects, built and saved).

namespace Cyvovo.Beldalio.Core.IO.Quadri
{
    /// <summary>
    /// A legal value of an enumerated attribute type, with a short value (code) that may be used in its place.
    /// </summary>
    public abstract class Nf_EnumPrimitive : Nf_Constraint
    {

        private string m_ShortValue = string.Empty;
        private bool m_ShortValueUsable;

        public string getShortValue() { return m_ShortValue; }

        public void setShortValue(string shortValue) { m_ShortValue = shortValue ?? string.Empty; }

        public bool isShortValueUsable() { return m_ShortValueUsable; }

        public void setShortValueUsable(bool usable) { m_ShortValueUsable = usable; }

        /// <summary>The value as the registry file writes it.</summary>
        public abstract string ValueText { get; }
    }
}
