/*
 * Holds a fixed palette of named RGB colours as public static fields, in a site controller set and
 * a website set. Every entry is built with Color.FromArgb(r, g, b), so alpha is always 255.
 * Callers read the fields straight off the type. The fields are not readonly, so an assignment
 * anywhere changes the colour for every later reader.
 */
namespace Cyvovo.Core.UI
{
    using System.Drawing;

    public class BrimetoColourDefinitions
    {
        /// <summary>
        /// The constructor does nothing; every member is static, so no instance is needed.
        /// </summary>
        public BrimetoColourDefinitions()
        {
        }

        //Site Contorller Colours
        public static Color BrimetoBlack = Color.FromArgb(54, 53, 69);
        public static Color BrimetoGreyLight = Color.FromArgb(243, 243, 247);
        public static Color BrimetoGreyLight1 = Color.FromArgb(234, 234, 239);
        public static Color BrimetoGreyLight2 = Color.FromArgb(226, 226, 231);
        public static Color BrimetoGreyMidLight = Color.FromArgb(208, 208, 215);
        public static Color BrimetoGreyMid = Color.FromArgb(174, 174, 182);
        public static Color BrimetoYellow = Color.FromArgb(255, 190, 0);
        public static Color BrimetoBlue = Color.FromArgb(0, 67, 123);
        public static Color BrimetoBluePale = Color.FromArgb(207, 225, 238);
        public static Color BrimetoBlueDark = Color.FromArgb(0, 45, 91);
        public static Color BrimetoBlueMid = Color.FromArgb(0, 95, 158);
        public static Color BrimetoBlueLight = Color.FromArgb(0, 154, 217);
        public static Color BrimetoYellowDark = Color.FromArgb(255, 165, 0);
        public static Color BrimetoOrangeDark = Color.FromArgb(255, 110, 0);
        public static Color BrimetoGreen = Color.FromArgb(77, 111, 51);
        public static Color BrimetoRed = Color.FromArgb(165, 29, 37);

        //WebSite Colours
        public static Color GreyGrey = Color.FromArgb(234, 234, 239);
        /// <summary>
        /// GreyGrey above has the same RGB value as BrimetoGreyLight1.
        /// </summary>
        public static Color BlueBlue = Color.FromArgb(29, 112, 184);
        public static Color DarkerBlue = Color.FromArgb(65, 92, 130);
        public static Color BlackBlack = Color.FromArgb(41, 41, 53);
        public static Color WhiteWhite = Color.FromArgb(249, 249, 252);
        public static Color BackgroundGreyLight = Color.FromArgb(240, 240, 240);
        /// <summary>
        /// Same RGB value as BrimetoGreyMid, and PrimaryBlue matches BrimetoBlueMid.
        /// </summary>
        public static Color col_gray_4 = Color.FromArgb(174, 174, 182);
        public static Color PrimaryBlue = Color.FromArgb(0, 95, 158);

    }
}
