/*
 * Builds the list of conversion format choices offered for conversion files. Each item keeps a
 * stored key (Text) and a label (DisplayText), and ToString returns the label.
 * CreateConversionFormatCollection adds the default model formats, then the adapter formats, and
 * then, when an application and data manager are present, the feature catalogue standard of each
 * QuadriModel whose standard parses as a Guid, labelled with the catalogue name. The collection is
 * keyed by Text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO.ConversionModel;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
	internal class ConversionFormatItem
	{

		// ------------------------------
		// Constructor / Destructor
		// ------------------------------

		public ConversionFormatItem(string text)
		{
			// The single text serves as both the key and the label.
			if(text == null) throw new ArgumentNullException("text");
			Text = text;
			DisplayText = text;
		}

		public ConversionFormatItem(string text, string display)
		{
			Text = text;
			DisplayText = display;
		}


		// ----------------------------------------
		// Protected Properties
		// ----------------------------------------

		protected string DisplayText
		{
			get;
			set;
		}


		// ----------------------------------------
		// Public Properties
		// ----------------------------------------

		public string Text
		{
			get;
			set;
		}


		// ----------------------------------------
		// Public Methods
		// ----------------------------------------

		public override string ToString()
		{
			// Anything that shows the item through ToString shows the label, not the key.
			return DisplayText;
		}

		// ----------------------------------------
		// Implementation
		// ----------------------------------------

		public static List<ConversionFormatItem> Convert(List<string> list)
		{
			// Each string becomes both key and label, so "X" gives Text "X" and DisplayText "X".
			return list.Select(item => new ConversionFormatItem(item, item)).ToList();
		}

		public static ConversionFormatCollection CreateConversionFormatCollection()
		{
			var items = new ConversionFormatCollection();
			foreach (var format in Convert(ConversionFileInfo.GetDefaultModelFormats()))
				items.Add(format);

			foreach (var format in Convert(ConversionAdapterFormat.GetAvailableFormats()))
				items.Add(format);

			// Without an application instance and data manager, the collection holds only the
			// default and adapter formats.
			if(ApplicationBase.Instance != null && ApplicationBase.DataManager != null)
            {
				foreach (var quadriModel in ApplicationBase.DataManager.Models.OfType<QuadriModel>())
				{
					//Need QuadriModel for FeatureCatalogue
					var fc = ((QuadriProjectBase) quadriModel.Project).FeatureCatalogue;
					Guid g;
					// Only catalogues whose Standard parses as a Guid are offered; any other
					// standard is skipped.
					if (Guid.TryParse(fc.Standard, out g) == false) 
						continue;

					// Several models can share one standard, so this check keeps only the first
					// entry, labelled with that catalogue's Name.
					if (items.Contains(fc.Standard) == false)
						items.Add(new ConversionFormatItem(fc.Standard, fc.Name));
				}
			}

			return items;
		}
	}

	/// <summary>
	/// Conversion item collection (key = Text)
	/// </summary>
	internal class ConversionFormatCollection : System.Collections.ObjectModel.KeyedCollection<string, ConversionFormatItem>
	{
		/// <summary>
		/// Try to get the value for the key
		/// </summary>
		/// <param name="key"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool TryGetValue(string key, out ConversionFormatItem value)
		{
			// Checking Contains first means a missing key returns false with a null value instead
			// of throwing from the indexer.
			if (Contains(key))
			{
				value = this[key];
				return true;
			}

			value = null;
			return false;
		}

		protected override string GetKeyForItem(ConversionFormatItem item)
		{
			// Text is the key, so KeyedCollection throws ArgumentException if a second item with
			// the same Text is added.
			return item.Text;
		}
	}

}
