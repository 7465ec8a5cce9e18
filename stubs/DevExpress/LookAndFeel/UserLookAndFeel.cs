// Stands in for DevExpress: the look of controls; it keeps the skin it is given.
using System;

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();

        public string SkinName { get; private set; } = "DevExpress Style";

        public bool UseDefaultLookAndFeel { get; set; } = true;

        public event EventHandler StyleChanged;

        public void SetSkinStyle(string skinName)
        {
            SkinName = skinName;
            StyleChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Takes the skin of another look.</summary>
        public void Assign(UserLookAndFeel other)
        {
            UseDefaultLookAndFeel = other.UseDefaultLookAndFeel;
            SetSkinStyle(other.SkinName);
        }
    }
}
