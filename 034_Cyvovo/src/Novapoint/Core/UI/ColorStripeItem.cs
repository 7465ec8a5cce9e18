/*
 * Holds one stripe's width and color and raises Updated after every assignment to either property,
 * even when the new value equals the old one; Name is a constant label that the
 * browsable-attribute hides.
 */
using System.Drawing;
using System.ComponentModel;
using Cyvovo.Core;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.Configuration;

namespace Cyvovo.Novapoint.Core.UI
{
	[TypeConverter (typeof (SubItemConverter))]
	public class ColorStripeItem : IColorStripeEventSource
	{
		public virtual event ColorStripeItemUpdated Updated;
		public virtual void NotifyChanged ()
		{
			// Copying the delegate first means a handler removed between the null check and the
			// call cannot cause a null reference.
			ColorStripeItemUpdated handler = Updated;
			if (handler != null)
				handler ();
		}

        public double Width
        {
			get { return _width; }
			set { _width = value; NotifyChanged (); }
		}

		public Color Color
        {
			get { return _color; }
			set { _color = value; NotifyChanged (); }
		}

		private double _width;
		private Color _color;

		[Browsable (false)]
		public string Name
        {
			get { return "Color Stripe"; }
		}
	}
}
