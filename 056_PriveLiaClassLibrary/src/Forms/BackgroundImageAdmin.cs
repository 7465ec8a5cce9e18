namespace PriveLiaClassLibrary.Forms
{
    /// <summary>
    /// The messages the background image editing tells its user why a value is refused.
    /// </summary>
    public static class BackgroundImageAdmin
    {
        /// <summary>
        /// 0: the image's width must be above 0; 1: the image must span some chainage (its from and
        /// to chainages differ).
        /// </summary>
        public static string GetMessage(int index)
        {
            return index == 0 ? "The width of the image must be greater than 0." : "The from and to chainages of the image must differ.";
        }
    }
}
