/*
 * Holds the options for the 3D PDF presentation tool together with a selected 2D area, which
 * starts as an empty LineString2D.
 */
using log4net;
using Cyvovo.Core.Math;
using Cyvovo.Core.Tools;

namespace Cyvovo.Novapoint.Core.PresentAs.Pdf3D;

public class PresentAsPdf3DToolOptions : ToolOptions
{
	protected PresentAsPdf3DOptions m_options = new PresentAsPdf3DOptions();

	protected LineString2D m_SelectedArea;

	public LineString2D SelectedArea
	{
		get
		{
			return m_SelectedArea;
		}
		set
		{
			// NotifyChange fires only when the new value differs under !=, so assigning the same
			// area again raises no notification.
			if (m_SelectedArea != value)
			{
				m_SelectedArea = value;
				this.NotifyChange();
			}
		}
	}

	public override void Reset()
	{
		// Only the wrapped options are reset; SelectedArea keeps its value.
		m_options.Reset();
	}

	public PresentAsPdf3DToolOptions()
	{
		m_SelectedArea = new LineString2D();
	}

	public PresentAsPdf3DOptions Options => m_options;
}
