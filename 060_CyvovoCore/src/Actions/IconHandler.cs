/*
 * Holds an action's icon either as up to four bitmaps for the 16, 32, 48 and 64 pixel sizes or as
 * SVG bytes, with separate SVG bytes for the disabled look. When SVG bytes are present,
 * GetLargestIcon, GetSmallestIcon, GetBestFitIcon and GetExactIcon render them through
 * BaseSvgImageHelper, passing iconName along, while the indexer still returns the stored bitmap.
 * Without SVG, those getters choose among the bitmaps, falling back to the nearest filled size
 * and, for GetExactIcon, rescaling. Disabled icons exist only as SVG; without those bytes the
 * disabled getters return null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Cyvovo.Core.UI.Utils;

namespace Cyvovo.Core.Actions
{
	public class IconHandler
	{
		private const string INVALID_ICON_SIZE_TXT = "Invalid icon size";

		public IconHandler()
		{
		}

        public IconHandler(IEnumerable<Image> icons)
        {
            // Arrays are used as given and other sequences are copied; exactly four images are
            // required, taken in the order 16, 32, 48, 64 pixels, and null entries are accepted.
            var iconsArray = (icons as Image[]) ?? icons.ToArray();
            if (iconsArray.Count() != 4)
                throw new ArgumentOutOfRangeException("icons", "List of icons need to be 4!");

			var iconsArray2 = new Image[4];
			var count = 0;
			foreach (var icon in iconsArray)
			{
				iconsArray2[count] = icon;
				count++;
			}
			InitializeIcons(iconsArray2[0], iconsArray2[1], iconsArray2[2], iconsArray2[3]);
        }

		public IconHandler(Image icon16, Image icon32, Image icon48, Image icon64)
		{
			InitializeIcons(icon16, icon32, icon48, icon64);
		}

		public IconHandler(Byte[] byteArray)
		{
			// Keeps a reference to the bytes as the SVG icon; no bitmaps are set.
			m_IconSvg = byteArray;
		}

		public static IconHandler CreateFromSingleImage(Image image)
		{
			var icons = new IconHandler();
			if(image != null)
			{ 
				// Fills exactly one slot, the smallest size whose height is at least the image
				// height: a 40 pixel high image goes to the 48 slot, anything above 48 to the 64
				// slot. A null image yields a handler with no icons.
				if(image.Height <= GetIconSize(IconSize.Px16).Height) 
				{
					icons.m_Icon16 = image;
				}
				else if(image.Height <= GetIconSize(IconSize.Px32).Height)
				{
					icons.m_Icon32 = image;
				}
				else if(image.Height <= GetIconSize(IconSize.Px48).Height)
				{
					icons.m_Icon48 = image;
				}
				else
				{
					icons.m_Icon64 = image;
				}
			}
			return icons;
		}

		public void InitializeIcons(Image icon16, Image icon32, Image icon48, Image icon64)
		{
			m_Icon16 = icon16;
			m_Icon32 = icon32;
			m_Icon48 = icon48;
			m_Icon64 = icon64;
		}

		public Image this[IconSize iconSize]
		{
			get
			{
				// Returns the stored bitmap only, even when SVG bytes are set, and may be null.
				switch(iconSize)
				{
					case IconSize.Px16:
						return m_Icon16;
					case IconSize.Px32:
						return m_Icon32;
					case IconSize.Px48:
						return m_Icon48;
					case IconSize.Px64:
						return m_Icon64;
					default:
						throw new ArgumentException(INVALID_ICON_SIZE_TXT, "iconSize");
				}
			}
		}

		public Image GetLargestIcon()
		{
			if(this.iconName != null && iconName.Contains("Ribbon_TestIcon"))
			{
				iconName = iconName ?? "";
			}
			if(!this.HasSvgIcon())
			{
				// Null only when no bitmap is stored at all.
				return m_Icon64 ?? m_Icon48 ?? m_Icon32 ?? m_Icon16;
			}
			else
			{
				var iconHelper = BaseSvgImageHelper.Create();
				return iconHelper.ConvertSvgToBitmap_FromResource(iconName, m_IconSvg, 64, 64);
			}
		}

		public Image GetSmallestIcon()
		{
			if(this.iconName != null && iconName.Contains("Ribbon_TestIcon"))
			{
				iconName = iconName ?? "";
			}
			if(!this.HasSvgIcon())
			{
				return m_Icon16 ?? m_Icon32 ?? m_Icon48 ?? m_Icon64;
			}
			else
			{
				var iconHelper = BaseSvgImageHelper.Create();
				return iconHelper.ConvertSvgToBitmap_FromResource(iconName, m_IconSvg, 64, 64);
			}
		}

		/// <summary>
		/// Get best fitting icon for given size. If no size found, search for next smaller and next larger, and alternate until icon found or no more sizes exist.
		/// </summary>
		/// <param name="iconSize">Size to search for</param>
		/// <returns>Best fitting icon or null if no icons available</returns>
		public Image GetBestFitIcon(IconSize iconSize)
		{
			if(this.iconName != null && iconName.Contains("Ribbon_TestIcon"))
			{
				iconName = iconName ?? "";
			}
			Image icon;

			if(!this.HasSvgIcon())
			{
				// Searches outward from the requested size, checking the larger neighbour before
				// the smaller at each distance. Example: asking for Px32 with only 16 and 64 set
				// checks 48 (empty), then 16 (found), so the 16 icon wins over the 64 one. The
				// loop ends with null once both directions leave the Px16 to Px64 range.
				icon = this[iconSize];
				if(icon == null)
				{
					// Not found - try going up and down until something is found. Done if all sizes tried
					var up = (int) iconSize + 1;
					var down = (int) iconSize - 1;
					while(up <= (int) IconSize.Px64 || down >= (int) IconSize.Px16)
					{
						if(up <= (int) IconSize.Px64)
						{
							icon = this[(IconSize) up];
							if(icon != null) break;
							up++;
						}
						if(down >= (int) IconSize.Px16)
						{
							icon = this[(IconSize) down];
							if(icon != null) break;
							down--;
						}
					}
				}
				return icon;
			}
			else
			{
				var iconHelper = BaseSvgImageHelper.Create();
				// Sizes outside the four known values give null here rather than the indexer's
				// ArgumentException.
				switch(iconSize)
				{
					case IconSize.Px16:
						icon = iconHelper.ConvertSvgToBitmap_FromResource(iconName, m_IconSvg, 16, 16);
						break;
					case IconSize.Px32:
						icon = iconHelper.ConvertSvgToBitmap_FromResource(iconName, m_IconSvg, 32, 32);
						break;
					case IconSize.Px48:
						icon = iconHelper.ConvertSvgToBitmap_FromResource(iconName, m_IconSvg, 48, 48);
						break;
					case IconSize.Px64:
						icon = iconHelper.ConvertSvgToBitmap_FromResource(iconName, m_IconSvg, 64, 64);
						break;
					default:
						icon = null;
						break;
				}
				return icon;
			}
		}

		public Image GetExactIcon(IconSize iconSize)
		{
			Image iconToReturn;
			if(!this.HasSvgIcon())
			{
				iconToReturn = this[iconSize];
				if(iconToReturn != null)
					return iconToReturn;
				// When the exact slot is empty, the nearest icon from GetBestFitIcon is scaled to
				// the exact size into a new Bitmap; the stored images are left as they are, and
				// null comes back only when no bitmap exists.
				var largestIcon = GetBestFitIcon(iconSize);
				if(largestIcon != null)
				    iconToReturn = new Bitmap(largestIcon, GetIconSize(iconSize));

				return iconToReturn;
			}
			else
			{
				var iconHelper = BaseSvgImageHelper.Create();
				switch(iconSize)
				{
					case IconSize.Px16:
						return iconHelper.ConvertSvgToBitmap_FromResource(iconName, m_IconSvg, 16, 16);
					case IconSize.Px32:
						return iconHelper.ConvertSvgToBitmap_FromResource(iconName, m_IconSvg, 32, 32);
					case IconSize.Px48:
						return iconHelper.ConvertSvgToBitmap_FromResource(iconName, m_IconSvg, 48, 48);
					case IconSize.Px64:
						return iconHelper.ConvertSvgToBitmap_FromResource(iconName, m_IconSvg, 64, 64);
					default:
						return null;
				}
			}
		}

		public Image GetLargestDisabledIcon()
		{
			if(this.iconName != null && iconName.Contains("Ribbon_TestIcon"))
			{
				iconName = iconName ?? "";
			}
			if(this.HasSvgDisabledIcon())
			{
				var iconHelper = BaseSvgImageHelper.Create();
				return iconHelper.ConvertSvgToBitmap_FromResource(iconName, m_IconSvgDisabled, 64, 64);
			}
			else
			{
				return null;
			}
		}

		public Image GetSmallestDisabledIcon()
		{
			if(this.iconName != null && iconName.Contains("Ribbon_TestIcon"))
			{
				iconName = iconName ?? "";
			}
			if(this.HasSvgDisabledIcon())
			{
				var iconHelper = BaseSvgImageHelper.Create();
				return iconHelper.ConvertSvgToBitmap_FromResource(iconName, m_IconSvgDisabled, 64, 64);
			}
			else
			{
				return null;
			}
		}

		public Image GetBestFitDisabledIcon(IconSize iconSize)
		{
			if(this.iconName != null && iconName.Contains("Ribbon_TestIcon"))
			{
				iconName = iconName ?? "";
			}
			if(this.HasSvgDisabledIcon())
			{
				var iconHelper = BaseSvgImageHelper.Create();
				switch(iconSize)
				{
					case IconSize.Px16:
						return iconHelper.ConvertSvgToBitmap_FromResource(iconName, m_IconSvgDisabled, 16, 16);
					case IconSize.Px32:
						return iconHelper.ConvertSvgToBitmap_FromResource(iconName, m_IconSvgDisabled, 32, 32);
					case IconSize.Px48:
						return iconHelper.ConvertSvgToBitmap_FromResource(iconName, m_IconSvgDisabled, 48, 48);
					case IconSize.Px64:
						return iconHelper.ConvertSvgToBitmap_FromResource(iconName, m_IconSvgDisabled, 64, 64);
					default:
						return null;
				}
			}
			else
			{
				return null;
			}
		}

		public Image GetExactDisabledIcon(IconSize iconSize)
		{
			// Exact and best-fit disabled lookups behave the same: the SVG is rendered at the
			// requested size, with no search among neighbouring sizes.
			if(this.HasSvgDisabledIcon())
			{
				var iconHelper = BaseSvgImageHelper.Create();
				switch(iconSize)
				{
					case IconSize.Px16:
						return iconHelper.ConvertSvgToBitmap_FromResource(iconName, m_IconSvgDisabled, 16, 16);
					case IconSize.Px32:
						return iconHelper.ConvertSvgToBitmap_FromResource(iconName, m_IconSvgDisabled, 32, 32);
					case IconSize.Px48:
						return iconHelper.ConvertSvgToBitmap_FromResource(iconName, m_IconSvgDisabled, 48, 48);
					case IconSize.Px64:
						return iconHelper.ConvertSvgToBitmap_FromResource(iconName, m_IconSvgDisabled, 64, 64);
					default:
						return null;
				}
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Suffix per size, e.g. Px48 gives "_48"; unknown sizes throw like the indexer.
		/// </summary>
		public static string GetSizePostfix(IconSize iconSize)
		{
			switch(iconSize)
			{
				case IconSize.Px16:
					return "_16";
				case IconSize.Px32:
					return "_32";
				case IconSize.Px48:
					return "_48";
				case IconSize.Px64:
					return "_64";
				default:
					throw new ArgumentException(INVALID_ICON_SIZE_TXT, "iconSize");
			}
		}

		/// <summary>
		/// Pixel dimensions used both to classify images in CreateFromSingleImage and as the target
		/// size when GetExactIcon scales.
		/// </summary>
		public static Size GetIconSize(IconSize iconSize)
		{
			switch(iconSize)
			{
				case IconSize.Px16:
					return new Size(16, 16);
				case IconSize.Px32:
					return new Size(32, 32);
				case IconSize.Px48:
					return new Size(48, 48);
				case IconSize.Px64:
					return new Size(64, 64);
				default:
					throw new ArgumentException(INVALID_ICON_SIZE_TXT, "iconSize");
			}
		}


        #region SvgIconHandling
        /// <summary>
        /// Setting this to non-null switches the normal icon getters from bitmaps to SVG rendering
        /// on their next call; setting null switches back.
        /// </summary>
        public byte[] SvgIcon
        {
            get { return m_IconSvg; }
            set { m_IconSvg = value; }
        }
        public bool HasSvgIcon()
        {
            if (m_IconSvg != null)
                return true;
            return false;
        }
        /// <summary>
        /// Renders at any width and height, unlike the fixed sizes of the other getters; null
        /// without SVG bytes.
        /// </summary>
        public Image GetSvgIcon(int width, int height)
        {
            if (m_IconSvg != null)
            {
                var iconHelper = BaseSvgImageHelper.Create();
                return iconHelper.ConvertSvgToBitmap_FromResource(iconName, m_IconSvg, width, height);
            }
            return null;
        }
        /// <summary>
        /// Only source for disabled icons; null makes every disabled getter return null.
        /// </summary>
        public byte[] SvgDisabledIcon
        {
            get { return m_IconSvgDisabled; }
            set { m_IconSvgDisabled = value; }
        }
        public bool HasSvgDisabledIcon()
        {
            if (m_IconSvgDisabled != null)
                return true;
            return false;
        }
        public Image GetSvgDisabledIcon(int width, int height)
        {
            if (m_IconSvgDisabled != null)
            {
                var iconHelper = BaseSvgImageHelper.Create();
                return iconHelper.ConvertSvgToBitmap_FromResource(iconName, m_IconSvgDisabled, width, height);
            }
            return null;
        }
        #endregion


		/// <summary>
		/// 16 x 16
		/// </summary>
		private Image m_Icon16;
		/// <summary>
		/// 32 x 32
		/// </summary>
		private Image m_Icon32;
		/// <summary>
		/// 48 x 48
		/// </summary>
		private Image m_Icon48;
		/// <summary>
		/// 64 x 64
		/// </summary>
		private Image m_Icon64;


		/// <summary>
		/// Raw SVG bytes; when non-null they take precedence over the four bitmap fields in the
		/// normal getters.
		/// </summary>
		private byte[] m_IconSvg;
		private byte[] m_IconSvgDisabled;
        /// <summary>
        /// Passed with the SVG bytes to every rendering call; it is not checked for null here.
        /// </summary>
        public string iconName;
	}
}
