namespace Cyvovo.Core.Actions
{
    /// <summary>
    /// Defines the available icon sizes.
    /// </summary>
    public enum IconSize
    {
        Px16 = 0,
        Px32 = 1,
        Px48 = 2,
        Px64 = 3,
        /// <summary>
        /// Smallest and Largest are aliases for Px16 and Px64; update them when you add a size.
        /// </summary>
        Smallest = 0,
        Largest = 3,

        /// <summary>The size of the icons of menu items.</summary>
        Menu = 0,

        // Files of other versions name some values by other names: those stand for the same value.
        IconSize14pix = Px16,
        Regular = Px16,
        LogicalTwo = Px32,
    }
}
