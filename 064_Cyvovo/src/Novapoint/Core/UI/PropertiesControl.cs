/*
 * A property grid that draws with the .NET-friendly drawing manager and can hide categories. As
 * each property is created, its display name and comment are used as resource keys, and each is
 * replaced by the resource string found for it.
 */
using System.Text;
using System.Windows.Forms;
using VisualHint.SmartPropertyGrid;
using VisualHint.SmartPropertyGrid.PropertyGridView;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace Cyvovo.Novapoint.Core.UI
{
	class PropertiesControl : PropertyGrid
	{

		public PropertiesControl() : base()
		{
			DrawingManager = DrawManagers.NETFriendly;
			HideCategoriesMode = HideCategoriesModes.Enabled;
			
		}

		protected override void OnPropertyCreated(PropertyCreatedEventArgs e)
		{
			base.OnPropertyCreated(e);


			var property = e.PropertyEnum.Property;

			// If the resource is missing or empty, the property keeps its original text.
			var displayName = Cyvovo.Novapoint.Properties.Resources.ResourceManager.GetString(property.DisplayName);
			if (!string.IsNullOrEmpty(displayName))
			{
				property.DisplayName = displayName;
			}

			var comment = Cyvovo.Novapoint.Properties.Resources.ResourceManager.GetString(property.Comment);
			if (!string.IsNullOrEmpty(comment))
			{
				property.Comment = comment;
			}
		}
	}
}
